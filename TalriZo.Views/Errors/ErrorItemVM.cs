/*
 * Wraps one stored Error for display, passing its description texts straight through and turning
 * its UTC last-occurrence time into local time. The two Has flags let a view hide subtitles that
 * are null, empty or whitespace.
 */
using System;
using System.Globalization;
using TalriZo.Errors;

namespace TalriZo.Views.Errors
{
    public class ErrorItemVM
    {
        private readonly Error _error;

        public ErrorItemVM(Error error)
        {
            _error = error ?? throw new ArgumentNullException(nameof(error));
        }

        public string Title => _error.Description.Title;

        public string Subtitle1 => _error.Description.Subtitle1;

        public string Subtitle2 => _error.Description.Subtitle2;

        public bool HasSubtitle1 => !string.IsNullOrWhiteSpace(Subtitle1);

        public bool HasSubtitle2 => !string.IsNullOrWhiteSpace(Subtitle2);

        /// <summary>
        /// Both time texts are worked out again on each read from the UTC value, so they follow the
        /// machine's current time zone.
        /// </summary>
        public string UserFriendlyTime => ToLocalTime().ToShortTimeString();
        public string TooltipTime => ToLocalTime().ToString(CultureInfo.CurrentCulture);

        private DateTime ToLocalTime()
        {
            return _error.LastOccurrenceTimeUtc.ToLocalTime();
        }
    }
}
