/*
 * Defines four FlatBuffers table wrappers for a player save: three flat tables of flags and
 * counters, and a root table that links eight sub-tables by offset. Reading starts at
 * GetRootAsPlayerSaveData on a ByteBuffer, then each getter follows an offset into the same
 * buffer; no data is copied into fields. Writing runs the other way: build each child table first,
 * keep its Offset, then start the root, add the child offsets, end it, and call
 * FinishPlayerSaveDataBuffer so the buffer carries the root offset and the "PLDT" identifier. The
 * only state a wrapper holds is bb and bb_pos.
 */
namespace Vellador.Flatbuffer
{

using global::System;
using global::FlatBuffers;

/// <summary>
/// Read view over a table of three booleans, plus static helpers that write one. A wrapper holds
/// only a buffer and a position, so one instance can be pointed at another table by calling __init
/// again.
/// </summary>
public sealed class PlayerSettingsConfigData : Table {
  /// <summary>
  /// Allocates a new wrapper on each call; use the two-argument overload to reuse one while reading
  /// many buffers.
  /// </summary>
  public static PlayerSettingsConfigData GetRootAsPlayerSettingsConfigData(ByteBuffer _bb) { return GetRootAsPlayerSettingsConfigData(_bb, new PlayerSettingsConfigData()); }
  /// <summary>
  /// The four bytes at the buffer's current Position hold the root table's offset relative to that
  /// Position. For example, Position 0 holding 12 places the table at byte 12.
  /// </summary>
  public static PlayerSettingsConfigData GetRootAsPlayerSettingsConfigData(ByteBuffer _bb, PlayerSettingsConfigData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  /// <summary>
  /// Repoints this wrapper in place and returns it, which lets nested getters fill a
  /// caller-supplied object.
  /// </summary>
  public PlayerSettingsConfigData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Vtable entry 4 is slot 0, and each later slot adds 2 (6 for slot 1, 8 for slot 2). __offset
  /// returns 0 when the slot is absent, so a missing flag reads as false. Any nonzero stored byte
  /// counts as true.
  /// </summary>
  public bool IsMusic { get { int o = __offset(4); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsSoundFX { get { int o = __offset(6); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsNotification { get { int o = __offset(8); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }

  /// <summary>
  /// One-call builder for this table. It must not be called while another table is under
  /// construction in the same builder, because FlatBuffers tables cannot be built nested.
  /// </summary>
  public static Offset<PlayerSettingsConfigData> CreatePlayerSettingsConfigData(FlatBufferBuilder builder,
      bool isMusic = false,
      bool isSoundFX = false,
      bool isNotification = false) {
    // The count of 3 reserves slots 0 to 2; the Add helpers below must use indices inside that
    // range.
    builder.StartObject(3);
    // Each Add passes its own slot index, so the order of these calls does not change where a
    // value lands. Passing false equals the default, so the builder omits the field unless
    // ForceDefaults is set, and the reader still yields false.
    PlayerSettingsConfigData.AddIsNotification(builder, isNotification);
    PlayerSettingsConfigData.AddIsSoundFX(builder, isSoundFX);
    PlayerSettingsConfigData.AddIsMusic(builder, isMusic);
    return PlayerSettingsConfigData.EndPlayerSettingsConfigData(builder);
  }

  /// <summary>
  /// Start, the Add calls and End together are the step-by-step form of
  /// CreatePlayerSettingsConfigData. Fields may be skipped, and skipped ones read back as false.
  /// </summary>
  public static void StartPlayerSettingsConfigData(FlatBufferBuilder builder) { builder.StartObject(3); }
  /// <summary>
  /// The third argument is the default to compare against. When the value equals it, nothing is
  /// written, which keeps buffers small while still reading back the same.
  /// </summary>
  public static void AddIsMusic(FlatBufferBuilder builder, bool isMusic) { builder.AddBool(0, isMusic, false); }
  public static void AddIsSoundFX(FlatBufferBuilder builder, bool isSoundFX) { builder.AddBool(1, isSoundFX, false); }
  public static void AddIsNotification(FlatBufferBuilder builder, bool isNotification) { builder.AddBool(2, isNotification, false); }
  /// <summary>
  /// Closes the table opened by Start and writes its vtable. The returned Offset is what a parent
  /// table, such as PlayerSaveData's slot 5, stores to reach it.
  /// </summary>
  public static Offset<PlayerSettingsConfigData> EndPlayerSettingsConfigData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<PlayerSettingsConfigData>(o);
  }
};


/// <summary>
/// Tutorial state as eight booleans in slots 0 to 7 and one int counter in slot 8. All fields
/// default to false or 0, so an empty table reads as all steps unset.
/// </summary>
public sealed class TutorialProgressionData : Table {
  public static TutorialProgressionData GetRootAsTutorialProgressionData(ByteBuffer _bb) { return GetRootAsTutorialProgressionData(_bb, new TutorialProgressionData()); }
  public static TutorialProgressionData GetRootAsTutorialProgressionData(ByteBuffer _bb, TutorialProgressionData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public TutorialProgressionData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Same layout rule as the settings table: vtable entry 4 + 2 × slot. For IsShowBluePrintStep at
  /// slot 3 that gives 10.
  /// </summary>
  public bool IsDone { get { int o = __offset(4); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowSurvivorStep { get { int o = __offset(6); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowChestShopStep { get { int o = __offset(8); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowBluePrintStep { get { int o = __offset(10); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowFirstTimeBattleStep { get { int o = __offset(12); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowFirstTimeWinBattleSte { get { int o = __offset(14); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowFirstTimeOpenChest { get { int o = __offset(16); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  public bool IsShowSecondBattleStep { get { int o = __offset(18); return o != 0 ? 0!=bb.Get(o + bb_pos) : (bool)false; } }
  /// <summary>
  /// Slot 8 maps to vtable entry 4 + 2 × 8 = 20. It is read as a 4-byte little-endian int and
  /// defaults to 0 when absent, so writing 0 and omitting the field cannot be told apart.
  /// </summary>
  public int FirstTimeOpenChestState { get { int o = __offset(20); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// Parameter names keep their exact spelling, including IsShowFirstTimeWinBattleSte. The accessor
  /// and helper names match them, and callers using named arguments depend on that.
  /// </summary>
  public static Offset<TutorialProgressionData> CreateTutorialProgressionData(FlatBufferBuilder builder,
      bool IsDone = false,
      bool IsShowSurvivorStep = false,
      bool IsShowChestShopStep = false,
      bool IsShowBluePrintStep = false,
      bool IsShowFirstTimeBattleStep = false,
      bool IsShowFirstTimeWinBattleSte = false,
      bool IsShowFirstTimeOpenChest = false,
      bool IsShowSecondBattleStep = false,
      int FirstTimeOpenChestState = 0) {
    // Nine slots must be reserved because the int lives in slot 8. A smaller count would put
    // AddFirstTimeOpenChestState out of range.
    builder.StartObject(9);
    // The 4-byte int is added before the 1-byte flags. Slot indices still fix each field's
    // identity, so this order affects only byte layout, not what readers see.
    TutorialProgressionData.AddFirstTimeOpenChestState(builder, FirstTimeOpenChestState);
    TutorialProgressionData.AddIsShowSecondBattleStep(builder, IsShowSecondBattleStep);
    TutorialProgressionData.AddIsShowFirstTimeOpenChest(builder, IsShowFirstTimeOpenChest);
    TutorialProgressionData.AddIsShowFirstTimeWinBattleSte(builder, IsShowFirstTimeWinBattleSte);
    TutorialProgressionData.AddIsShowFirstTimeBattleStep(builder, IsShowFirstTimeBattleStep);
    TutorialProgressionData.AddIsShowBluePrintStep(builder, IsShowBluePrintStep);
    TutorialProgressionData.AddIsShowChestShopStep(builder, IsShowChestShopStep);
    TutorialProgressionData.AddIsShowSurvivorStep(builder, IsShowSurvivorStep);
    TutorialProgressionData.AddIsDone(builder, IsDone);
    return TutorialProgressionData.EndTutorialProgressionData(builder);
  }

  public static void StartTutorialProgressionData(FlatBufferBuilder builder) { builder.StartObject(9); }
  public static void AddIsDone(FlatBufferBuilder builder, bool IsDone) { builder.AddBool(0, IsDone, false); }
  public static void AddIsShowSurvivorStep(FlatBufferBuilder builder, bool IsShowSurvivorStep) { builder.AddBool(1, IsShowSurvivorStep, false); }
  public static void AddIsShowChestShopStep(FlatBufferBuilder builder, bool IsShowChestShopStep) { builder.AddBool(2, IsShowChestShopStep, false); }
  public static void AddIsShowBluePrintStep(FlatBufferBuilder builder, bool IsShowBluePrintStep) { builder.AddBool(3, IsShowBluePrintStep, false); }
  public static void AddIsShowFirstTimeBattleStep(FlatBufferBuilder builder, bool IsShowFirstTimeBattleStep) { builder.AddBool(4, IsShowFirstTimeBattleStep, false); }
  public static void AddIsShowFirstTimeWinBattleSte(FlatBufferBuilder builder, bool IsShowFirstTimeWinBattleSte) { builder.AddBool(5, IsShowFirstTimeWinBattleSte, false); }
  public static void AddIsShowFirstTimeOpenChest(FlatBufferBuilder builder, bool IsShowFirstTimeOpenChest) { builder.AddBool(6, IsShowFirstTimeOpenChest, false); }
  public static void AddIsShowSecondBattleStep(FlatBufferBuilder builder, bool IsShowSecondBattleStep) { builder.AddBool(7, IsShowSecondBattleStep, false); }
  /// <summary>
  /// Uses AddInt rather than AddBool, so the reader must use GetInt at the same slot. Changing
  /// either side alone would misread the bytes.
  /// </summary>
  public static void AddFirstTimeOpenChestState(FlatBufferBuilder builder, int FirstTimeOpenChestState) { builder.AddInt(8, FirstTimeOpenChestState, 0); }
  public static Offset<TutorialProgressionData> EndTutorialProgressionData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<TutorialProgressionData>(o);
  }
};


/// <summary>
/// Twelve int purchase counters in slots 0 to 11, each defaulting to 0. Counters left at 0 take no
/// space in the buffer.
/// </summary>
public sealed class ExtraInformationForAnalyticData : Table {
  public static ExtraInformationForAnalyticData GetRootAsExtraInformationForAnalyticData(ByteBuffer _bb) { return GetRootAsExtraInformationForAnalyticData(_bb, new ExtraInformationForAnalyticData()); }
  public static ExtraInformationForAnalyticData GetRootAsExtraInformationForAnalyticData(ByteBuffer _bb, ExtraInformationForAnalyticData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public ExtraInformationForAnalyticData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Slot 0 is at vtable entry 4. Each field adds 2, so the last one, Move7daysBought at slot 11,
  /// is at 4 + 22 = 26.
  /// </summary>
  public int LuckyWheelBought { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int YoloBought { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CoffeeBought { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int AlmightyFingerBought { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CarUpgradeBought { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int BlueprintsBought { get { int o = __offset(14); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int UniqueBlueprintBought { get { int o = __offset(16); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Move4hoursBought { get { int o = __offset(18); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Move24hoursBought { get { int o = __offset(20); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CollectWithoutRestartingBought { get { int o = __offset(22); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PermanentProfitx3Bought { get { int o = __offset(24); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Move7daysBought { get { int o = __offset(26); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// Every counter is optional and defaults to 0. A caller that sets only YoloBought = 3 gets a
  /// table where only slot 1 is stored, and the other eleven getters return 0.
  /// </summary>
  public static Offset<ExtraInformationForAnalyticData> CreateExtraInformationForAnalyticData(FlatBufferBuilder builder,
      int LuckyWheelBought = 0,
      int YoloBought = 0,
      int CoffeeBought = 0,
      int AlmightyFingerBought = 0,
      int CarUpgradeBought = 0,
      int BlueprintsBought = 0,
      int UniqueBlueprintBought = 0,
      int Move4hoursBought = 0,
      int Move24hoursBought = 0,
      int CollectWithoutRestartingBought = 0,
      int PermanentProfitx3Bought = 0,
      int Move7daysBought = 0) {
    // Twelve slots, matching the highest index 11 used by AddMove7daysBought.
    builder.StartObject(12);
    ExtraInformationForAnalyticData.AddMove7daysBought(builder, Move7daysBought);
    ExtraInformationForAnalyticData.AddPermanentProfitx3Bought(builder, PermanentProfitx3Bought);
    ExtraInformationForAnalyticData.AddCollectWithoutRestartingBought(builder, CollectWithoutRestartingBought);
    ExtraInformationForAnalyticData.AddMove24hoursBought(builder, Move24hoursBought);
    ExtraInformationForAnalyticData.AddMove4hoursBought(builder, Move4hoursBought);
    ExtraInformationForAnalyticData.AddUniqueBlueprintBought(builder, UniqueBlueprintBought);
    ExtraInformationForAnalyticData.AddBlueprintsBought(builder, BlueprintsBought);
    ExtraInformationForAnalyticData.AddCarUpgradeBought(builder, CarUpgradeBought);
    ExtraInformationForAnalyticData.AddAlmightyFingerBought(builder, AlmightyFingerBought);
    ExtraInformationForAnalyticData.AddCoffeeBought(builder, CoffeeBought);
    ExtraInformationForAnalyticData.AddYoloBought(builder, YoloBought);
    ExtraInformationForAnalyticData.AddLuckyWheelBought(builder, LuckyWheelBought);
    return ExtraInformationForAnalyticData.EndExtraInformationForAnalyticData(builder);
  }

  public static void StartExtraInformationForAnalyticData(FlatBufferBuilder builder) { builder.StartObject(12); }
  /// <summary>
  /// Adds the counter at slot 0. A value of 0 is omitted unless the builder forces defaults, and
  /// the reader treats a missing field as 0.
  /// </summary>
  public static void AddLuckyWheelBought(FlatBufferBuilder builder, int LuckyWheelBought) { builder.AddInt(0, LuckyWheelBought, 0); }
  public static void AddYoloBought(FlatBufferBuilder builder, int YoloBought) { builder.AddInt(1, YoloBought, 0); }
  public static void AddCoffeeBought(FlatBufferBuilder builder, int CoffeeBought) { builder.AddInt(2, CoffeeBought, 0); }
  public static void AddAlmightyFingerBought(FlatBufferBuilder builder, int AlmightyFingerBought) { builder.AddInt(3, AlmightyFingerBought, 0); }
  public static void AddCarUpgradeBought(FlatBufferBuilder builder, int CarUpgradeBought) { builder.AddInt(4, CarUpgradeBought, 0); }
  public static void AddBlueprintsBought(FlatBufferBuilder builder, int BlueprintsBought) { builder.AddInt(5, BlueprintsBought, 0); }
  public static void AddUniqueBlueprintBought(FlatBufferBuilder builder, int UniqueBlueprintBought) { builder.AddInt(6, UniqueBlueprintBought, 0); }
  public static void AddMove4hoursBought(FlatBufferBuilder builder, int Move4hoursBought) { builder.AddInt(7, Move4hoursBought, 0); }
  public static void AddMove24hoursBought(FlatBufferBuilder builder, int Move24hoursBought) { builder.AddInt(8, Move24hoursBought, 0); }
  public static void AddCollectWithoutRestartingBought(FlatBufferBuilder builder, int CollectWithoutRestartingBought) { builder.AddInt(9, CollectWithoutRestartingBought, 0); }
  public static void AddPermanentProfitx3Bought(FlatBufferBuilder builder, int PermanentProfitx3Bought) { builder.AddInt(10, PermanentProfitx3Bought, 0); }
  /// <summary>
  /// Slot 11 must stay paired with vtable entry 26 in the Move7daysBought getter. Renumbering one
  /// without the other would make the getter read the wrong counter.
  /// </summary>
  public static void AddMove7daysBought(FlatBufferBuilder builder, int Move7daysBought) { builder.AddInt(11, Move7daysBought, 0); }
  public static Offset<ExtraInformationForAnalyticData> EndExtraInformationForAnalyticData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<ExtraInformationForAnalyticData>(o);
  }
};


/// <summary>
/// Root table of a save. Its eight slots each hold an offset to a child table: detail, global
/// bonus, vehicle, tab bonus, other information, settings, tutorial and analytics counters. This is
/// the table that GetRootAsPlayerSaveData and FinishPlayerSaveDataBuffer work with.
/// </summary>
public sealed class PlayerSaveData : Table {
  public static PlayerSaveData GetRootAsPlayerSaveData(ByteBuffer _bb) { return GetRootAsPlayerSaveData(_bb, new PlayerSaveData()); }
  public static PlayerSaveData GetRootAsPlayerSaveData(ByteBuffer _bb, PlayerSaveData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  /// <summary>
  /// Checks the four bytes just after the root offset against "PLDT". Buffers finished without an
  /// identifier, or with a different one, fail this check even if their table data is valid.
  /// </summary>
  public static bool PlayerSaveDataBufferHasIdentifier(ByteBuffer _bb) { return __has_identifier(_bb, "PLDT"); }
  public PlayerSaveData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Allocates a fresh wrapper on every access. The result is null when slot 0 was never written,
  /// so callers need to check it before reading through it.
  /// </summary>
  public PlayerDetailData Detail { get { return GetDetail(new PlayerDetailData()); } }
  /// <summary>
  /// __indirect follows the stored relative offset from the field's position to the child table.
  /// The wrapper then reads that table from the same buffer, so it stays valid only while the
  /// buffer is unchanged.
  /// </summary>
  public PlayerDetailData GetDetail(PlayerDetailData obj) { int o = __offset(4); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public GlobalBonusData GlobalBonus { get { return GetGlobalBonus(new GlobalBonusData()); } }
  public GlobalBonusData GetGlobalBonus(GlobalBonusData obj) { int o = __offset(6); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public VehicleData Vehicle { get { return GetVehicle(new VehicleData()); } }
  public VehicleData GetVehicle(VehicleData obj) { int o = __offset(8); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public TabBonusData TabBonus { get { return GetTabBonus(new TabBonusData()); } }
  public TabBonusData GetTabBonus(TabBonusData obj) { int o = __offset(10); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public PlayerOtherInformationData PlayerOtherInformation { get { return GetPlayerOtherInformation(new PlayerOtherInformationData()); } }
  public PlayerOtherInformationData GetPlayerOtherInformation(PlayerOtherInformationData obj) { int o = __offset(12); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public PlayerSettingsConfigData PlayerSettingsConfig { get { return GetPlayerSettingsConfig(new PlayerSettingsConfigData()); } }
  public PlayerSettingsConfigData GetPlayerSettingsConfig(PlayerSettingsConfigData obj) { int o = __offset(14); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public TutorialProgressionData Tutorial { get { return GetTutorial(new TutorialProgressionData()); } }
  public TutorialProgressionData GetTutorial(TutorialProgressionData obj) { int o = __offset(16); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public ExtraInformationForAnalyticData ExtraInformationForAnalytic { get { return GetExtraInformationForAnalytic(new ExtraInformationForAnalyticData()); } }
  public ExtraInformationForAnalyticData GetExtraInformationForAnalytic(ExtraInformationForAnalyticData obj) { int o = __offset(18); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }

  /// <summary>
  /// Each Offset parameter may be left out; it then has Value 0. The Add helpers treat 0 as the
  /// default and skip it, so the matching getter returns null. For example, omitting TutorialOffset
  /// makes Tutorial read back as null.
  /// </summary>
  public static Offset<PlayerSaveData> CreatePlayerSaveData(FlatBufferBuilder builder,
      [global::System.Runtime.InteropServices.Optional] Offset<PlayerDetailData> detailOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<GlobalBonusData> GlobalBonusOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<VehicleData> VehicleOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<TabBonusData> TabBonusOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<PlayerOtherInformationData> PlayerOtherInformationOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<PlayerSettingsConfigData> PlayerSettingsConfigOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<TutorialProgressionData> TutorialOffset,
      [global::System.Runtime.InteropServices.Optional] Offset<ExtraInformationForAnalyticData> ExtraInformationForAnalyticOffset) {
    // Every child table passed in must already be finished with its own End call before this
    // StartObject. Children cannot be built while the root is open.
    builder.StartObject(8);
    // The order of these calls does not decide which slot gets which child, since each helper
    // passes a fixed index from 0 to 7.
    PlayerSaveData.AddExtraInformationForAnalytic(builder, ExtraInformationForAnalyticOffset);
    PlayerSaveData.AddTutorial(builder, TutorialOffset);
    PlayerSaveData.AddPlayerSettingsConfig(builder, PlayerSettingsConfigOffset);
    PlayerSaveData.AddPlayerOtherInformation(builder, PlayerOtherInformationOffset);
    PlayerSaveData.AddTabBonus(builder, TabBonusOffset);
    PlayerSaveData.AddVehicle(builder, VehicleOffset);
    PlayerSaveData.AddGlobalBonus(builder, GlobalBonusOffset);
    PlayerSaveData.AddDetail(builder, detailOffset);
    return PlayerSaveData.EndPlayerSaveData(builder);
  }

  /// <summary>
  /// The step-by-step form of CreatePlayerSaveData: Start, then any of the eight Add helpers, then
  /// EndPlayerSaveData, then FinishPlayerSaveDataBuffer.
  /// </summary>
  public static void StartPlayerSaveData(FlatBufferBuilder builder) { builder.StartObject(8); }
  /// <summary>
  /// Stores the child's offset in slot 0. The builder turns it into an offset relative to the
  /// field's position, which is what __indirect later reverses.
  /// </summary>
  public static void AddDetail(FlatBufferBuilder builder, Offset<PlayerDetailData> detailOffset) { builder.AddOffset(0, detailOffset.Value, 0); }
  public static void AddGlobalBonus(FlatBufferBuilder builder, Offset<GlobalBonusData> GlobalBonusOffset) { builder.AddOffset(1, GlobalBonusOffset.Value, 0); }
  public static void AddVehicle(FlatBufferBuilder builder, Offset<VehicleData> VehicleOffset) { builder.AddOffset(2, VehicleOffset.Value, 0); }
  public static void AddTabBonus(FlatBufferBuilder builder, Offset<TabBonusData> TabBonusOffset) { builder.AddOffset(3, TabBonusOffset.Value, 0); }
  public static void AddPlayerOtherInformation(FlatBufferBuilder builder, Offset<PlayerOtherInformationData> PlayerOtherInformationOffset) { builder.AddOffset(4, PlayerOtherInformationOffset.Value, 0); }
  public static void AddPlayerSettingsConfig(FlatBufferBuilder builder, Offset<PlayerSettingsConfigData> PlayerSettingsConfigOffset) { builder.AddOffset(5, PlayerSettingsConfigOffset.Value, 0); }
  public static void AddTutorial(FlatBufferBuilder builder, Offset<TutorialProgressionData> TutorialOffset) { builder.AddOffset(6, TutorialOffset.Value, 0); }
  public static void AddExtraInformationForAnalytic(FlatBufferBuilder builder, Offset<ExtraInformationForAnalyticData> ExtraInformationForAnalyticOffset) { builder.AddOffset(7, ExtraInformationForAnalyticOffset.Value, 0); }
  /// <summary>
  /// Returns the root's position in the builder. It is not a readable buffer until
  /// FinishPlayerSaveDataBuffer writes the root offset in front of it.
  /// </summary>
  public static Offset<PlayerSaveData> EndPlayerSaveData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<PlayerSaveData>(o);
  }
  /// <summary>
  /// Writes the root offset followed by the "PLDT" identifier. That is the layout
  /// GetRootAsPlayerSaveData and PlayerSaveDataBufferHasIdentifier expect at the buffer's Position.
  /// </summary>
  public static void FinishPlayerSaveDataBuffer(FlatBufferBuilder builder, Offset<PlayerSaveData> offset) { builder.Finish(offset.Value, "PLDT"); }
};


};  // namespace Vellador.Flatbuffer
