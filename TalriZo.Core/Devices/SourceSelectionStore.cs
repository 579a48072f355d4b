/*
 * Decides which audio source is selected by combining the persisted user choice with the current
 * device list. Each new saved id or device list yields a fresh SourceSelectionResult.
 * ChangeSelection writes through to the persistence, which feeds the id back into the stream.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using JetBrains.Annotations;

namespace TalriZo.Devices
{
    public class SourceSelectionStore
    {
        public SourceSelectionStore([NotNull] SourceStore devices, [NotNull] ISourceSelectionPersistence persistence)
        {
            _persistence = persistence;
            _devices = devices;
        }

        [NotNull] private readonly SourceStore _devices;

        [NotNull] private readonly ISourceSelectionPersistence _persistence;

        [PublicAPI]
        [NotNull]
        public IObservable<SourceSelectionResult> SelectionStream()
        {
            var devices = _devices.FindAllStream()
                .Select(t => t.ToArray());

            // CombineLatest emits nothing until both streams have produced a value, then emits on
            // every later change of either one.
            return _persistence
                .UserSelectionStream()
                .CombineLatest(devices, (prevUserSelection, allDevices) =>
                {
                    if (allDevices.Length == 0)
                    {
                        return SourceSelectionResult.CreateHasNoDevices();
                    }

                    // Fallback order is saved id, then system default, then first device. For
                    // example, if the saved id names a device that is gone and no device is
                    // flagged as default, index 0 is selected.
                    var selectedDevice = allDevices.FirstOrDefault(t => t.Id == prevUserSelection);
                    if (selectedDevice != null)
                    {
                        return SourceSelectionResult.CreateHasSelection(allDevices, selectedDevice);
                    }

                    var systemDefaultDevice = allDevices.FirstOrDefault(t => t.IsSystemDefault);
                    if (systemDefaultDevice != null)
                    {
                        return SourceSelectionResult.CreateHasSelection(allDevices, systemDefaultDevice);
                    }

                    return SourceSelectionResult.CreateHasSelection(allDevices, allDevices.First());
                });
        }

        [PublicAPI]
        public void ChangeSelection([NotNull] string id)
        {
            // Rejects null, empty and blank ids before saving.
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(id));
            }

            _persistence.Save(id);
        }
    }
}
