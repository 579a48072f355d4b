using System;

namespace TalriZo.Utils
{
    /// <summary>
    /// Exceptions are equivalent when they have the same type and message, and so have their
    /// inner exceptions, level by level.
    /// </summary>
    public static class ExceptionComparison
    {
        public static bool AreEquivalent(Exception first, Exception second)
        {
            if (ReferenceEquals(first, second)) return true;
            if (first == null || second == null) return false;

            return first.GetType() == second.GetType()
                   && string.Equals(first.Message, second.Message)
                   && AreEquivalent(first.InnerException, second.InnerException);
        }

        public static int GetHashCode(Exception exception)
        {
            if (exception == null) return 0;

            unchecked
            {
                var hash = exception.GetType().GetHashCode();
                hash = (hash * 397) ^ (exception.Message?.GetHashCode() ?? 0);
                return (hash * 397) ^ GetHashCode(exception.InnerException);
            }
        }
    }
}
