// Stand-in for the FlatBuffers C# runtime (the old class-based API): a little-endian byte buffer.
using System;
using System.Text;

namespace FlatBuffers
{
	public class ByteBuffer
	{
		private byte[] _buffer;

		public ByteBuffer(byte[] buffer) : this(buffer, 0) { }

		internal ByteBuffer(byte[] buffer, int pos)
		{
			_buffer = buffer;
			Position = pos;
		}

		public int Position { get; set; }

		internal int Length { get { return _buffer.Length; } }

		internal byte[] Data { get { return _buffer; } }

		internal byte[] ToSizedArray()
		{
			var result = new byte[_buffer.Length - Position];
			Buffer.BlockCopy(_buffer, Position, result, 0, result.Length);
			return result;
		}

		private ulong Read(int offset, int count)
		{
			ulong value = 0;
			for (int i = count - 1; i >= 0; i--)
				value = (value << 8) | _buffer[offset + i];
			return value;
		}

		private void Write(int offset, ulong value, int count)
		{
			for (int i = 0; i < count; i++)
			{
				_buffer[offset + i] = (byte)value;
				value >>= 8;
			}
		}

		public byte Get(int index) { return _buffer[index]; }
		internal short GetShort(int offset) { return (short)Read(offset, 2); }
		public int GetInt(int offset) { return (int)Read(offset, 4); }
		public long GetLong(int offset) { return (long)Read(offset, 8); }
		public float GetFloat(int offset) { return BitConverter.Int32BitsToSingle(GetInt(offset)); }
		public double GetDouble(int offset) { return BitConverter.Int64BitsToDouble(GetLong(offset)); }
		internal string GetStringUTF8(int offset, int length) { return Encoding.UTF8.GetString(_buffer, offset, length); }

		internal void PutByte(int offset, byte value) { _buffer[offset] = value; }
		internal void PutShort(int offset, short value) { Write(offset, (ulong)(ushort)value, 2); }
		internal void PutInt(int offset, int value) { Write(offset, (ulong)(uint)value, 4); }
		internal void PutLong(int offset, long value) { Write(offset, (ulong)value, 8); }
		internal void PutFloat(int offset, float value) { PutInt(offset, BitConverter.SingleToInt32Bits(value)); }
		internal void PutDouble(int offset, double value) { PutLong(offset, BitConverter.DoubleToInt64Bits(value)); }
		internal void PutBytes(int offset, byte[] bytes) { Buffer.BlockCopy(bytes, 0, _buffer, offset, bytes.Length); }
	}
}
