using System;
using System.Buffers.Binary;

namespace Framework
{
    /// <summary>
    /// A payload read from its start; numbers are big-endian (network order).
    /// </summary>
    public class ByteBuf
    {
        private readonly byte[] _bytes;
        private int _readIndex;

        public ByteBuf(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte ReadByte()
        {
            return _bytes[_readIndex++];
        }

        public int ReadInt()
        {
            int value = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(_bytes, _readIndex, 4));
            _readIndex += 4;
            return value;
        }

        /// <summary>
        /// The bytes not yet read.
        /// </summary>
        public byte[] GetReadableBytes()
        {
            byte[] bytes = new byte[_bytes.Length - _readIndex];
            Array.Copy(_bytes, _readIndex, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
