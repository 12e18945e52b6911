/*
 * Packs BitArray bits into bytes with BitArray.CopyTo, which puts bit 0 in the least significant
 * position of the first byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Belrador.Common.Functions.Converters
{
    public static class ConvertBitArray
    {
        ///<Summary>
        /// Converts a BitArray to a byte.
        ///</Summary>
        public static byte ToByte(BitArray bitArray)
        {
            if (bitArray == null)
                throw new ArgumentNullException("bitArray");
            // Exactly eight bits are required; for example, bits 0 and 2 set gives 5.
            if (bitArray.Count != 8)
                throw new ArgumentOutOfRangeException("bitArray");

            byte[] bytes = new byte[1];
            bitArray.CopyTo(bytes, 0);
            return bytes[0];
        }

        ///<Summary>
        /// Converts a BitArray to a byte[].
        ///</Summary>
        public static byte[] ToByteArray(BitArray bitArray)
        {
            if (bitArray == null)
                throw new ArgumentNullException("bitArray");

            // Rounds the bit count up to whole bytes: 9 bits need 2 bytes, 8 need 1, and an empty
            // array still gets 1 zero byte.
            byte[] bytes = new byte[(bitArray.Length - 1) / 8 + 1];
            bitArray.CopyTo(bytes, 0);
            return bytes;
        }
    }
}
