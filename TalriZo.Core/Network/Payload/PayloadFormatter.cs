/*
 * Base for data formatters; Initialize is an optional hook that does nothing by default.
 */
namespace TalriZo.Network.Payload
{
    public abstract class PayloadFormatter
    {
        public abstract byte[] Format(byte[] data, int inputLength, out int outputLength);

        public virtual void Initialize()
        {
        }
    }
}
