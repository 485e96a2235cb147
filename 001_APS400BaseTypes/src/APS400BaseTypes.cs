/*
 * Converts a hexadecimal card code string into an eight-byte array.
 */
using System.Runtime.CompilerServices;

namespace APS400.BaseTypes
{
    public class APS400BaseTypes
    {
        #region Static methods
        /// <summary>
        /// Reads pairs of hex digits from the right end and fills bytes from index 0 upward, so
        /// "1A2B3" yields B3, A2, 01 and five zeros; a leftover leading digit forms its own byte,
        /// and at most 16 digits fit.
        /// </summary>
        public static byte[] CardBytesFromString(string cardCodeString)
        {
            byte[] cardCodeBytes = new byte[8];

            int LoopCounter = 0;
            int ByteIndex = 7;
            string hexString = "";
            for (int i = cardCodeString.Length - 1; i >= 0; i--)
            {
                LoopCounter++;
                hexString = cardCodeString[i].ToString() + hexString;
                LoopCounter = LoopCounter % 2;
                if ((LoopCounter == 0) || (i == 0))
                {
                    cardCodeBytes[7 - ByteIndex] = byte.Parse(hexString, System.Globalization.NumberStyles.HexNumber);
                    hexString = "";
                    ByteIndex--;
                }
            }

            return cardCodeBytes;
        }
        #endregion // Static methods
    }
}
