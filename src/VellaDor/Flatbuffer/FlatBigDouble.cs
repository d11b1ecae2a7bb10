namespace Vellador.Flatbuffer
{

using global::System;
using global::FlatBuffers;

/// <summary>
/// A big number stored inline in its table: the mantissa at byte 0 and the exponent at byte 8.
/// </summary>
public sealed class FlatBigDouble : Struct {
  public FlatBigDouble __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public double Numerator { get { return bb.GetDouble(bb_pos + 0); } }
  public long Exponent { get { return bb.GetLong(bb_pos + 8); } }

  public static Offset<FlatBigDouble> CreateFlatBigDouble(FlatBufferBuilder builder, double Numerator, long Exponent) {
    builder.Prep(8, 16);
    builder.PutLong(Exponent);
    builder.PutDouble(Numerator);
    return new Offset<FlatBigDouble>(builder.Offset);
  }
};


};  // namespace Vellador.Flatbuffer
