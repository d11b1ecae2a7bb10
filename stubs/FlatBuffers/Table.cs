// Stand-in for the FlatBuffers C# runtime: base classes of the generated tables and structs.
using System;
using System.Text;

namespace FlatBuffers
{
	public abstract class Table
	{
		protected int bb_pos;
		protected ByteBuffer bb;

		// The vtable sits at the table position minus the signed offset stored there; its first
		// short is its own size, so a slot beyond it was not written.
		protected int __offset(int vtableOffset)
		{
			int vtable = bb_pos - bb.GetInt(bb_pos);
			return vtableOffset < bb.GetShort(vtable) ? bb.GetShort(vtable + vtableOffset) : 0;
		}

		protected int __indirect(int offset)
		{
			return offset + bb.GetInt(offset);
		}

		protected string __string(int offset)
		{
			offset += bb.GetInt(offset);
			return bb.GetStringUTF8(offset + sizeof(int), bb.GetInt(offset));
		}

		protected int __vector_len(int offset)
		{
			offset += bb_pos;
			offset += bb.GetInt(offset);
			return bb.GetInt(offset);
		}

		protected int __vector(int offset)
		{
			offset += bb_pos;
			return offset + bb.GetInt(offset) + sizeof(int);
		}

		protected ArraySegment<byte>? __vector_as_arraysegment(int vtableOffset)
		{
			int o = __offset(vtableOffset);
			if (o == 0) return null;
			return new ArraySegment<byte>(bb.Data, __vector(o), __vector_len(o));
		}

		protected static bool __has_identifier(ByteBuffer bb, string ident)
		{
			if (ident.Length != FlatBufferBuilder.FileIdentifierLength)
				throw new ArgumentException("FlatBuffers: file identifier must be length " + FlatBufferBuilder.FileIdentifierLength, "ident");
			for (int i = 0; i < FlatBufferBuilder.FileIdentifierLength; i++)
			{
				if (ident[i] != (char)bb.Get(bb.Position + sizeof(int) + i)) return false;
			}
			return true;
		}
	}

	public abstract class Struct
	{
		protected int bb_pos;
		protected ByteBuffer bb;
	}
}
