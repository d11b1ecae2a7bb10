/*
 * Reads and writes one FlatBuffers table of bonus values, flags and timers.
 * GetRootAsGlobalBonusData or __init places a reader on the table. Each property then looks its
 * field up through the table's vtable and falls back to zero, false or null when the field was not
 * stored. Writing runs on a FlatBufferBuilder as StartGlobalBonusData, any of the Add methods,
 * then EndGlobalBonusData, whose offset goes to a parent table or to finishing the buffer.
 */
namespace Vellador.Flatbuffer
{
    using FlatBuffers;

    public sealed class GlobalBonusData : Table
    {
        public GlobalBonusData() {}

        public static GlobalBonusData GetRootAsGlobalBonusData(ByteBuffer _bb) { return GetRootAsGlobalBonusData(_bb, new GlobalBonusData()); }

        /// <summary>
        /// The int at the buffer's Position is the table's distance from Position, so Position 8
        /// holding 16 puts the table at 24. Passing an existing obj reuses that wrapper instead of
        /// allocating one per read.
        /// </summary>
        public static GlobalBonusData GetRootAsGlobalBonusData(ByteBuffer _bb, GlobalBonusData obj)
        {
            return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb));
        }

        public GlobalBonusData __init(int _i, ByteBuffer _bb)
        {
            bb_pos = _i; bb = _bb; return this;
        }

        public float PermamentProfitBonus
        {
            get
            {
                // __offset takes the vtable byte offset 4 + 2 × slot, here slot 0. It returns 0
                // when the vtable has no entry for that slot, so the property yields 0 for a field
                // that was never written.
                int o = __offset(4);
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        public double ProfitBonus
        {
            get
            {
                int o = __offset(6);
                return o != 0 ? bb.GetDouble(o + bb_pos) : (double)0.0;
            }
        }

        public FlatBigDouble TotalSurivorProfitBonus { get { return GetTotalSurivorProfitBonus(new FlatBigDouble()); } }

        /// <summary>
        /// A struct sits inline in the table, so the wrapper is pointed straight at o + bb_pos with
        /// no offset to follow, and null means the field is absent. The property above allocates a
        /// new FlatBigDouble on each call, while this method reuses the one passed in.
        /// </summary>
        public FlatBigDouble GetTotalSurivorProfitBonus(FlatBigDouble obj)
        {
            int o = __offset(8); return o != 0 ? obj.__init(o + bb_pos, bb) : null;
        }

        public float LoadingTimeBonus
        {
            get
            {
                int o = __offset(10);
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        public float SurvivorProfitBonus
        {
            get
            {
                int o = __offset(12);
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        public bool IsApplyFogAway
        {
            get
            {
                int o = __offset(14);
                // A boolean takes one byte, and any nonzero byte reads as true.
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool IsCoffeeTimeActivated
        {
            get
            {
                int o = __offset(16);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool IsFacebookFriendsActivated
        {
            get
            {
                int o = __offset(18);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public int CoffeeTimeCountDownRemain
        {
            get
            {
                int o = __offset(20);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public FlatBigDouble CoffeeTimeGasProduced { get { return GetCoffeeTimeGasProduced(new FlatBigDouble()); } }

        public FlatBigDouble GetCoffeeTimeGasProduced(FlatBigDouble obj)
        {
            int o = __offset(22); return o != 0 ? obj.__init(o + bb_pos, bb) : null;
        }

        public int FogAwayTimeRemain
        {
            get
            {
                int o = __offset(24);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public float ProfitBonusPerFBFriend
        {
            get
            {
                int o = __offset(26);
                return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0;
            }
        }

        public long FacebookTimeRemain
        {
            get
            {
                int o = __offset(28);
                return o != 0 ? bb.GetLong(o + bb_pos) : (long)0;
            }
        }

        public bool IsSuperCoffeeTimeAvailable
        {
            get
            {
                int o = __offset(30);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        /// <summary>
        /// The 14 is the slot count, so each Add uses a slot from 0 to 13. A slot is read back at
        /// vtable offset 4 + 2 × slot; slot 13, for example, is read at 30 by
        /// IsSuperCoffeeTimeAvailable.
        /// </summary>
        public static void StartGlobalBonusData(FlatBufferBuilder builder) { builder.StartObject(14); }
        public static void AddPermamentProfitBonus(FlatBufferBuilder builder, float PermamentProfitBonus) { builder.AddFloat(0, PermamentProfitBonus, 0.0); }
        public static void AddProfitBonus(FlatBufferBuilder builder, double ProfitBonus) { builder.AddDouble(1, ProfitBonus, 0.0); }
        /// <summary>
        /// The builder accepts the struct only if it was serialized immediately before this call,
        /// inside the open table. An offset Value of 0 matches the default and leaves the field
        /// absent.
        /// </summary>
        public static void AddTotalSurivorProfitBonus(FlatBufferBuilder builder, Offset<FlatBigDouble> TotalSurivorProfitBonusOffset) { builder.AddStruct(2, TotalSurivorProfitBonusOffset.Value, 0); }
        public static void AddLoadingTimeBonus(FlatBufferBuilder builder, float LoadingTimeBonus) { builder.AddFloat(3, LoadingTimeBonus, 0.0); }
        public static void AddSurvivorProfitBonus(FlatBufferBuilder builder, float SurvivorProfitBonus) { builder.AddFloat(4, SurvivorProfitBonus, 0.0); }
        public static void AddIsApplyFogAway(FlatBufferBuilder builder, bool IsApplyFogAway) { builder.AddBool(5, IsApplyFogAway, false); }
        public static void AddIsCoffeeTimeActivated(FlatBufferBuilder builder, bool IsCoffeeTimeActivated) { builder.AddBool(6, IsCoffeeTimeActivated, false); }
        public static void AddIsFacebookFriendsActivated(FlatBufferBuilder builder, bool IsFacebookFriendsActivated) { builder.AddBool(7, IsFacebookFriendsActivated, false); }
        public static void AddCoffeeTimeCountDownRemain(FlatBufferBuilder builder, int CoffeeTimeCountDownRemain) { builder.AddInt(8, CoffeeTimeCountDownRemain, 0); }
        public static void AddCoffeeTimeGasProduced(FlatBufferBuilder builder, Offset<FlatBigDouble> CoffeeTimeGasProducedOffset) { builder.AddStruct(9, CoffeeTimeGasProducedOffset.Value, 0); }
        public static void AddFogAwayTimeRemain(FlatBufferBuilder builder, int FogAwayTimeRemain) { builder.AddInt(10, FogAwayTimeRemain, 0); }
        public static void AddProfitBonusPerFBFriend(FlatBufferBuilder builder, float ProfitBonusPerFBFriend) { builder.AddFloat(11, ProfitBonusPerFBFriend, 0.0); }
        public static void AddFacebookTimeRemain(FlatBufferBuilder builder, long FacebookTimeRemain) { builder.AddLong(12, FacebookTimeRemain, 0); }
        public static void AddIsSuperCoffeeTimeAvailable(FlatBufferBuilder builder, bool IsSuperCoffeeTimeAvailable) { builder.AddBool(13, IsSuperCoffeeTimeAvailable, false); }
        /// <summary>
        /// Writes the vtable for the fields added since StartGlobalBonusData and returns the
        /// table's offset, so every Add for this table must come before this call.
        /// </summary>
        public static Offset<GlobalBonusData> EndGlobalBonusData(FlatBufferBuilder builder)
        {
            int o = builder.EndObject();
            return new Offset<GlobalBonusData>(o);
        }
    };
};
