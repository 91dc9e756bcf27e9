/*
 * Converts ints and shorts to and from big-endian byte order through BinaryPrimitives, whatever
 * the machine's own order. Each GetBytes returns a new array.
 */
using System.Buffers.Binary;

namespace Framework
{
    /// <summary>
    /// Converts numbers to and from big-endian (network order) bytes.
    /// </summary>
    public class BigEndianBitConverter
    {
        public int ToInt32(byte[] value, int startIndex)
        {
            // Reads the four bytes from startIndex, most significant first, so 00 00 01 02 gives
            // 258. Fewer than four bytes after startIndex throws.
            return BinaryPrimitives.ReadInt32BigEndian(new System.ReadOnlySpan<byte>(value, startIndex, 4));
        }

        public short ToInt16(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadInt16BigEndian(new System.ReadOnlySpan<byte>(value, startIndex, 2));
        }

        public byte[] GetBytes(int value)
        {
            byte[] bytes = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(bytes, value);
            return bytes;
        }

        public byte[] GetBytes(short value)
        {
            byte[] bytes = new byte[2];
            BinaryPrimitives.WriteInt16BigEndian(bytes, value);
            return bytes;
        }
    }
}
