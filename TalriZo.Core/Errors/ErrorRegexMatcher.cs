/*
 * Decides whether an exception chain contains an exception whose full type name and message both
 * match the configured patterns.
 */
using System;
using System.Text.RegularExpressions;

namespace TalriZo.Errors
{
    public class ErrorRegexMatcher
    {
        public ErrorRegexMatcher(Regex fullExceptionTypeRegex, Regex exceptionMessageRegex)
        {
            FullExceptionTypeRegex = fullExceptionTypeRegex ?? throw new ArgumentNullException(nameof(fullExceptionTypeRegex));
            ExceptionMessageRegex = exceptionMessageRegex ?? throw new ArgumentNullException(nameof(exceptionMessageRegex));
        }

        public Regex FullExceptionTypeRegex { get; }

        public Regex ExceptionMessageRegex { get; }

        /// <summary>
        /// Walks from the given exception down through InnerException, and both patterns must match
        /// the same exception. For example, a wrapper whose type matches and an inner exception
        /// whose message matches give false. Null input returns false.
        /// </summary>
        public bool IsMatch(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
            {
                if (HasMatchingTypeName(ex) && HasMatchingMessage(ex))
                {
                    return true;
                }
            }

            return false;
        }

        private bool HasMatchingTypeName(Exception ex)
        {
            // Type.FullName may be null, and in that case the pattern is tested against an empty
            // string.
            var typeName = ex.GetType().FullName ?? "";
            return FullExceptionTypeRegex.IsMatch(typeName);
        }

        private bool HasMatchingMessage(Exception ex)
        {
            return ExceptionMessageRegex.IsMatch(ex.Message);
        }
    }
}
