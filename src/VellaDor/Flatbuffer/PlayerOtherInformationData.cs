/*
 * Reads and writes one FlatBuffers table of per-player counters, flags, timestamps and two
 * identity strings. GetRootAsPlayerOtherInformationData or __init places a wrapper on the table,
 * which then reads each field through the vtable, with a per-field fallback when the field is
 * absent. Building runs StartPlayerOtherInformationData, then Add calls for slots 0 to 40, then
 * EndPlayerOtherInformationData. The PlayerID and FacebookID strings and the TotalDiamondsSpent
 * struct each have their own rule for when they must be created relative to those calls.
 */
namespace Vellador.Flatbuffer
{

    using System;
    using FlatBuffers;

    public sealed class PlayerOtherInformationData : Table
    {
        /// <summary>
        /// The parameterless constructor leaves the wrapper unpositioned, and it reads nothing
        /// meaningful until __init or a GetRoot method sets bb and bb_pos.
        /// </summary>
        public PlayerOtherInformationData() {}

        public static PlayerOtherInformationData GetRootAsPlayerOtherInformationData(ByteBuffer _bb) { return GetRootAsPlayerOtherInformationData(_bb, new PlayerOtherInformationData()); }

        /// <summary>
        /// Reads the root offset stored at the buffer's Position and adds Position to find the
        /// table. Position must therefore sit on the root offset that the builder wrote when it
        /// finished the buffer.
        /// </summary>
        public static PlayerOtherInformationData GetRootAsPlayerOtherInformationData(ByteBuffer _bb, PlayerOtherInformationData obj)
        {
            return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb));
        }

        /// <summary>
        /// Only records the buffer and the absolute table position, so one wrapper can be moved
        /// between tables without allocating.
        /// </summary>
        public PlayerOtherInformationData __init(int _i, ByteBuffer _bb)
        {
            bb_pos = _i; bb = _bb; return this;
        }

        public int WatchingAdsTimes
        {
            get
            {
                // Slot 0 maps to vtable offset 4, and each later field adds 2, so slot 40
                // (BattleCountDownTimeRemaining) is at 84. The read position o + bb_pos is
                // relative to the table start, and ByteBuffer takes the four bytes there as a
                // little-endian int.
                int o = __offset(4);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalYoloBoostUsed
        {
            get
            {
                int o = __offset(6);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalCoffeTimeUsed
        {
            get
            {
                int o = __offset(8);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalLuckySpinUsed
        {
            get
            {
                int o = __offset(10);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalBlueBoxOpened
        {
            get
            {
                int o = __offset(12);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int LifeTimeMovingOnFinished
        {
            get
            {
                int o = __offset(14);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public long LastTimeUseDailyDouble
        {
            get
            {
                int o = __offset(16);
                // The fallback 0 widens to long. Eight bytes are read at the field, so this slot
                // must be written with AddLong, as AddLastTimeUseDailyDouble does.
                return o != 0 ? bb.GetLong(o + bb_pos) : 0;
            }
        }

        public long LifeTimeTap
        {
            get
            {
                int o = __offset(18);
                return o != 0 ? bb.GetLong(o + bb_pos) : 0;
            }
        }

        public int LifeTimeZombiesKilled
        {
            get
            {
                int o = __offset(20);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int DifferentRoom
        {
            get
            {
                int o = __offset(22);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalInvitedFriends
        {
            get
            {
                int o = __offset(24);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public bool IsUnlocked9thRoom
        {
            get
            {
                int o = __offset(26);
                // A boolean takes one byte, and the getter treats any nonzero byte as true, not
                // only 1.
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool AlReadyOpenedGame
        {
            get
            {
                int o = __offset(28);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool FirstTimeUseMovingOn
        {
            get
            {
                int o = __offset(30);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public int TotalSpecialBoxOpened
        {
            get
            {
                int o = __offset(32);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalOneBoxGasOpened
        {
            get
            {
                int o = __offset(34);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int PlayerLoginTime
        {
            get
            {
                int o = __offset(36);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public bool IsShowedFlyZombie
        {
            get
            {
                int o = __offset(38);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool FirstTimeLoginFacebookSucceed
        {
            get
            {
                int o = __offset(40);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool FirstTimeClickOnAddFriendButton
        {
            get
            {
                int o = __offset(42);
                // Unlike the other flags, slots 19 to 21 default to true on both the read and
                // write sides. Tracing AddFirstTimeClickOnAddFriendButton: passing true equals the
                // default, so nothing is stored and this getter's fallback returns true, while
                // passing false stores a 0 byte that reads as false. This fallback and the default
                // in the matching Add must stay the same, or a skipped value would read back as
                // the other one.
                return o != 0 ? 0 != bb.Get(o + bb_pos) : true;
            }
        }

        public bool FirstTimeClickOnLuckyWheelButton
        {
            get
            {
                int o = __offset(44);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : true;
            }
        }

        public bool FirstTimeUnlocked9thRoom
        {
            get
            {
                int o = __offset(46);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : true;
            }
        }

        public double LastIdleTime
        {
            get
            {
                int o = __offset(48);
                // Read as an eight-byte double to match the AddDouble that AddLastIdleTime uses
                // for slot 22.
                return o != 0 ? bb.GetDouble(o + bb_pos) : (double)0.0;
            }
        }

        public long TimeStartGame
        {
            get
            {
                int o = __offset(50);
                return o != 0 ? bb.GetLong(o + bb_pos) : 0;
            }
        }

        public double TotalTimePlayed
        {
            get
            {
                int o = __offset(52);
                return o != 0 ? bb.GetDouble(o + bb_pos) : (double)0.0;
            }
        }

        public int TotalLuckyWheelUsed
        {
            get
            {
                int o = __offset(54);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalFlyingZombieKilled
        {
            get
            {
                int o = __offset(56);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int TotalDailyDoubleUsedL
        {
            get
            {
                int o = __offset(58);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public FlatBigDouble TotalDiamondsSpent { get { return GetTotalDiamondsSpent(new FlatBigDouble()); } }

        /// <summary>
        /// The struct is stored inline, so the wrapper points at o + bb_pos without following an
        /// offset. Null is returned when slot 28 is absent, which is what a struct offset Value of
        /// 0 produces at write time.
        /// </summary>
        public FlatBigDouble GetTotalDiamondsSpent(FlatBigDouble obj)
        {
            int o = __offset(60); return o != 0 ? obj.__init(o + bb_pos, bb) : null;
        }

        public int NumberOfSmallPackBought
        {
            get
            {
                int o = __offset(62);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int NumberOfMediumPackBought
        {
            get
            {
                int o = __offset(64);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int NumberOfPopularPackBought
        {
            get
            {
                int o = __offset(66);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int NumberOfBestValueBought
        {
            get
            {
                int o = __offset(68);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public int NumberOfOneBoxGas
        {
            get
            {
                int o = __offset(70);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        public string PlayerID
        {
            get
            {
                int o = __offset(72);
                // Unlike the struct above, a string field holds an offset to the string elsewhere
                // in the buffer, and __string follows that offset and decodes the bytes as UTF-8.
                // The result is null when AddPlayerID was never called or was given an offset with
                // Value 0.
                return o != 0 ? __string(o + bb_pos) : null;
            }
        }

        /// <summary>
        /// Returns the undecoded bytes of the same string, which avoids building a string, or null
        /// when the field is absent.
        /// </summary>
        public ArraySegment<byte>? GetPlayerIDBytes() { return __vector_as_arraysegment(72); }

        public string FacebookID
        {
            get
            {
                int o = __offset(74);
                return o != 0 ? __string(o + bb_pos) : null;
            }
        }

        public ArraySegment<byte>? GetFacebookIDBytes() { return __vector_as_arraysegment(74); }

        public double TotalSurvivorSinceGameStarted
        {
            get
            {
                int o = __offset(76);
                return o != 0 ? bb.GetDouble(o + bb_pos) : (double)0.0;
            }
        }

        public double TotalSurvivorUsed
        {
            get
            {
                int o = __offset(78);
                return o != 0 ? bb.GetDouble(o + bb_pos) : (double)0.0;
            }
        }

        public bool IsShowedManagerInstruction
        {
            get
            {
                int o = __offset(80);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public bool IsShowedWorkShopManagerInstruction
        {
            get
            {
                int o = __offset(82);
                return o != 0 ? 0 != bb.Get(o + bb_pos) : false;
            }
        }

        public int BattleCountDownTimeRemaining
        {
            get
            {
                int o = __offset(84);
                return o != 0 ? bb.GetInt(o + bb_pos) : 0;
            }
        }

        /// <summary>
        /// The 41 is the slot count, covering slots 0 to 40 used by the Add methods below. A new
        /// field needs this number raised too, or its Add call would name a slot outside the
        /// builder's vtable.
        /// </summary>
        public static void StartPlayerOtherInformationData(FlatBufferBuilder builder) { builder.StartObject(41); }
        /// <summary>
        /// Each Add hands the builder a default as its last argument, and the builder writes
        /// nothing when the value equals it unless ForceDefaults is set. Writing 0 for
        /// WatchingAdsTimes therefore leaves slot 0 empty, and the getter's 0 fallback returns the
        /// same value.
        /// </summary>
        public static void AddWatchingAdsTimes(FlatBufferBuilder builder, int WatchingAdsTimes) { builder.AddInt(0, WatchingAdsTimes, 0); }
        public static void AddTotalYoloBoostUsed(FlatBufferBuilder builder, int TotalYoloBoostUsed) { builder.AddInt(1, TotalYoloBoostUsed, 0); }
        public static void AddTotalCoffeTimeUsed(FlatBufferBuilder builder, int TotalCoffeTimeUsed) { builder.AddInt(2, TotalCoffeTimeUsed, 0); }
        public static void AddTotalLuckySpinUsed(FlatBufferBuilder builder, int TotalLuckySpinUsed) { builder.AddInt(3, TotalLuckySpinUsed, 0); }
        public static void AddTotalBlueBoxOpened(FlatBufferBuilder builder, int TotalBlueBoxOpened) { builder.AddInt(4, TotalBlueBoxOpened, 0); }
        public static void AddLifeTimeMovingOnFinished(FlatBufferBuilder builder, int LifeTimeMovingOnFinished) { builder.AddInt(5, LifeTimeMovingOnFinished, 0); }
        public static void AddLastTimeUseDailyDouble(FlatBufferBuilder builder, long LastTimeUseDailyDouble) { builder.AddLong(6, LastTimeUseDailyDouble, 0); }
        public static void AddLifeTimeTap(FlatBufferBuilder builder, long LifeTimeTap) { builder.AddLong(7, LifeTimeTap, 0); }
        public static void AddLifeTimeZombiesKilled(FlatBufferBuilder builder, int LifeTimeZombiesKilled) { builder.AddInt(8, LifeTimeZombiesKilled, 0); }
        public static void AddDifferentRoom(FlatBufferBuilder builder, int DifferentRoom) { builder.AddInt(9, DifferentRoom, 0); }
        public static void AddTotalInvitedFriends(FlatBufferBuilder builder, int TotalInvitedFriends) { builder.AddInt(10, TotalInvitedFriends, 0); }
        public static void AddIsUnlocked9thRoom(FlatBufferBuilder builder, bool IsUnlocked9thRoom) { builder.AddBool(11, IsUnlocked9thRoom, false); }
        public static void AddAlReadyOpenedGame(FlatBufferBuilder builder, bool AlReadyOpenedGame) { builder.AddBool(12, AlReadyOpenedGame, false); }
        public static void AddFirstTimeUseMovingOn(FlatBufferBuilder builder, bool FirstTimeUseMovingOn) { builder.AddBool(13, FirstTimeUseMovingOn, false); }
        public static void AddTotalSpecialBoxOpened(FlatBufferBuilder builder, int TotalSpecialBoxOpened) { builder.AddInt(14, TotalSpecialBoxOpened, 0); }
        public static void AddTotalOneBoxGasOpened(FlatBufferBuilder builder, int TotalOneBoxGasOpened) { builder.AddInt(15, TotalOneBoxGasOpened, 0); }
        public static void AddPlayerLoginTime(FlatBufferBuilder builder, int PlayerLoginTime) { builder.AddInt(16, PlayerLoginTime, 0); }
        public static void AddIsShowedFlyZombie(FlatBufferBuilder builder, bool IsShowedFlyZombie) { builder.AddBool(17, IsShowedFlyZombie, false); }
        public static void AddFirstTimeLoginFacebookSucceed(FlatBufferBuilder builder, bool FirstTimeLoginFacebookSucceed) { builder.AddBool(18, FirstTimeLoginFacebookSucceed, false); }
        public static void AddFirstTimeClickOnAddFriendButton(FlatBufferBuilder builder, bool FirstTimeClickOnAddFriendButton) { builder.AddBool(19, FirstTimeClickOnAddFriendButton, true); }
        public static void AddFirstTimeClickOnLuckyWheelButton(FlatBufferBuilder builder, bool FirstTimeClickOnLuckyWheelButton) { builder.AddBool(20, FirstTimeClickOnLuckyWheelButton, true); }
        public static void AddFirstTimeUnlocked9thRoom(FlatBufferBuilder builder, bool FirstTimeUnlocked9thRoom) { builder.AddBool(21, FirstTimeUnlocked9thRoom, true); }
        public static void AddLastIdleTime(FlatBufferBuilder builder, double LastIdleTime) { builder.AddDouble(22, LastIdleTime, 0.0); }
        public static void AddTimeStartGame(FlatBufferBuilder builder, long timeStartGame) { builder.AddLong(23, timeStartGame, 0); }
        public static void AddTotalTimePlayed(FlatBufferBuilder builder, double TotalTimePlayed) { builder.AddDouble(24, TotalTimePlayed, 0.0); }
        public static void AddTotalLuckyWheelUsed(FlatBufferBuilder builder, int TotalLuckyWheelUsed) { builder.AddInt(25, TotalLuckyWheelUsed, 0); }
        public static void AddTotalFlyingZombieKilled(FlatBufferBuilder builder, int TotalFlyingZombieKilled) { builder.AddInt(26, TotalFlyingZombieKilled, 0); }
        public static void AddTotalDailyDoubleUsedL(FlatBufferBuilder builder, int TotalDailyDoubleUsedL) { builder.AddInt(27, TotalDailyDoubleUsedL, 0); }
        /// <summary>
        /// The FlatBigDouble must be serialized right before this call while this table is open,
        /// because the builder checks that the given offset is its current position and fails
        /// otherwise.
        /// </summary>
        public static void AddTotalDiamondsSpent(FlatBufferBuilder builder, Offset<FlatBigDouble> TotalDiamondsSpentOffset) { builder.AddStruct(28, TotalDiamondsSpentOffset.Value, 0); }
        public static void AddNumberOfSmallPackBought(FlatBufferBuilder builder, int NumberOfSmallPackBought) { builder.AddInt(29, NumberOfSmallPackBought, 0); }
        public static void AddNumberOfMediumPackBought(FlatBufferBuilder builder, int NumberOfMediumPackBought) { builder.AddInt(30, NumberOfMediumPackBought, 0); }
        public static void AddNumberOfPopularPackBought(FlatBufferBuilder builder, int NumberOfPopularPackBought) { builder.AddInt(31, NumberOfPopularPackBought, 0); }
        public static void AddNumberOfBestValueBought(FlatBufferBuilder builder, int NumberOfBestValueBought) { builder.AddInt(32, NumberOfBestValueBought, 0); }
        public static void AddNumberOfOneBoxGas(FlatBufferBuilder builder, int NumberOfOneBoxGas) { builder.AddInt(33, NumberOfOneBoxGas, 0); }
        /// <summary>
        /// A string, unlike a struct, must be created with the builder before
        /// StartPlayerOtherInformationData, since the builder refuses to start a string inside an
        /// open table; only the resulting reference is stored here. A default StringOffset has
        /// Value 0, which matches the default, so the field is skipped and PlayerID reads as null.
        /// </summary>
        public static void AddPlayerID(FlatBufferBuilder builder, StringOffset PlayerIDOffset) { builder.AddOffset(34, PlayerIDOffset.Value, 0); }
        public static void AddFacebookID(FlatBufferBuilder builder, StringOffset FacebookIDOffset) { builder.AddOffset(35, FacebookIDOffset.Value, 0); }
        public static void AddTotalSurvivorSinceGameStarted(FlatBufferBuilder builder, double TotalSurvivorSinceGameStarted) { builder.AddDouble(36, TotalSurvivorSinceGameStarted, 0.0); }
        public static void AddTotalSurvivorUsed(FlatBufferBuilder builder, double TotalSurvivorUsed) { builder.AddDouble(37, TotalSurvivorUsed, 0.0); }
        public static void AddIsShowedManagerInstruction(FlatBufferBuilder builder, bool IsShowedManagerInstruction) { builder.AddBool(38, IsShowedManagerInstruction, false); }
        public static void AddIsShowedWorkShopManagerInstruction(FlatBufferBuilder builder, bool IsShowedWorkShopManagerInstruction) { builder.AddBool(39, IsShowedWorkShopManagerInstruction, false); }
        public static void AddBattleCountDownTimeRemaining(FlatBufferBuilder builder, int BattleCountDownTimeRemaining) { builder.AddInt(40, BattleCountDownTimeRemaining, 0); }
        /// <summary>
        /// The builder writes the table's vtable, possibly sharing an identical one already in the
        /// buffer, and returns the table's offset. Fields not added since the start simply have no
        /// vtable entry and read as their fallbacks.
        /// </summary>
        public static Offset<PlayerOtherInformationData> EndPlayerOtherInformationData(FlatBufferBuilder builder)
        {
            int o = builder.EndObject();
            return new Offset<PlayerOtherInformationData>(o);
        }
    };
};
