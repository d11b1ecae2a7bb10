/*
 * Reads and writes a three-field FlatBuffers table holding a level, a float profit bonus and a
 * count. CreateTabBonusData builds the whole table in one call. The Start, Add and End methods do
 * the same step by step when a caller wants to set only some fields.
 */
namespace Vellador.Flatbuffer
{
    using FlatBuffers;

    public sealed class TabBonusData : Table
    {
        public TabBonusData() {}

        public static TabBonusData GetRootAsTabBonusData(ByteBuffer _bb) { return GetRootAsTabBonusData(_bb, new TabBonusData()); }

        public static TabBonusData GetRootAsTabBonusData(ByteBuffer _bb, TabBonusData obj)
        {
            return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb));
        }

        public TabBonusData __init(int _i, ByteBuffer _bb)
        {
            bb_pos = _i; bb = _bb; return this;
        }

        public int Level
        {
            get
            {
                int o = __offset(4);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public float ProfitBonus
        {
            get
            {
                int o = __offset(6);
                // This ProfitBonus is a four-byte float written by AddFloat in slot 1.
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        public int TotalTabSinceGameStart
        {
            get
            {
                int o = __offset(8);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public static Offset<TabBonusData> CreateTabBonusData(FlatBufferBuilder builder,
            int Level = 0,
            float ProfitBonus = 0,
            int TotalTabSinceGameStart = 0)
        {
            // Each Add names its own slot, so calling them in reverse order still puts
            // TotalTabSinceGameStart in slot 2 and Level in slot 0. Arguments left at their 0
            // defaults are not stored, and reading them gives 0.
            builder.StartObject(3);
            AddTotalTabSinceGameStart(builder, TotalTabSinceGameStart);
            AddProfitBonus(builder, ProfitBonus);
            AddLevel(builder, Level);
            return EndTabBonusData(builder);
        }

        public static void StartTabBonusData(FlatBufferBuilder builder) { builder.StartObject(3); }
        public static void AddLevel(FlatBufferBuilder builder, int Level) { builder.AddInt(0, Level, 0); }
        public static void AddProfitBonus(FlatBufferBuilder builder, float ProfitBonus) { builder.AddFloat(1, ProfitBonus, 0.0); }
        public static void AddTotalTabSinceGameStart(FlatBufferBuilder builder, int TotalTabSinceGameStart) { builder.AddInt(2, TotalTabSinceGameStart, 0); }
        public static Offset<TabBonusData> EndTabBonusData(FlatBufferBuilder builder)
        {
            int o = builder.EndObject();
            return new Offset<TabBonusData>(o);
        }
    };
};
