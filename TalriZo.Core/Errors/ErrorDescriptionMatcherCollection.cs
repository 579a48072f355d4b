/*
 * Ordered list of description matchers, where earlier entries take priority over later ones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalriZo.Common;

namespace TalriZo.Errors
{
    public class ErrorDescriptionMatcherCollection : Collection<ErrorDescriptionMatcher>
    {
        public ErrorDescriptionMatcherCollection() { }

        public ErrorDescriptionMatcherCollection(IEnumerable<ErrorDescriptionMatcher> matchers)
        {
            this.AddRange(matchers);
        }

        /// <summary>
        /// Returns the description of the first matcher that accepts the exception, or null if none
        /// does or the list is empty. A null exception throws from the first matcher, unless the
        /// list is empty.
        /// </summary>
        public ErrorDescription FindDescription(System.Exception exception)
        {
            return this
                .Where(t => t.IsMatch(exception))
                .Select(t => t.Description)
                .FirstOrDefault();
        }
    }
}
