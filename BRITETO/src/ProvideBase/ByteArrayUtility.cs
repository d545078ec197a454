/*
 * Writes integers into an existing byte array at an offset, least significant byte first. The
 * array must hold the 2 or 4 bytes starting at the offset.
 */
namespace BRITETO.ProvideBase
{
    /// <summary>
    /// 把数值按小端顺序写入字节数组
    /// </summary>
    public static class ByteArrayUtility
    {
        public static void Int32ToByteArray(int value, byte[] buffer, int offset)
        {
            for (int i = 0; i < 4; i++)
            {
                // 0x12345678 is written as 78 56 34 12.
                buffer[offset + i] = (byte)(value >> (8 * i));
            }
        }

        public static void ShortToByteArray(short value, byte[] buffer, int offset)
        {
            // The cast keeps the bits, so -2 is written as FE FF.
            UInt16ToByteArray((ushort)value, buffer, offset);
        }

        public static void UInt16ToByteArray(ushort value, byte[] buffer, int offset)
        {
            buffer[offset] = (byte)(value & 0xFF);
            buffer[offset + 1] = (byte)(value >> 8);
        }
    }
}
