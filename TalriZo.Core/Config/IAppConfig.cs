namespace TalriZo.Config
{
    /// <summary>
    /// MainPort takes the handshake (TCP) and the heartbeats (UDP); BroadcastPort is where the
    /// server announces itself.
    /// </summary>
    public interface IAppConfig
    {
        int MainPort { get; }

        int BroadcastPort { get; }
    }
}
