/*
 * Immutable outcome of choosing an audio source: the full device list plus the selected device, if
 * any. The constructor is private, so instances come only from the two factories.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace TalriZo.Devices
{
    public class SourceSelectionResult
    {
        [PublicAPI]
        public IReadOnlyCollection<SourceDevice> AllDevices { get; }

        [CanBeNull]
        public SourceDevice SelectedDevice { get; }

        [PublicAPI]
        public bool HasSelection => SelectedDevice != null;

        /// <summary>
        /// Equal to !HasSelection. CreateHasNoDevices is the only factory that yields a null
        /// selection, because CreateHasSelection rejects null.
        /// </summary>
        public bool NoDeviceAvailable => !HasSelection;

        /// <summary>
        /// Throws on a null device list; the selection may be null.
        /// </summary>
        private SourceSelectionResult ([NotNull] IReadOnlyCollection<SourceDevice> allDevices,
            [CanBeNull] SourceDevice selectedDevice)
        {
            SelectedDevice = selectedDevice;
            AllDevices = allDevices ?? throw new ArgumentNullException(nameof(allDevices));
        }

        [NotNull]
        public static SourceSelectionResult CreateHasSelection([NotNull] IReadOnlyCollection<SourceDevice> devices,
            [NotNull] SourceDevice selection)
        {
            if (devices == null)
            {
                throw new ArgumentNullException(nameof(devices));
            }

            if (selection == null)
            {
                throw new ArgumentNullException(nameof(selection));
            }
            return new SourceSelectionResult(devices, selection);
        }

        [NotNull]
        public static SourceSelectionResult CreateHasNoDevices()
        {
            // The empty array keeps AllDevices non-null for callers that enumerate it.
            return new SourceSelectionResult(new SourceDevice[] {}, null);
        }
    }
}
