/*
 * JSON root object whose links array LinkMapper converts.
 */
using Newtonsoft.Json;

namespace TalriZo.Links.Dto
{
    public class LinksRootDto
    {
        [JsonProperty("links")]
        public LinkDto[] Links
        {
            get; set;
        }
    }
}
