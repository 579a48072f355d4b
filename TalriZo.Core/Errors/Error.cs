/*
 * Pairs an exception with its description and the time it last occurred. FromRawException builds
 * the description from the exception itself through ErrorDescription.From.
 */
using System;

namespace TalriZo.Errors
{
    public class Error
    {
        public Error(ErrorDescription description, Exception exception, DateTime lastOccurrenceTimeUtc)
        {
            Description = description ?? throw new ArgumentNullException(nameof(description));
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
            LastOccurrenceTimeUtc = lastOccurrenceTimeUtc;
        }

        public ErrorDescription Description { get; }

        public Exception Exception { get; }

        public DateTime LastOccurrenceTimeUtc { get; }

        /// <summary>
        /// The time is stored as given and is not converted, so callers must pass a UTC value to
        /// match LastOccurrenceTimeUtc.
        /// </summary>
        public static Error FromRawException(Exception ex, DateTime occurrenceTime)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            return new Error(ErrorDescription.From(ex), ex, occurrenceTime);
        }
    }
}
