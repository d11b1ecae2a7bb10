/*
 * Reads and writes a FlatBuffers table that describes a vehicle by two strings, a level and a
 * distance bonus. Readers position a wrapper with GetRootAsVehicleData or __init and fetch each
 * field through the vtable. Writers first create any strings, then call CreateVehicleData or the
 * Start, Add and End methods.
 */
namespace Vellador.Flatbuffer
{

    using System;
    using FlatBuffers;

    public sealed class VehicleData : Table
    {
        public VehicleData() {}

        public static VehicleData GetRootAsVehicleData(ByteBuffer _bb) { return GetRootAsVehicleData(_bb, new VehicleData()); }

        public static VehicleData GetRootAsVehicleData(ByteBuffer _bb, VehicleData obj)
        {
            return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb));
        }

        public VehicleData __init(int _i, ByteBuffer _bb)
        {
            bb_pos = _i; bb = _bb; return this;
        }

        public string Name
        {
            get
            {
                int o = __offset(4);
                return o != 0 ? __string(o + bb_pos) : null;
            }
        }

        /// <summary>
        /// Returns the undecoded bytes of the Name string from slot 0, or null when that field is
        /// absent.
        /// </summary>
        public ArraySegment<byte>? GetNameBytes() { return __vector_as_arraysegment(4); }

        public string DisplayName
        {
            get
            {
                int o = __offset(6);
                return o != 0 ? __string(o + bb_pos) : null;
            }
        }

        public ArraySegment<byte>? GetDisplayNameBytes() { return __vector_as_arraysegment(6); }

        public int Level
        {
            get
            {
                int o = __offset(8);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public float DistanceBonus
        {
            get
            {
                int o = __offset(10);
                // Slot 3 sits at vtable offset 4 + 2 × 3 = 10.
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        /// <summary>
        /// Both string offsets must come from builder calls made before this method, because it
        /// opens the table at once. Leaving them as default(StringOffset) gives Value 0, which
        /// matches the default, so Name and DisplayName are not stored and read back as null.
        /// </summary>
        public static Offset<VehicleData> CreateVehicleData(FlatBufferBuilder builder,
            StringOffset NameOffset = default(StringOffset),
            StringOffset DisplayNameOffset = default(StringOffset),
            int Level = 0,
            float DistanceBonus = 0)
        {
            builder.StartObject(4);
            AddDistanceBonus(builder, DistanceBonus);
            AddLevel(builder, Level);
            AddDisplayName(builder, DisplayNameOffset);
            AddName(builder, NameOffset);
            return EndVehicleData(builder);
        }

        public static void StartVehicleData(FlatBufferBuilder builder) { builder.StartObject(4); }
        public static void AddName(FlatBufferBuilder builder, StringOffset NameOffset) { builder.AddOffset(0, NameOffset.Value, 0); }
        public static void AddDisplayName(FlatBufferBuilder builder, StringOffset DisplayNameOffset) { builder.AddOffset(1, DisplayNameOffset.Value, 0); }
        public static void AddLevel(FlatBufferBuilder builder, int Level) { builder.AddInt(2, Level, 0); }
        public static void AddDistanceBonus(FlatBufferBuilder builder, float DistanceBonus) { builder.AddFloat(3, DistanceBonus, 0.0); }
        public static Offset<VehicleData> EndVehicleData(FlatBufferBuilder builder)
        {
            int o = builder.EndObject();
            return new Offset<VehicleData>(o);
        }
    };
};
