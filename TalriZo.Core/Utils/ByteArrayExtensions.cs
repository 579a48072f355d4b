using System;

namespace TalriZo.Utils
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Writes the 4 bytes of value at offset, in the machine's byte order as BitConverter gives
        /// it.
        /// </summary>
        public static void WriteIntAt(this byte[] buffer, int offset, int value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, sizeof(int));
        }
    }
}
