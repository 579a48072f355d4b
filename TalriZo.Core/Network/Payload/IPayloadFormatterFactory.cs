/*
 * Builds a payload formatter for a given client configuration.
 */
namespace TalriZo.Network.Payload
{
    public interface IPayloadFormatterFactory
    {
        PayloadFormatter Create(ClientConfig config);
    }
}
