using System;

namespace TalriZo.Common
{
    /// <summary>
    /// A configuration downloaded from the network; the fallback is used while none is known.
    /// </summary>
    public interface IRemoteConfig<T>
    {
        IObservable<T> Get(T fallback);
    }
}
