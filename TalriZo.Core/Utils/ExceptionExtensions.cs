using System;

namespace TalriZo.Utils
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The first non-blank message from the outermost exception inwards, or null.
        /// </summary>
        public static string FindUpMostMessage(this Exception exception)
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (!string.IsNullOrWhiteSpace(ex.Message))
                {
                    return ex.Message;
                }
            }

            return null;
        }
    }
}
