/*
 * Emits the machine name and the operating system version string once per subscription. Defer
 * reads them at subscribe time, not when GetInfo is called.
 */
using System;
using System.Reactive.Linq;

namespace TalriZo.Utils
{
    public class MachineInfoProvider
    {
        public IObservable<MachineInfo> GetInfo()
        {
            return Observable.Defer(() =>
                Observable.Return(new MachineInfo(Environment.MachineName, Environment.OSVersion.VersionString)));
        }
    }

    public class MachineInfo
    {
        public MachineInfo(string name, string operatingSystem)
        {
            Name = name;
            OperatingSystem = operatingSystem;
        }

        public string Name { get; }

        public string OperatingSystem { get; }
    }
}
