/*
 * Wraps a Link for display, exposing its id, title, subtitle and URL as read-only pass-through
 * properties.
 */
using System;
using TalriZo.Links;

namespace TalriZo.Views.Links
{
    public class LinkVM
    {
        private readonly Link _link;

        public LinkVM(Link link) => _link = link ?? throw new ArgumentNullException(nameof(link));

        public string Id => _link.Id;
        public string Title => _link.Title;
        public string Subtitle => _link.Subtitle;
        public string Url => _link.Url;
    }
}
