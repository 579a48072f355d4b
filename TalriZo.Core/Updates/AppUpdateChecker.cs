/*
 * Asks the update service for the latest Windows setup version. It emits that version as an
 * AppUpdate only when it is newer than the running app's version, and otherwise completes with no
 * value.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using TalriZo.Utils;
using ServiceStack;

namespace TalriZo.Updates
{
    public class AppUpdateChecker
    {
        private const string BaseAddress = "https://updates.example/";
        private const string VersionCheckUri = "/api/setup/windows/version";

        public IObservable<AppUpdate> AvailableUpdate()
        {
            return GetLatestVersion()
                .Select(dto => new AppUpdate(dto.Version, dto.Url, dto.Name))
                .Where(IsNewVersion);
        }

        private static bool IsNewVersion(AppUpdate appUpdate)
        {
            return AppUtils.IsSemVerInferiorTo(AppUtils.GetSemVer(), appUpdate.SemVer);
        }

        private static IObservable<AppUpdateDto> GetLatestVersion()
        {
            var client = new JsonHttpClient(BaseAddress);

            return client
                .GetAsync<AppUpdateDto>(VersionCheckUri)
                .ToObservable()
                .Finally(() => client.Dispose());
        }
    }
}
