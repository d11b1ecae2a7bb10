// Stand-in for the FlatBuffers C# runtime: typed offsets into a buffer under construction.
namespace FlatBuffers
{
	public struct Offset<T>
	{
		public int Value;
		public Offset(int value) { Value = value; }
	}

	public struct StringOffset
	{
		public int Value;
		internal StringOffset(int value) { Value = value; }
	}

	public struct VectorOffset
	{
		public int Value;
		internal VectorOffset(int value) { Value = value; }
	}
}
