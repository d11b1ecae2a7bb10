/*
 * Reads and writes the player's saved progress as a FlatBuffers table: readers wrap a position in
 * a ByteBuffer and look up each field through the table's vtable, while the static Add methods
 * fill the same slots through a FlatBufferBuilder. Writing follows a fixed order: strings and
 * vectors first, then StartPlayerDetailData, then the Add calls for the wanted fields, then
 * EndPlayerDetailData, which returns the table's offset. A field that is left out, or written with
 * its default, reads back as 0, false or null, so a reader cannot tell an absent field from a zero
 * one. LastTimePlayedData is a one-field table that this code only writes.
 */
namespace Vellador.Flatbuffer
{

using global::System;
using global::FlatBuffers;

/// <summary>
/// Field slot k sits at vtable offset 4 + 2k, so the getters' offsets and the Add methods' slot
/// numbers must stay in step. For example, Level is slot 5 and is read at 4 + 2*5 = 14. If one side
/// changes without the other, readers pick up another field's bytes.
/// </summary>
public sealed class PlayerDetailData : Table {
  /// <summary>
  /// Points this accessor at the table that starts at _i in _bb and returns itself, so one instance
  /// can be reused across tables; every getter gives wrong results until this has been called.
  /// </summary>
  public PlayerDetailData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// __offset returns 0 when the vtable has no entry for the slot, which is true of every field
  /// that was not written; otherwise the value sits at that offset from bb_pos. For a string, the
  /// stored value is a further offset, which __string follows and decodes.
  /// </summary>
  public string Provider { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  /// <summary>
  /// Each read allocates a new FlatBigDouble; callers reading often can pass a reused instance to
  /// GetDiamond instead.
  /// </summary>
  public FlatBigDouble Diamond { get { return GetDiamond(new FlatBigDouble()); } }
  /// <summary>
  /// The struct is stored inline in the table, so the accessor is pointed straight at o + bb_pos
  /// with no indirection; null means the field was never written.
  /// </summary>
  public FlatBigDouble GetDiamond(FlatBigDouble obj) { int o = __offset(6); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble Gas { get { return GetGas(new FlatBigDouble()); } }
  public FlatBigDouble GetGas(FlatBigDouble obj) { int o = __offset(8); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble Survivor { get { return GetSurvivor(new FlatBigDouble()); } }
  public FlatBigDouble GetSurvivor(FlatBigDouble obj) { int o = __offset(10); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble PreviousSurvivor { get { return GetPreviousSurvivor(new FlatBigDouble()); } }
  public FlatBigDouble GetPreviousSurvivor(FlatBigDouble obj) { int o = __offset(12); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  /// <summary>
  /// Scalars are read at their fixed width from inside the table. An absent field yields 0, which
  /// is also what the builder leaves out when asked to write 0.
  /// </summary>
  public int Level { get { int o = __offset(14); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int NoOfTap { get { int o = __offset(16); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int LuckySpinRemain { get { int o = __offset(18); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int LuckSpineCummutative { get { int o = __offset(20); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public long LastTimeUsedFogAway { get { int o = __offset(22); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastTImeUsedMovingOn { get { int o = __offset(24); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastTimeUsedLuckySpinOffer { get { int o = __offset(26); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastTimeGetFreeChest { get { int o = __offset(28); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public int LuckySpinOfferTimeRemain { get { int o = __offset(30); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int MakingCoffeeTimeCountDown { get { int o = __offset(32); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int SaleManOfferTime { get { int o = __offset(34); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public long FirstTimeFacebookFriendsActivated { get { int o = __offset(36); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public int NextLevelExp { get { int o = __offset(38); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Toolbox { get { int o = __offset(40); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public FlatBigDouble TotalGasSinceLasTimeReset { get { return GetTotalGasSinceLasTimeReset(new FlatBigDouble()); } }
  public FlatBigDouble GetTotalGasSinceLasTimeReset(FlatBigDouble obj) { int o = __offset(42); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble SessionGasEarning { get { return GetSessionGasEarning(new FlatBigDouble()); } }
  public FlatBigDouble GetSessionGasEarning(FlatBigDouble obj) { int o = __offset(44); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble TotalLifeTimeGas { get { return GetTotalLifeTimeGas(new FlatBigDouble()); } }
  public FlatBigDouble GetTotalLifeTimeGas(FlatBigDouble obj) { int o = __offset(46); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FlatBigDouble GasPerSecond { get { return GetGasPerSecond(new FlatBigDouble()); } }
  public FlatBigDouble GetGasPerSecond(FlatBigDouble obj) { int o = __offset(48); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  /// <summary>
  /// A boolean is stored as a single byte, and any nonzero byte reads as true.
  /// </summary>
  public bool IsMovingOnUnlocked { get { int o = __offset(50); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  /// <summary>
  /// Reads element j of an int vector: __vector gives the position of the first element, and each
  /// element is 4 bytes, so j = 2 is read at start + 8. Callers must keep 0 &lt;= j &lt;
  /// BoughtItemIDCollectionLength. If the vector is absent, every index reads 0.
  /// </summary>
  public int GetBoughtItemIDCollection(int j) { int o = __offset(52); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  /// <summary>
  /// The count is stored just before the vector's elements. An absent vector gives 0, so a loop up
  /// to this length reads nothing.
  /// </summary>
  public int BoughtItemIDCollectionLength { get { int o = __offset(52); return o != 0 ? __vector_len(o) : 0; } }
  public int TotalRoomUnderTenUnlocked { get { int o = __offset(54); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public FlatBigDouble PreviousSurvivorFromLastTimeRestart { get { return GetPreviousSurvivorFromLastTimeRestart(new FlatBigDouble()); } }
  public FlatBigDouble GetPreviousSurvivorFromLastTimeRestart(FlatBigDouble obj) { int o = __offset(56); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public long PauseTime { get { int o = __offset(58); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public int GetRoomIDUlockCollection(int j) { int o = __offset(60); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  public int RoomIDUlockCollectionLength { get { int o = __offset(60); return o != 0 ? __vector_len(o) : 0; } }
  public int TotalOfLosingBattle { get { int o = __offset(62); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalOfWinnignBattle { get { int o = __offset(64); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalFriends { get { int o = __offset(66); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Each element of this vector is a 4-byte offset to a string, not the string itself, so __string
  /// follows it from the element's position. If the vector is absent, every j returns null.
  /// </summary>
  public string GetFriendIDs(int j) { int o = __offset(68); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public long LastTimeBattle { get { int o = __offset(70); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastTimeGetDailyReward { get { int o = __offset(72); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public int CurrentDailyReward { get { int o = __offset(74); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int BeingBattleBonusReward { get { int o = __offset(76); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int UniqueToolBox { get { int o = __offset(78); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int NextMovingRewardChest { get { int o = __offset(80); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalCommonChestOpened { get { int o = __offset(82); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalRareChestOpened { get { int o = __offset(84); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalLegendaryChestOpened { get { int o = __offset(86); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int MovingOnRareChestRate { get { int o = __offset(88); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int MaxTotalRoomUnlock { get { int o = __offset(90); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// Opens the table with room for 44 slots, 0 through 43. All strings, vectors and other tables
  /// must be finished before this call, because FlatBuffers cannot build one object inside another.
  /// </summary>
  public static void StartPlayerDetailData(FlatBufferBuilder builder) { builder.StartObject(44); }
  /// <summary>
  /// Each Add passes a default as its last argument, and the builder skips the field when the value
  /// equals it. Writing 0, false or an empty offset therefore stores nothing, and the reader
  /// returns the default.
  /// </summary>
  public static void AddProvider(FlatBufferBuilder builder, StringOffset providerOffset) { builder.AddOffset(0, providerOffset.Value, 0); }
  /// <summary>
  /// Structs are written inline: the FlatBigDouble must be created immediately before this call,
  /// after StartPlayerDetailData, and its returned offset passed here, or the builder rejects it as
  /// not nested in the current object.
  /// </summary>
  public static void AddDiamond(FlatBufferBuilder builder, Offset<FlatBigDouble> diamondOffset) { builder.AddStruct(1, diamondOffset.Value, 0); }
  public static void AddGas(FlatBufferBuilder builder, Offset<FlatBigDouble> gasOffset) { builder.AddStruct(2, gasOffset.Value, 0); }
  public static void AddSurvivor(FlatBufferBuilder builder, Offset<FlatBigDouble> survivorOffset) { builder.AddStruct(3, survivorOffset.Value, 0); }
  public static void AddPreviousSurvivor(FlatBufferBuilder builder, Offset<FlatBigDouble> previousSurvivorOffset) { builder.AddStruct(4, previousSurvivorOffset.Value, 0); }
  public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(5, level, 0); }
  public static void AddNoOfTap(FlatBufferBuilder builder, int noOfTap) { builder.AddInt(6, noOfTap, 0); }
  public static void AddLuckySpinRemain(FlatBufferBuilder builder, int luckySpinRemain) { builder.AddInt(7, luckySpinRemain, 0); }
  public static void AddLuckSpineCummutative(FlatBufferBuilder builder, int luckSpineCummutative) { builder.AddInt(8, luckSpineCummutative, 0); }
  public static void AddLastTimeUsedFogAway(FlatBufferBuilder builder, long lastTimeUsedFogAway) { builder.AddLong(9, lastTimeUsedFogAway, 0); }
  public static void AddLastTImeUsedMovingOn(FlatBufferBuilder builder, long LastTImeUsedMovingOn) { builder.AddLong(10, LastTImeUsedMovingOn, 0); }
  public static void AddLastTimeUsedLuckySpinOffer(FlatBufferBuilder builder, long lastTimeUsedLuckySpinOffer) { builder.AddLong(11, lastTimeUsedLuckySpinOffer, 0); }
  public static void AddLastTimeGetFreeChest(FlatBufferBuilder builder, long lastTimeGetFreeChest) { builder.AddLong(12, lastTimeGetFreeChest, 0); }
  public static void AddLuckySpinOfferTimeRemain(FlatBufferBuilder builder, int luckySpinOfferTimeRemain) { builder.AddInt(13, luckySpinOfferTimeRemain, 0); }
  public static void AddMakingCoffeeTimeCountDown(FlatBufferBuilder builder, int makingCoffeeTimeCountDown) { builder.AddInt(14, makingCoffeeTimeCountDown, 0); }
  public static void AddSaleManOfferTime(FlatBufferBuilder builder, int saleManOfferTime) { builder.AddInt(15, saleManOfferTime, 0); }
  public static void AddFirstTimeFacebookFriendsActivated(FlatBufferBuilder builder, long firstTimeFacebookFriendsActivated) { builder.AddLong(16, firstTimeFacebookFriendsActivated, 0); }
  public static void AddNextLevelExp(FlatBufferBuilder builder, int nextLevelExp) { builder.AddInt(17, nextLevelExp, 0); }
  public static void AddToolbox(FlatBufferBuilder builder, int toolbox) { builder.AddInt(18, toolbox, 0); }
  public static void AddTotalGasSinceLasTimeReset(FlatBufferBuilder builder, Offset<FlatBigDouble> TotalGasSinceLasTimeResetOffset) { builder.AddStruct(19, TotalGasSinceLasTimeResetOffset.Value, 0); }
  public static void AddSessionGasEarning(FlatBufferBuilder builder, Offset<FlatBigDouble> sessionGasEarningOffset) { builder.AddStruct(20, sessionGasEarningOffset.Value, 0); }
  public static void AddTotalLifeTimeGas(FlatBufferBuilder builder, Offset<FlatBigDouble> totalLifeTimeGasOffset) { builder.AddStruct(21, totalLifeTimeGasOffset.Value, 0); }
  public static void AddGasPerSecond(FlatBufferBuilder builder, Offset<FlatBigDouble> gasPerSecondOffset) { builder.AddStruct(22, gasPerSecondOffset.Value, 0); }
  /// <summary>
  /// false is the default, so a false flag is left out of the buffer and reads back as false.
  /// </summary>
  public static void AddIsMovingOnUnlocked(FlatBufferBuilder builder, bool isMovingOnUnlocked) { builder.AddBool(23, isMovingOnUnlocked, false); }
  /// <summary>
  /// The vector offset comes from CreateBoughtItemIDCollectionVector, which must be built before
  /// StartPlayerDetailData.
  /// </summary>
  public static void AddBoughtItemIDCollection(FlatBufferBuilder builder, VectorOffset boughtItemIDCollectionOffset) { builder.AddOffset(24, boughtItemIDCollectionOffset.Value, 0); }
  /// <summary>
  /// The builder writes from the back of the buffer toward the front, so elements are added from
  /// last to first; this leaves data[0] at index 0 for GetBoughtItemIDCollection. The arguments 4,
  /// length and 4 give the element size, the count and the alignment. An empty array makes a
  /// zero-length vector, which reads back as length 0, just like an absent one.
  /// </summary>
  public static VectorOffset CreateBoughtItemIDCollectionVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
  public static void AddTotalRoomUnderTenUnlocked(FlatBufferBuilder builder, int totalRoomUnderTenUnlocked) { builder.AddInt(25, totalRoomUnderTenUnlocked, 0); }
  public static void AddPreviousSurvivorFromLastTimeRestart(FlatBufferBuilder builder, Offset<FlatBigDouble> previousSurvivorFromLastTimeRestartOffset) { builder.AddStruct(26, previousSurvivorFromLastTimeRestartOffset.Value, 0); }
  public static void AddPauseTime(FlatBufferBuilder builder, long pauseTime) { builder.AddLong(27, pauseTime, 0); }
  public static void AddRoomIDUlockCollection(FlatBufferBuilder builder, VectorOffset roomIDUlockCollectionOffset) { builder.AddOffset(28, roomIDUlockCollectionOffset.Value, 0); }
  public static VectorOffset CreateRoomIDUlockCollectionVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
  public static void AddTotalOfLosingBattle(FlatBufferBuilder builder, int totalOfLosingBattle) { builder.AddInt(29, totalOfLosingBattle, 0); }
  public static void AddTotalOfWinnignBattle(FlatBufferBuilder builder, int TotalOfWinnignBattle) { builder.AddInt(30, TotalOfWinnignBattle, 0); }
  public static void AddTotalFriends(FlatBufferBuilder builder, int totalFriends) { builder.AddInt(31, totalFriends, 0); }
  public static void AddFriendIDs(FlatBufferBuilder builder, VectorOffset friendIDsOffset) { builder.AddOffset(32, friendIDsOffset.Value, 0); }
  /// <summary>
  /// The StringOffset values must come from strings created before this vector is started. Each
  /// element stores a reference to one of them, which GetFriendIDs follows.
  /// </summary>
  public static VectorOffset CreateFriendIDsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void AddLastTimeBattle(FlatBufferBuilder builder, long lastTimeBattle) { builder.AddLong(33, lastTimeBattle, 0); }
  public static void AddLastTimeGetDailyReward(FlatBufferBuilder builder, long lastTimeGetDailyReward) { builder.AddLong(34, lastTimeGetDailyReward, 0); }
  public static void AddCurrentDailyReward(FlatBufferBuilder builder, int currentDailyReward) { builder.AddInt(35, currentDailyReward, 0); }
  public static void AddBeingBattleBonusReward(FlatBufferBuilder builder, int beingBattleBonusReward) { builder.AddInt(36, beingBattleBonusReward, 0); }
  public static void AddUniqueToolBox(FlatBufferBuilder builder, int uniqueToolBox) { builder.AddInt(37, uniqueToolBox, 0); }
  public static void AddNextMovingRewardChest(FlatBufferBuilder builder, int nextMovingRewardChest) { builder.AddInt(38, nextMovingRewardChest, 0); }
  public static void AddTotalCommonChestOpened(FlatBufferBuilder builder, int totalCommonChestOpened) { builder.AddInt(39, totalCommonChestOpened, 0); }
  public static void AddTotalRareChestOpened(FlatBufferBuilder builder, int totalRareChestOpened) { builder.AddInt(40, totalRareChestOpened, 0); }
  public static void AddTotalLegendaryChestOpened(FlatBufferBuilder builder, int totalLegendaryChestOpened) { builder.AddInt(41, totalLegendaryChestOpened, 0); }
  public static void AddMovingOnRareChestRate(FlatBufferBuilder builder, int movingOnRareChestRate) { builder.AddInt(42, movingOnRareChestRate, 0); }
  public static void AddMaxTotalRoomUnlock(FlatBufferBuilder builder, int maxTotalRoomUnlock) { builder.AddInt(43, maxTotalRoomUnlock, 0); }
  /// <summary>
  /// Closes the object begun by StartPlayerDetailData, writing a vtable of the slots actually
  /// added. It wraps the resulting position so that it can be passed only where a PlayerDetailData
  /// offset is expected.
  /// </summary>
  public static Offset<PlayerDetailData> EndPlayerDetailData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<PlayerDetailData>(o);
  }
};


/// <summary>
/// Written with StartLastTimePlayedData, AddLastTime and EndLastTimePlayedData, in that order; the
/// table has one slot.
/// </summary>
public sealed class LastTimePlayedData : Table {
  public static void StartLastTimePlayedData(FlatBufferBuilder builder) { builder.StartObject(1); }
  /// <summary>
  /// A lastTime of 0 equals the default and is not stored.
  /// </summary>
  public static void AddLastTime(FlatBufferBuilder builder, long lastTime) { builder.AddLong(0, lastTime, 0); }
  public static Offset<LastTimePlayedData> EndLastTimePlayedData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<LastTimePlayedData>(o);
  }
};

};  // namespace Vellador.Flatbuffer
