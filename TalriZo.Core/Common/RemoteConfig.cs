using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using TalriZo.Cache;
using TalriZo.Utils;
using Newtonsoft.Json;

namespace TalriZo.Common
{
    /// <summary>
    /// Emits the copy kept from an earlier download, or the fallback when there is none, then the
    /// fresh download, which runs off the subscribing thread so that subscribing returns at once.
    /// A failed download or mapping ends the stream without an error, so callers always get a
    /// value, even offline.
    /// </summary>
    public class RemoteConfig<TDto, T> : IRemoteConfig<T>
    {
        private readonly CachedFileDownloader _downloader;
        private readonly string _url;
        private readonly Func<TDto, T> _map;

        public RemoteConfig(CachedFileDownloader downloader, string url, Func<TDto, T> map)
        {
            _downloader = downloader ?? throw new ArgumentNullException(nameof(downloader));
            _url = url ?? throw new ArgumentNullException(nameof(url));
            _map = map ?? throw new ArgumentNullException(nameof(map));
        }

        public IObservable<T> Get(T fallback)
        {
            var kept = Observable.Defer(() =>
            {
                var json = _downloader.ReadCache(_url);
                return Observable.Return(json == null ? fallback : Map(json));
            }).Catch((Exception ex) => Observable.Return(fallback));

            var downloaded = Observable.Defer(() => Observable.Return(Map(_downloader.Download(_url))))
                .SubscribeOn(Scheduler.Default)
                .Catch((Exception ex) =>
                {
                    Analytics.SendEvent("remote_config", "failed_to_download", ex.Message);
                    return Observable.Empty<T>();
                });

            return kept.Concat(downloaded);
        }

        private T Map(string json)
        {
            return _map(JsonConvert.DeserializeObject<TDto>(json));
        }
    }
}
