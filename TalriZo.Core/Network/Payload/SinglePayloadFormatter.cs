/*
 * Passes data through unchanged, returning the same array and reporting the input length.
 */
namespace TalriZo.Network.Payload
{
    public class SinglePayloadFormatter : PayloadFormatter
    {
        public override byte[] Format(byte[] data, int inputLength, out int outputLength)
        {
            outputLength = inputLength;
            return data;
        }
    }
}
