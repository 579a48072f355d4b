/*
 * JSON shape of one link entry read by Newtonsoft.Json, mapping the id, title, subtitle and url
 * keys to properties that LinkMapper copies into a Link.
 */
using Newtonsoft.Json;

namespace TalriZo.Links.Dto
{
    public class LinkDto
    {
        [JsonProperty("id")]
        public string Id
        {
            get; set;
        }

        [JsonProperty("title")]
        public string Title
        {
            get; set;
        }

        [JsonProperty("subtitle")]
        public string Subtitle
        {
            get; set;
        }

        [JsonProperty("url")]
        public string Url
        {
            get; set;
        }
    }
}
