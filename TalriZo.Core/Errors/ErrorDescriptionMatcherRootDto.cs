/*
 * JSON shapes for the matcher configuration, read with Newtonsoft.Json. The root object holds a
 * description_matchers array, and each entry has a description (title, subtitle1, subtitle2) and a
 * matcher holding two regex pattern strings.
 */
using Newtonsoft.Json;

namespace TalriZo.Errors
{
    public class ErrorDescriptionMatchersRootDto
    {
        [JsonProperty("description_matchers")]
        public ErrorDescriptionMatcherDto[] DescriptionMatchers
        {
            get; set;
        }
    }

    public class ErrorDescriptionMatcherDto
    {
        [JsonProperty("description")]
        public ErrorDescriptionDto Description
        {
            get; set;
        }

        [JsonProperty("matcher")]
        public RegexErrorMatcherDto Matcher
        {
            get; set;
        }
    }

    public class ErrorDescriptionDto
    {
        [JsonProperty("title")]
        public string Title
        {
            get; set;
        }

        [JsonProperty("subtitle1")]
        public string Subtitle1
        {
            get; set;
        }

        [JsonProperty("subtitle2")]
        public string Subtitle2
        {
            get; set;
        }

    }

    public class RegexErrorMatcherDto
    {
        /// <summary>
        /// Tested against the exception's full type name, namespace included. For example, the
        /// pattern ^System\.IO\. would match System.IO.IOException.
        /// </summary>
        [JsonProperty("full_exception_type_regex")]
        public string FullExceptionTypeRegex
        {
            get; set;
        }

        /// <summary>
        /// Tested against the exception message with Regex.IsMatch, so it matches anywhere in the
        /// message unless it is anchored.
        /// </summary>
        [JsonProperty("exception_message_regex")]
        public string ExceptionMessageRegex
        {
            get; set;
        }
    }
}
