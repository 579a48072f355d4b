/*
 * Binds a fixed description to a regex matcher, so exceptions the matcher recognises can be
 * labelled with that description.
 */
using System;

namespace TalriZo.Errors
{
    public class ErrorDescriptionMatcher
    {
        public ErrorDescriptionMatcher(ErrorDescription description, ErrorRegexMatcher matcher)
        {
            Description = description ?? throw new ArgumentNullException(nameof(description));
            Matcher = matcher ?? throw new ArgumentNullException(nameof(matcher));
        }

        public ErrorDescription Description { get; }

        public ErrorRegexMatcher Matcher { get; }

        /// <summary>
        /// Null is rejected here rather than passed on, because ErrorRegexMatcher.IsMatch would
        /// treat null as a non-match.
        /// </summary>
        public bool IsMatch(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            return Matcher.IsMatch(ex);
        }
    }
}
