/*
 * Wraps an exception with an optional comment and a fatal flag as a read-only value. Two instances
 * are equal when their exceptions are equivalent under ExceptionComparison, their comments match
 * and their flags match.
 */
using System;
using TalriZo.Utils;

namespace TalriZo.Events
{
    public class ErrorValue
    {
        #region Properties

        public ErrorValue(Exception exception, string comment = null, bool isFatal = false)
        {
            // A null exception is rejected here, so Equals and GetHashCode pass Exception on
            // without null checks. The comment may be null.
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
            Comment = comment;
            IsFatal = isFatal;
        }
        public Exception Exception { get; }
        public string Comment { get; }
        public bool IsFatal { get; }

        #endregion

        #region Methods

        protected bool Equals(ErrorValue other)
        {
            return ExceptionComparison.AreEquivalent(Exception, other.Exception)
                && string.Equals(Comment, other.Comment)
                && IsFatal == other.IsFatal;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requiring the exact runtime type means a subclass instance never equals a plain
            // ErrorValue, even with identical fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ErrorValue)obj);
        }
        public override int GetHashCode()
        {
            // Folds the three fields together by multiplying by 397 and XORing. A null Comment
            // contributes 0.
            return ((ExceptionComparison.GetHashCode(Exception) * 397) ^ (Comment != null ? Comment.GetHashCode() : 0)) * 397 ^ IsFatal.GetHashCode();
        }

        #endregion
    }
}
