/*
 * Converts deserialized matcher DTOs into domain objects. Each DTO's description strings are
 * copied into an ErrorDescription, and its two pattern strings are compiled into Regex instances
 * for an ErrorRegexMatcher.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalriZo.Errors
{
    public static class ErrorDescriptionMatcherMapper
    {
        public static ErrorDescriptionMatcherCollection Map(ErrorDescriptionMatchersRootDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // A null DescriptionMatchers array throws ArgumentNullException at once. Select is
            // lazy, so each entry is only mapped when the collection constructor enumerates it.
            return new ErrorDescriptionMatcherCollection(dto.DescriptionMatchers.Select(Map));
        }

        public static ErrorDescriptionMatcher Map(ErrorDescriptionMatcherDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            var description = new ErrorDescription(dto.Description.Title,
                                                    dto.Description.Subtitle1,
                                                    dto.Description.Subtitle2);

            // A null or invalid pattern makes the Regex constructor throw, and the exception
            // propagates out of the root Map, so one bad entry fails the whole mapping.
            var matcher = new ErrorRegexMatcher(new Regex(dto.Matcher.FullExceptionTypeRegex),
                                                new Regex(dto.Matcher.ExceptionMessageRegex));

            return new ErrorDescriptionMatcher(description, matcher);
        }
    }
}
