/*
 * Persists the chosen audio source id in app settings and exposes it as a stream. Save pushes each
 * id into a subject. A subscription made in the constructor writes every pushed id to settings on
 * the IO scheduler. UserSelectionStream first emits the stored id, then follows the subject.
 */
using System;
using System.Reactive.Linq;
using TalriZo.Rx;
using TalriZo.Settings;
using JetBrains.Annotations;

namespace TalriZo.Devices
{
    public class AppSettingsSourceSelectionPersistence : ISourceSelectionPersistence
    {
        private readonly IAppSettings _appSettings;
        private readonly ISchedulers _schedulers;

        public AppSettingsSourceSelectionPersistence([NotNull] IAppSettings appSettings,
            [NotNull] ISchedulers schedulers)
        {
            _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));

            ObserveSourceIdChanges();
        }

        private readonly System.Reactive.Subjects.SubjectBase<string> _sourceIdSubject =
            new System.Reactive.Subjects.Subject<string>();

        private void ObserveSourceIdChanges()
        {
            _sourceIdSubject
                .ObserveOn(_schedulers.Io())
                .Subscribe(
                    sourceId => _appSettings.AudioSourceId = sourceId);
        }

        public IObservable<string> UserSelectionStream()
        {
            // Concat attaches to the subject only after the stored id has been read, and a plain
            // subject keeps no history. Ids saved before that moment reach a subscriber only
            // through the setting.
            return Observable
                .Start(() => _appSettings.AudioSourceId)
                .Concat(_sourceIdSubject)
                .ObserveOn(_schedulers.Io());
        }

        public void Save(string newSourceId)
        {
            _sourceIdSubject.OnNext(newSourceId);
        }
    }
}
