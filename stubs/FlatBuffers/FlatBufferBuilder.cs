// Stand-in for the FlatBuffers C# runtime: builds a buffer from the back to the front, as the
// format lays out tables, vtables, vectors and strings.
using System;
using System.Text;

namespace FlatBuffers
{
	public class FlatBufferBuilder
	{
		public const int FileIdentifierLength = 4;

		private ByteBuffer _bb;
		private int _space;
		private int _minAlign = 1;
		private int[] _vtable;
		private int _objectStart;
		private bool _nested;
		private int _vectorNumElems;

		public FlatBufferBuilder(int initialSize)
		{
			// A size of zero or less becomes 1 in this stub, where the FlatBuffers library throws
			// ArgumentOutOfRangeException.
			if (initialSize <= 0) initialSize = 1;
			_bb = new ByteBuffer(new byte[initialSize]);
			_space = initialSize;
		}

		public int Offset { get { return _bb.Length - _space; } }

		public byte[] SizedByteArray() { return _bb.ToSizedArray(); }

		private void GrowBuffer()
		{
			var old = _bb.Data;
			var bigger = new byte[old.Length * 2];
			Buffer.BlockCopy(old, 0, bigger, bigger.Length - old.Length, old.Length);
			_space += bigger.Length - old.Length;
			_bb = new ByteBuffer(bigger, _bb.Position);
		}

		private void Pad(int size)
		{
			for (int i = 0; i < size; i++) _bb.PutByte(--_space, 0);
		}

		// Makes room for `size` bytes after `additionalBytes` more, aligned to `size`.
		public void Prep(int size, int additionalBytes)
		{
			if (size > _minAlign) _minAlign = size;
			int alignSize = (~(_bb.Length - _space + additionalBytes) + 1) & (size - 1);
			while (_space < alignSize + size + additionalBytes) GrowBuffer();
			Pad(alignSize);
		}

		private void PutBool(bool x) { _bb.PutByte(_space -= 1, (byte)(x ? 1 : 0)); }
		private void PutByte(byte x) { _bb.PutByte(_space -= 1, x); }
		private void PutShort(short x) { _bb.PutShort(_space -= 2, x); }
		private void PutInt(int x) { _bb.PutInt(_space -= 4, x); }
		public void PutLong(long x) { _bb.PutLong(_space -= 8, x); }
		private void PutFloat(float x) { _bb.PutFloat(_space -= 4, x); }
		public void PutDouble(double x) { _bb.PutDouble(_space -= 8, x); }

		private void AddBool(bool x) { Prep(1, 0); PutBool(x); }
		private void AddByte(byte x) { Prep(1, 0); PutByte(x); }
		private void AddShort(short x) { Prep(2, 0); PutShort(x); }
		public void AddInt(int x) { Prep(4, 0); PutInt(x); }
		private void AddLong(long x) { Prep(8, 0); PutLong(x); }
		private void AddFloat(float x) { Prep(4, 0); PutFloat(x); }
		private void AddDouble(double x) { Prep(8, 0); PutDouble(x); }

		// An offset is stored relative to the place it is written at.
		public void AddOffset(int off)
		{
			Prep(sizeof(int), 0);
			if (off > Offset) throw new ArgumentException("FlatBuffers: offset must point backwards");
			PutInt(Offset - off + sizeof(int));
		}

		private void NotNested()
		{
			if (_nested) throw new InvalidOperationException("FlatBuffers: object serialization must not be nested");
		}

		private void Slot(int voffset) { _vtable[voffset] = Offset; }

		public void AddBool(int o, bool x, bool d) { if (x != d) { AddBool(x); Slot(o); } }
		public void AddInt(int o, int x, int d) { if (x != d) { AddInt(x); Slot(o); } }
		public void AddLong(int o, long x, long d) { if (x != d) { AddLong(x); Slot(o); } }
		public void AddFloat(int o, float x, double d) { if (x != d) { AddFloat(x); Slot(o); } }
		public void AddDouble(int o, double x, double d) { if (x != d) { AddDouble(x); Slot(o); } }
		public void AddOffset(int o, int x, int d) { if (x != d) { AddOffset(x); Slot(o); } }

		// A struct is written inline just before it is added, so it must sit at the current offset.
		public void AddStruct(int o, int x, int d)
		{
			if (x != d)
			{
				if (x != Offset) throw new InvalidOperationException("FlatBuffers: struct must be serialized inline");
				Slot(o);
			}
		}

		public void StartVector(int elemSize, int count, int alignment)
		{
			NotNested();
			_vectorNumElems = count;
			Prep(sizeof(int), elemSize * count);
			Prep(alignment, elemSize * count);
		}

		public VectorOffset EndVector()
		{
			PutInt(_vectorNumElems);
			return new VectorOffset(Offset);
		}

		public StringOffset CreateString(string s)
		{
			NotNested();
			// A null string is written as an empty string in this stub, while the library's byte
			// count of null throws ArgumentNullException.
			var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
			AddByte(0);
			StartVector(1, bytes.Length, 1);
			_bb.PutBytes(_space -= bytes.Length, bytes);
			return new StringOffset(EndVector().Value);
		}

		public void StartObject(int numfields)
		{
			NotNested();
			_vtable = new int[numfields];
			_objectStart = Offset;
			_nested = true;
		}

		// Writes the table's vtable below it and points the table at it.
		public int EndObject()
		{
			if (!_nested) throw new InvalidOperationException("FlatBuffers: calling EndObject without a StartObject");
			AddInt(0);
			int objectOffset = Offset;
			int size = _vtable.Length;
			while (size > 0 && _vtable[size - 1] == 0) size--;
			for (int i = size - 1; i >= 0; i--)
			{
				AddShort((short)(_vtable[i] != 0 ? objectOffset - _vtable[i] : 0));
			}
			AddShort((short)(objectOffset - _objectStart));
			AddShort((short)((size + 2) * sizeof(short)));
			// Unlike the library, which looks for an identical earlier vtable and shares it, this
			// stub always keeps the vtable it just wrote, so every table carries its own copy and
			// buffers come out larger.
			_bb.PutInt(_bb.Length - objectOffset, Offset - objectOffset);
			_nested = false;
			_vtable = null;
			return objectOffset;
		}

		public void Finish(int rootTable)
		{
			Prep(_minAlign, sizeof(int));
			AddOffset(rootTable);
			_bb.Position = _space;
		}

		public void Finish(int rootTable, string fileIdentifier)
		{
			if (fileIdentifier.Length != FileIdentifierLength)
				throw new ArgumentException("FlatBuffers: file identifier must be length " + FileIdentifierLength, "fileIdentifier");
			Prep(_minAlign, sizeof(int) + FileIdentifierLength);
			for (int i = FileIdentifierLength - 1; i >= 0; i--) AddByte((byte)fileIdentifier[i]);
			AddOffset(rootTable);
			_bb.Position = _space;
		}
	}
}
