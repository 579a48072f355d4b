/*
 * Immutable link record with an id, title, subtitle and url. No value is validated, so any of them
 * may be null.
 */
namespace TalriZo.Links
{
    public class Link
    {
        public string Id { get; }
        public string Title { get; }
        public string Subtitle { get; }
        public string Url { get; }

        public Link(string id, string title, string subtitle, string url)
        {
            Id = id;
            Title = title;
            Subtitle = subtitle;
            Url = url;
        }
    }
}
