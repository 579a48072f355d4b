/*
 * Holds a three-part readable summary of an error. From derives one from an exception, using its
 * type name as the title and the FindUpMostMessage result as the first subtitle.
 */
using System;
using TalriZo.Utils;

namespace TalriZo.Errors
{
    public class ErrorDescription
    {
        public ErrorDescription(string title, string subtitle1, string subtitle2)
        {
            Title = title;
            Subtitle1 = subtitle1;
            Subtitle2 = subtitle2;
        }

        public string Title { get; }

        public string Subtitle1 { get; }

        public string Subtitle2 { get; }

        public static ErrorDescription From(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            var title = ex.GetType().Name;
            var subtitle1 = ex.FindUpMostMessage();

            // A bare type name says little on its own, so with no usable message the title becomes
            // a sentence. For example, an InvalidOperationException with a blank message gets the
            // title "An error of type InvalidOperationException occurred".
            if (string.IsNullOrWhiteSpace(subtitle1))
            {
                title = $"An error of type {ex.GetType().Name} occurred";
            }

            // Descriptions built here always leave Subtitle2 empty.
            return new ErrorDescription(title, subtitle1, "");
        }
    }
}
