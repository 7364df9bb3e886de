/*
 * Converts between byte arrays and uppercase hexadecimal text in two formats: a run of digit pairs
 * after a 0x prefix, and dash-separated pairs. It also parses either format back to bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Helpers
{
    public class ObjectHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHexString(byte[] bytes)
        {
            // Each byte adds exactly two digits, so {0x0A, 0xFF} gives "0x0AFF" and an empty array
            // gives just "0x".
            StringBuilder returnStr = new StringBuilder();
            returnStr.Append("0x");
            foreach (byte b in bytes)
                returnStr.Append(b.ToString("X2"));

            return returnStr.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHexString2(byte[] bytes)
        {
            return BitConverter.ToString(bytes);
        }

        /// <summary>
        /// The inverse of BytesToHexString and BytesToHexString2: "0x0AFF" and "0A-FF" both give
        /// {0x0A, 0xFF}.
        /// </summary>
        public static byte[] HexStringToBytes(string hex)
        {
            // Dashes are stripped before the prefix check so both formats reach the same pair
            // parser; an odd trailing digit is dropped by the integer halving of the length.
            hex = hex.Replace("-", string.Empty);
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = hex.Substring(2);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }
}
