/*
 * Holds the connected client's config and link health for display, and derives a status text and a
 * brush colour from them. Setting ClientConfig sends a change notice for every property. The
 * overridden Set makes a real change to latency or pulse seconds also notify DeviceStatus and
 * Color, which are computed on each read.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media;
using TalriZo.Network;
using TalriZo.Views.Common;
using Caliburn.Micro;

namespace TalriZo.Views.Main
{
    public class RunningInfoVM : PropertyChangedBase
    {
        public ClientConfig ClientConfig
        {
            get { return _clientConfig; }
            set
            {
                _clientConfig = value;
                // A null property name tells listeners that all properties changed, so DeviceName,
                // DeviceStatus and Color all refresh.
                NotifyOfPropertyChange(null);
            }
        }

        public bool HasHighLatency
        {
            get { return _hasHighLatency; }
            set { Set(ref _hasHighLatency, value); }
        }

        public int SecondsSinceLastPulse
        {
            get { return _secondsSinceLastPulse; }
            set { Set(ref _secondsSinceLastPulse, value); }
        }

        /// <summary>
        /// Any positive count means the pulse is missing: 3 gives "UNREACHABLE (3)" and the warning
        /// colour, while 0 counts as a live pulse.
        /// </summary>
        private bool HasNoPulse => SecondsSinceLastPulse > 0;
        public string DeviceName => ClientConfig?.Name;

        public string DeviceStatus => GetDeviceStatus();

        public SolidColorBrush Color
        {
            get
            {
                if (!HasHighLatency && !HasNoPulse)
                {
                    return BrandColors.PrimaryGreen;
                }

                return BrandColors.Warning;
            }
        }

        private int _secondsSinceLastPulse;
        private bool _hasHighLatency;
        private ClientConfig _clientConfig;

        public string GetDeviceStatus()
        {
            // Unreachable is checked before high latency, so it wins when both hold; when neither
            // holds the status is an empty string.
            if (HasNoPulse)
            {
                return $"UNREACHABLE ({SecondsSinceLastPulse})";
            }

            if (HasHighLatency)
            {
                return "HIGH LATENCY";
            }

            return string.Empty;
        }

        public override bool Set<T>(
            ref T oldValue,
            T newValue,
            [CallerMemberName] string propertyName = null)
        {
            var updated = base.Set(ref oldValue, newValue, propertyName);
            // Notices for the derived properties go out only when base.Set reports a real change,
            // so setting an equal value stays silent.
            if (updated)
            {
                NotifyOfPropertyChange("DeviceStatus");
                NotifyOfPropertyChange("Color");
            }

            return updated;
        }
    }
}
