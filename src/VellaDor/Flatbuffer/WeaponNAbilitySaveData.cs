/*
 * Saves the player's weapons, active abilities and passive abilities as three FlatBuffers vectors
 * of WeaponOrAbilityInfo tables, each holding a name, a card count, a level and the room it is
 * equipped in. To write, build each info table, collect their offsets into a vector with the
 * matching Create...Vector, then pass the vector offsets to CreateWeaponNAbilitySaveData. To read,
 * GetRootAsWeaponNAbilitySaveData wraps the buffer, and GetWeapon and its siblings return info
 * tables by index.
 */
namespace Vellador.Flatbuffer
{

using global::System;
using global::FlatBuffers;

/// <summary>
/// Name is slot 0 at vtable offset 4, followed by Cards at 6, Level at 8 and RoomIdEquip at 10. A
/// missing Name reads null, and missing ints read 0.
/// </summary>
public sealed class WeaponOrAbilityInfo : Table {
  public WeaponOrAbilityInfo __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public string Name { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  public int Cards { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Level { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int RoomIdEquip { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// The Name string must be created before this call; the int slots can then be added in any order
  /// before EndWeaponOrAbilityInfo.
  /// </summary>
  public static void StartWeaponOrAbilityInfo(FlatBufferBuilder builder) { builder.StartObject(4); }
  public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(0, nameOffset.Value, 0); }
  public static void AddCards(FlatBufferBuilder builder, int cards) { builder.AddInt(1, cards, 0); }
  public static void AddLevel(FlatBufferBuilder builder, int level) { builder.AddInt(2, level, 0); }
  public static void AddRoomIdEquip(FlatBufferBuilder builder, int roomIdEquip) { builder.AddInt(3, roomIdEquip, 0); }
  public static Offset<WeaponOrAbilityInfo> EndWeaponOrAbilityInfo(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<WeaponOrAbilityInfo>(o);
  }
};


public sealed class WeaponNAbilitySaveData : Table {
  public static WeaponNAbilitySaveData GetRootAsWeaponNAbilitySaveData(ByteBuffer _bb) { return GetRootAsWeaponNAbilitySaveData(_bb, new WeaponNAbilitySaveData()); }
  /// <summary>
  /// The 4 bytes at the buffer's Position hold the offset of the root table, so the table starts at
  /// that value plus Position.
  /// </summary>
  public static WeaponNAbilitySaveData GetRootAsWeaponNAbilitySaveData(ByteBuffer _bb, WeaponNAbilitySaveData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public WeaponNAbilitySaveData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public WeaponOrAbilityInfo GetWeapon(int j) { return GetWeapon(new WeaponOrAbilityInfo(), j); }
  /// <summary>
  /// Vector elements are 4-byte offsets to tables, and __indirect follows the one at index j to the
  /// start of its table. j must stay below WeaponLength. If the vector is absent, the result is
  /// null for any j.
  /// </summary>
  public WeaponOrAbilityInfo GetWeapon(WeaponOrAbilityInfo obj, int j) { int o = __offset(4); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int WeaponLength { get { int o = __offset(4); return o != 0 ? __vector_len(o) : 0; } }
  public WeaponOrAbilityInfo GetActiveAbility(int j) { return GetActiveAbility(new WeaponOrAbilityInfo(), j); }
  public WeaponOrAbilityInfo GetActiveAbility(WeaponOrAbilityInfo obj, int j) { int o = __offset(6); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int ActiveAbilityLength { get { int o = __offset(6); return o != 0 ? __vector_len(o) : 0; } }
  public WeaponOrAbilityInfo GetPassiveAbility(int j) { return GetPassiveAbility(new WeaponOrAbilityInfo(), j); }
  public WeaponOrAbilityInfo GetPassiveAbility(WeaponOrAbilityInfo obj, int j) { int o = __offset(8); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int PassiveAbilityLength { get { int o = __offset(8); return o != 0 ? __vector_len(o) : 0; } }

  public static Offset<WeaponNAbilitySaveData> CreateWeaponNAbilitySaveData(FlatBufferBuilder builder,
      VectorOffset weaponOffset = default(VectorOffset),
      VectorOffset activeAbilityOffset = default(VectorOffset),
      VectorOffset passiveAbilityOffset = default(VectorOffset)) {
    // The slots are added from last to first; the slot numbers, not the call order, decide where
    // each one reads back. A default VectorOffset has Value 0, which equals the Add default, so an
    // omitted vector is not stored and its Length reads 0.
    builder.StartObject(3);
    WeaponNAbilitySaveData.AddPassiveAbility(builder, passiveAbilityOffset);
    WeaponNAbilitySaveData.AddActiveAbility(builder, activeAbilityOffset);
    WeaponNAbilitySaveData.AddWeapon(builder, weaponOffset);
    return WeaponNAbilitySaveData.EndWeaponNAbilitySaveData(builder);
  }

  public static void AddWeapon(FlatBufferBuilder builder, VectorOffset weaponOffset) { builder.AddOffset(0, weaponOffset.Value, 0); }
  /// <summary>
  /// Offsets are added from the last element to the first because the builder grows backward, which
  /// keeps data[0] at index 0 for GetWeapon. Every info table must be ended before this vector is
  /// started.
  /// </summary>
  public static VectorOffset CreateWeaponVector(FlatBufferBuilder builder, Offset<WeaponOrAbilityInfo>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void AddActiveAbility(FlatBufferBuilder builder, VectorOffset activeAbilityOffset) { builder.AddOffset(1, activeAbilityOffset.Value, 0); }
  public static VectorOffset CreateActiveAbilityVector(FlatBufferBuilder builder, Offset<WeaponOrAbilityInfo>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void AddPassiveAbility(FlatBufferBuilder builder, VectorOffset passiveAbilityOffset) { builder.AddOffset(2, passiveAbilityOffset.Value, 0); }
  public static VectorOffset CreatePassiveAbilityVector(FlatBufferBuilder builder, Offset<WeaponOrAbilityInfo>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static Offset<WeaponNAbilitySaveData> EndWeaponNAbilitySaveData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<WeaponNAbilitySaveData>(o);
  }
};

};  // namespace Vellador.Flatbuffer
