/*
 * Immutable pair of a non-null exception and the time it occurred, with the time stored exactly as
 * passed.
 */
using System;

namespace TalriZo.Errors
{
    public class TimedException
    {
        public TimedException(Exception ex, DateTime occurrenceTimeUtc)
        {
            Exception = ex ?? throw new ArgumentNullException(nameof(ex));
            OccurrenceTimeUtc = occurrenceTimeUtc;
        }

        public Exception Exception { get; }

        public DateTime OccurrenceTimeUtc { get; }
    }
}
