using System;
using System.IO;

namespace Framework
{
    /// <summary>
    /// Sequential byte stream: reads from the start of a given buffer, or writes into a new one.
    /// Numbers use the machine's byte order (little-endian); BigEndianBitConverter gives network
    /// order on top of it.
    /// </summary>
    public class ByteArray
    {
        private MemoryStream _stream;
        private BinaryReader _reader;
        private BinaryWriter _writer;

        public ByteArray(byte[] bytes)
        {
            _stream = new MemoryStream(bytes);
            _reader = new BinaryReader(_stream);
        }

        public ByteArray(int size)
        {
            _stream = new MemoryStream(size);
            _writer = new BinaryWriter(_stream);
        }

        /// <summary>
        /// Exactly the bytes written so far.
        /// </summary>
        public byte[] Buff
        {
            get { return _stream.ToArray(); }
        }

        public byte[] ReadBytes(int count)
        {
            return _reader.ReadBytes(count);
        }

        public byte ReadByte()
        {
            return _reader.ReadByte();
        }

        public short ReadShort()
        {
            return _reader.ReadInt16();
        }

        public int ReadInt()
        {
            return _reader.ReadInt32();
        }

        public float ReadFloat()
        {
            return _reader.ReadSingle();
        }

        /// <summary>
        /// Writes the first count bytes of src, in reverse order when reverse is set.
        /// </summary>
        public void WriteBytes(byte[] src, int count, bool reverse)
        {
            byte[] bytes = new byte[count];
            Array.Copy(src, bytes, count);
            if (reverse)
            {
                Array.Reverse(bytes);
            }
            _writer.Write(bytes);
        }

        public void WriteByte(byte value)
        {
            _writer.Write(value);
        }

        public void WriteShort(short value)
        {
            _writer.Write(value);
        }

        public void WriteInt(int value)
        {
            _writer.Write(value);
        }

        public void WriteFloat(float value)
        {
            _writer.Write(value);
        }
    }
}
