/*
 * Holds the player's whole save state as eight mutable sub-objects and converts it to and from a
 * FlatBuffers PlayerSaveData table. Saving starts at ToFlatBuffersOffset. It calls one helper per
 * sub-object, each of which builds and closes its own child table, and then builds the root table
 * from the resulting offsets. Loading runs the other way: LoadFromFlatBuffersData copies every
 * field from the read-only accessor into the sub-objects the constructor created. Along the way it
 * rebuilds big numbers from numerator and exponent pairs, and lists from vectors. The first
 * instance constructed also registers itself with ServiceLocator as IPlayerData, and loading ends
 * by picking a next moving reward chest whenever the stored one is zero.
 */
using Vellador.Flatbuffer;
using UnityEngine;
using FlatBuffers;
using System.Collections.Generic;
using Vellador.SaveGame;

using System;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie {

  /// <summary>
  /// Data of the current player.
  /// </summary>
  [System.Serializable]
  public class PlayerData : SaveGameElement<Vellador.Flatbuffer.PlayerSaveData>, IPlayerData
  {
    /// <summary>
    /// The first instance registers itself as the IPlayerData service. Every instance gets fresh
    /// sub-objects of its own.
    /// </summary>
    public PlayerData()
    {
      // A later instance is still built normally but is not registered, so lookups through
      // ServiceLocator keep reaching the first object and never see the later one's state.
      if (!ServiceLocator.IsSet<IPlayerData>())
      {
        ServiceLocator.Set<IPlayerData>(this);
      }
      // Each sub-object is created here because both the serializer helpers and
      // LoadFromFlatBuffersData dereference them without null checks. Loading writes into these
      // existing objects field by field rather than replacing them, so they must exist before any
      // load.
      Detail  = new PlayerDetail();
      Bonus   = new GlobalBonus();
      Car     = new Vehicle();
      Tap     = new TapBonus();
      OtherInfo = new PlayerOtherInformation();
      Settings = new PlayerSettingsConfig();
      Tutorial = new TutorialProgression();
      ExtraInfoForAnalytic = new ExtraInformationForAnalytic();

    }

    /// <summary>
    /// All eight properties have public setters, so a caller may swap in another object. A null
    /// assigned to any of them makes the matching Get helper and LoadFromFlatBuffersData throw when
    /// they dereference it.
    /// </summary>
    public PlayerDetail Detail { get; set; }

    public GlobalBonus Bonus { get; set; }

    public Vehicle Car { get; set; }

    public TapBonus Tap { get; set; }

    public PlayerOtherInformation OtherInfo { get; set; }

    public ExtraInformationForAnalytic ExtraInfoForAnalytic { get; set; }

    public PlayerSettingsConfig Settings { get; set; }

    public TutorialProgression Tutorial { get; set; }

    /// <summary>
    /// Builds the save image bottom-up. A FlatBufferBuilder allows only one open table at a time,
    /// so each helper must finish its child table before the next one starts, and the root table is
    /// begun only after all eight child offsets exist. The returned root offset is not passed to
    /// Finish here.
    /// </summary>
    public override Offset<PlayerSaveData> ToFlatBuffersOffset(FlatBufferBuilder fbb)
    {
      var playerDetailOffset = GetPlayerDetailOffset(fbb);
      var globalbonusOffset = GetGlobalBonusDataOffset(fbb);
      var vehicleOffset = GetVehicleOffset(fbb);
      var tabBonusOffset = GetTabBonusDataOffSet(fbb);
      var playerOtherInfo = GetPlayerOtherInfomtionData(fbb);
      var settingsConfig = GetPlayerSettingConfigData(fbb);
      var tutorialInfo = GetTutorialProgressionData(fbb);
      var infoForAnalytic = GetExtraInfomationForAnalytic(fbb);
      // CreatePlayerSaveData takes the offsets by position. Each offset is typed with its own
      // table, so swapping two arguments fails to compile rather than writing a field into the
      // wrong slot.
      return PlayerSaveData.CreatePlayerSaveData(fbb, playerDetailOffset,globalbonusOffset,vehicleOffset, tabBonusOffset,playerOtherInfo, settingsConfig, tutorialInfo, infoForAnalytic);
    }

    /// <summary>
    /// Strings and vectors are created first because they are separate objects, and the builder
    /// throws if one is created while a table is open. Only scalars, structs and the offsets made
    /// here are then added between Start and End.
    /// </summary>
    public Offset<PlayerDetailData> GetPlayerDetailOffset(FlatBufferBuilder fbb)
    {
      var provider = fbb.CreateString(Detail.provider);

      // ToArray copies each List<int> into the array the generated vector helper needs. An empty
      // list yields an empty vector, which LoadFromFlatBuffersData reads back as an empty list,
      // and element order survives the round trip.
      var boughtItemIDCollection = PlayerDetailData.CreateBoughtItemIDCollectionVector(fbb, Detail.boughtItemIDCollection.ToArray());
      var roomIDCollection = PlayerDetailData.CreateRoomIDUlockCollectionVector(fbb, Detail.roomIDUlockedCollection.ToArray());

      // The offset array and the loop are sized by totalFriends, not by friendIDs.Length, so
      // friendIDs must hold at least totalFriends entries. With totalFriends 2 and five IDs, only
      // the first two are saved; with totalFriends 3 and two IDs, the loop throws at index 2.
      var friendIDOffsets = new StringOffset[Detail.totalFriends];
      for (int i = 0; i < Detail.totalFriends; i++)
      {
        friendIDOffsets[i] = fbb.CreateString(Detail.friendIDs[i]);
      }
      var friendIDs = PlayerDetailData.CreateFriendIDsVector(fbb, friendIDOffsets);
      // From here until EndPlayerDetailData the table is open. Moving any CreateString or
      // Create...Vector call below this line would throw, because the builder forbids nested
      // object serialization.
      PlayerDetailData.StartPlayerDetailData(fbb);

      PlayerDetailData.AddProvider(fbb, provider);
      // Each BigDouble is written as its numerator and exponent pair. FlatBuffers structs have to
      // be written immediately before the Add that uses them, so each CreateFlatBigDouble call
      // stays inside its Add call rather than being hoisted into a variable earlier.
      PlayerDetailData.AddDiamond(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Detail.diamond.numerator, Detail.diamond.exponent));
      PlayerDetailData.AddGas(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Detail.gas.numerator, Detail.gas.exponent));
      PlayerDetailData.AddSurvivor(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Detail.survivor.numerator, Detail.survivor.exponent));
      PlayerDetailData.AddPreviousSurvivor(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Detail.previousSurvivor.numerator, Detail.previousSurvivor.exponent));
      // The order of Add calls does not change what readers get, because fields are located by
      // slot. Any field the loader reads but that has no Add here comes back as its schema
      // default.
      PlayerDetailData.AddLevel(fbb, Detail.level);
      PlayerDetailData.AddNoOfTap(fbb, Detail.noOfTap);
      PlayerDetailData.AddLuckySpinRemain(fbb, Detail.luckySpinRemain);
      PlayerDetailData.AddLuckSpineCummutative(fbb, Detail.luckSpineCummutative);
      PlayerDetailData.AddLastTimeUsedFogAway(fbb, Detail.lastTimeUsedFogAway);
      PlayerDetailData.AddLastTImeUsedMovingOn(fbb, Detail.lastTimeUsedMovingOn);
      PlayerDetailData.AddLastTimeUsedLuckySpinOffer(fbb, Detail.lastTimeUsedLuckySpinOffer);
      PlayerDetailData.AddLastTimeGetFreeChest(fbb, Detail.lastTimeGetFreeChest);
      PlayerDetailData.AddLuckySpinOfferTimeRemain(fbb, Detail.luckySpinOfferTimeRemain);
      PlayerDetailData.AddMakingCoffeeTimeCountDown(fbb, Detail.makingCoffeeTimeCountDown);
      PlayerDetailData.AddSaleManOfferTime(fbb, Detail.saleManOfferTime);
      PlayerDetailData.AddFirstTimeFacebookFriendsActivated(fbb, Detail.firstTimeFacebookFriendsActivated);
      PlayerDetailData.AddNextLevelExp(fbb, Detail.nextLevelExp);
      PlayerDetailData.AddToolbox(fbb, Detail.toolbox);
      PlayerDetailData.AddTotalGasSinceLasTimeReset(fbb
        , FlatBigDouble.CreateFlatBigDouble(fbb, Detail.totalGasSinceLastTimeReset.numerator, Detail.totalGasSinceLastTimeReset.exponent));
      PlayerDetailData.AddSessionGasEarning(fbb
        , FlatBigDouble.CreateFlatBigDouble(fbb, Detail.sessionGasEarning.numerator, Detail.sessionGasEarning.exponent));
      PlayerDetailData.AddTotalLifeTimeGas(fbb
        , FlatBigDouble.CreateFlatBigDouble(fbb, Detail.totalLifeTimeGas.numerator, Detail.totalLifeTimeGas.exponent));
      PlayerDetailData.AddGasPerSecond(fbb
        , FlatBigDouble.CreateFlatBigDouble(fbb, Detail.gasPerSecond.numerator, Detail.gasPerSecond.exponent));
      PlayerDetailData.AddIsMovingOnUnlocked(fbb, Detail.isMovingOnUnlocked);

      // The vector was already built before Start, so adding it here only records its offset in
      // the open table.
      PlayerDetailData.AddBoughtItemIDCollection(fbb, boughtItemIDCollection);
      PlayerDetailData.AddTotalRoomUnderTenUnlocked(fbb, Detail.totalRoomUnderTenUnlocked);
      PlayerDetailData.AddPreviousSurvivorFromLastTimeRestart(fbb
        , FlatBigDouble.CreateFlatBigDouble(fbb, Detail.previousSurvivorFromLastTimeRestart.numerator, Detail.previousSurvivorFromLastTimeRestart.exponent));
      PlayerDetailData.AddPauseTime(fbb, Detail.pauseTime);
      PlayerDetailData.AddRoomIDUlockCollection(fbb, roomIDCollection);
      PlayerDetailData.AddTotalOfLosingBattle(fbb, Detail.totalOfLosingBattle);
      PlayerDetailData.AddTotalOfWinnignBattle(fbb, Detail.totalOfWinningBattle);
      // totalFriends is saved next to the FriendIDs vector, and the loader uses this count, not
      // the vector length, to read the IDs back. The loop above writes exactly totalFriends
      // entries, so a save made here always keeps the two in step.
      PlayerDetailData.AddTotalFriends(fbb, Detail.totalFriends);
      PlayerDetailData.AddFriendIDs(fbb, friendIDs);
      PlayerDetailData.AddLastTimeBattle(fbb, Detail.lastTimeBattle);
      PlayerDetailData.AddLastTimeGetDailyReward(fbb, Detail.lastTimeGetDailyReward);
      PlayerDetailData.AddCurrentDailyReward(fbb, Detail.currentDailyReward);
      PlayerDetailData.AddBeingBattleBonusReward(fbb, Detail.beingBattleBonusReward);
      PlayerDetailData.AddUniqueToolBox(fbb, Detail.uniqueToolBox);
      PlayerDetailData.AddNextMovingRewardChest(fbb, Detail.nextMovingRewardChest);
      PlayerDetailData.AddTotalCommonChestOpened(fbb, Detail.totalCommonChestOpened);
      PlayerDetailData.AddTotalRareChestOpened(fbb, Detail.totalRareChestOpened);
      PlayerDetailData.AddTotalLegendaryChestOpened(fbb, Detail.totalLegendaryChestOpened);
      PlayerDetailData.AddMovingOnRareChestRate(fbb, Detail.movingOnRareChestRate);
      PlayerDetailData.AddMaxTotalRoomUnlock(fbb, Detail.maxTotalRoomUnlock);

      // End closes the table and returns its offset, which ToFlatBuffersOffset later passes into
      // the root table.
      return PlayerDetailData.EndPlayerDetailData(fbb);
    }

    /// <summary>
    /// GlobalBonusData has no strings or vectors, so the table opens at once. Its two BigDouble
    /// fields are written inline, like those in the detail table.
    /// </summary>
    public Offset<GlobalBonusData> GetGlobalBonusDataOffset(FlatBufferBuilder fbb)
    {
      GlobalBonusData.StartGlobalBonusData(fbb);

      GlobalBonusData.AddPermamentProfitBonus(fbb, Bonus.PermamentProfitBonus);
      GlobalBonusData.AddProfitBonus(fbb, Bonus.ProfitBonus);
      GlobalBonusData.AddTotalSurivorProfitBonus(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Bonus.TotalSurivorProfitBonus.numerator, Bonus.TotalSurivorProfitBonus.exponent));
      GlobalBonusData.AddLoadingTimeBonus(fbb, Bonus.LoadingTimeBonus);
      GlobalBonusData.AddSurvivorProfitBonus(fbb, Bonus.SurvivorProfitBonus);
      GlobalBonusData.AddIsApplyFogAway(fbb, Bonus.IsApplyFogAway);
      GlobalBonusData.AddIsCoffeeTimeActivated(fbb, Bonus.IsCoffeeTimeActivated);
      GlobalBonusData.AddIsFacebookFriendsActivated(fbb, Bonus.IsFacebookFriendsActivated);
      GlobalBonusData.AddCoffeeTimeCountDownRemain(fbb, Bonus.CoffeeTimeCountDownRemain);
      GlobalBonusData.AddCoffeeTimeGasProduced(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, Bonus.CoffeeTimeGasProduced.numerator, Bonus.CoffeeTimeGasProduced.exponent));
      GlobalBonusData.AddFogAwayTimeRemain(fbb, Bonus.FogAwayTimeRemain);
      GlobalBonusData.AddProfitBonusPerFBFriend(fbb, Bonus.ProfitBonusPerFBFriend);
      GlobalBonusData.AddFacebookTimeRemain(fbb, Bonus.FacebookTimeRemain);
      GlobalBonusData.AddIsSuperCoffeeTimeAvailable(fbb, Bonus.IsSuperCoffeeTimeAvailable);
      return GlobalBonusData.EndGlobalBonusData(fbb);

    }

    /// <summary>
    /// Both names become string offsets before StartVehicleData, for the same nesting rule as in
    /// the detail table; the table then only references them.
    /// </summary>
    public Offset<VehicleData> GetVehicleOffset(FlatBufferBuilder fbb)
    {
      var Name = fbb.CreateString(Car.Name);
      var DisplayName = fbb.CreateString(Car.DisplayName);
      VehicleData.StartVehicleData(fbb);
      VehicleData.AddName(fbb, Name);
      VehicleData.AddDisplayName(fbb, DisplayName);
      VehicleData.AddLevel(fbb, Car.Level);
      VehicleData.AddDistanceBonus(fbb, Car.DistanceBonus);
      return VehicleData.EndVehicleData(fbb);
    }

    /// <summary>
    /// The Tap object fills the TabBonusData table. TotalTapSinceGameStart goes into the
    /// TotalTabSinceGameStart field, and the loader maps it back the same way.
    /// </summary>
    public Offset<TabBonusData> GetTabBonusDataOffSet(FlatBufferBuilder fbb)
    {
      TabBonusData.StartTabBonusData(fbb);
      TabBonusData.AddLevel(fbb, Tap.Level);
      TabBonusData.AddProfitBonus(fbb, Tap.ProfitBonus);
      TabBonusData.AddTotalTabSinceGameStart(fbb, Tap.TotalTapSinceGameStart);

      return TabBonusData.EndTabBonusData(fbb);
    }

    /// <summary>
    /// PlayerID and FacebookID are the only strings in this table, so they are created before it
    /// opens and are added later through their offsets.
    /// </summary>
    public Offset<PlayerOtherInformationData> GetPlayerOtherInfomtionData(FlatBufferBuilder fbb)
    {
      var PlayerID = fbb.CreateString(OtherInfo.PlayerID);
      var FacebookID = fbb.CreateString(OtherInfo.FacebookID);


      PlayerOtherInformationData.StartPlayerOtherInformationData(fbb);
      PlayerOtherInformationData.AddWatchingAdsTimes(fbb, OtherInfo.WatchingAdsTimes);
      PlayerOtherInformationData.AddTotalYoloBoostUsed(fbb, OtherInfo.TotalYoloBoostUsed);
      PlayerOtherInformationData.AddTotalCoffeTimeUsed(fbb, OtherInfo.TotalCoffeTimeUsed);
      PlayerOtherInformationData.AddTotalLuckySpinUsed(fbb, OtherInfo.TotalLuckySpinUsed);
      PlayerOtherInformationData.AddTotalBlueBoxOpened(fbb, OtherInfo.TotalBlueBoxOpened);
      PlayerOtherInformationData.AddLifeTimeMovingOnFinished(fbb, OtherInfo.LifeTimeMovingOnFinished);
      PlayerOtherInformationData.AddLastTimeUseDailyDouble(fbb, OtherInfo.LastTimeUseDailyDouble);
      PlayerOtherInformationData.AddLifeTimeTap(fbb, OtherInfo.LifeTimeTap);
      PlayerOtherInformationData.AddLifeTimeZombiesKilled(fbb, OtherInfo.LifeTimeZombiesKilled);
      PlayerOtherInformationData.AddDifferentRoom(fbb, OtherInfo.DifferentRoom);
      PlayerOtherInformationData.AddTotalInvitedFriends(fbb, OtherInfo.TotalInvitedFriends);
      PlayerOtherInformationData.AddIsUnlocked9thRoom(fbb, OtherInfo.IsUnlocked9thRoom);
      PlayerOtherInformationData.AddAlReadyOpenedGame(fbb, OtherInfo.AlReadyOpenedGame);
      PlayerOtherInformationData.AddFirstTimeUseMovingOn(fbb, OtherInfo.FirstTimeUseMovingOn);
      PlayerOtherInformationData.AddTotalSpecialBoxOpened(fbb, OtherInfo.TotalSpecialBoxOpened);
      PlayerOtherInformationData.AddTotalOneBoxGasOpened(fbb, OtherInfo.TotalOneBoxGasOpened);
      PlayerOtherInformationData.AddPlayerLoginTime(fbb, OtherInfo.PlayerLoginTime);
      PlayerOtherInformationData.AddIsShowedFlyZombie(fbb, OtherInfo.IsShowedFlyZombie);
      PlayerOtherInformationData.AddFirstTimeLoginFacebookSucceed(fbb, OtherInfo.FirstTimeLoginFacebookSucceed);
      PlayerOtherInformationData.AddFirstTimeClickOnAddFriendButton(fbb, OtherInfo.FirstTimeClickOnAddFriendButton);
      PlayerOtherInformationData.AddFirstTimeClickOnLuckyWheelButton(fbb, OtherInfo.FirstTimeClickOnLuckyWheelButton);
      PlayerOtherInformationData.AddFirstTimeUnlocked9thRoom(fbb, OtherInfo.FirstTimeUnlocked9thRoom);
      PlayerOtherInformationData.AddLastIdleTime(fbb, OtherInfo.LastIdleTime);
      // timeStartGame is saved as its Ticks count. The loader rebuilds it with new
      // DateTime(ticks), which restores the ticks but not the DateTimeKind, so the loaded value
      // has Kind Unspecified.
      PlayerOtherInformationData.AddTimeStartGame(fbb, OtherInfo.timeStartGame.Ticks);
      PlayerOtherInformationData.AddTotalTimePlayed(fbb, OtherInfo.TotalTimePlayed);
      PlayerOtherInformationData.AddTotalLuckyWheelUsed(fbb, OtherInfo.TotalLuckyWheelUsed);
      PlayerOtherInformationData.AddTotalFlyingZombieKilled(fbb, OtherInfo.TotalFlyingZombieKilled);
      PlayerOtherInformationData.AddTotalDailyDoubleUsedL(fbb, OtherInfo.TotalDailyDoubleUsed);
      // TotalDiamondsSpent is the one BigDouble in this table and is built inline, directly inside
      // its Add call, like the others.
      PlayerOtherInformationData.AddTotalDiamondsSpent(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, OtherInfo.TotalDiamondsSpent.numerator, OtherInfo.TotalDiamondsSpent.exponent));
      PlayerOtherInformationData.AddNumberOfSmallPackBought(fbb, OtherInfo.NumberOfSmallPackBought);
      PlayerOtherInformationData.AddNumberOfMediumPackBought(fbb, OtherInfo.NumberOfMediumPackBought);
      PlayerOtherInformationData.AddNumberOfPopularPackBought(fbb, OtherInfo.NumberOfPopularPackBought);
      PlayerOtherInformationData.AddNumberOfBestValueBought(fbb, OtherInfo.NumberOfBestValueBought);
      PlayerOtherInformationData.AddNumberOfOneBoxGas(fbb, OtherInfo.NumberOfOneBoxGas);
      PlayerOtherInformationData.AddPlayerID(fbb, PlayerID);
      PlayerOtherInformationData.AddFacebookID(fbb, FacebookID);

      PlayerOtherInformationData.AddTotalSurvivorSinceGameStarted(fbb, OtherInfo.TotalSurvivorSinceGameStarted);
      PlayerOtherInformationData.AddTotalSurvivorUsed(fbb, OtherInfo.TotalSurvivorUsed);
      PlayerOtherInformationData.AddIsShowedManagerInstruction(fbb, OtherInfo.IsShowedManagerInstruction);
      PlayerOtherInformationData.AddIsShowedWorkShopManagerInstruction(fbb, OtherInfo.IsShowedWorkShopManagerInstruction);


      return PlayerOtherInformationData.EndPlayerOtherInformationData(fbb);
    }

    public Offset<PlayerSettingsConfigData> GetPlayerSettingConfigData(FlatBufferBuilder fbb)
    {
      // Holds three bool slots only, with nothing built outside the table.
      PlayerSettingsConfigData.StartPlayerSettingsConfigData(fbb);
      PlayerSettingsConfigData.AddIsMusic(fbb, Settings.isMusic);
      PlayerSettingsConfigData.AddIsSoundFX(fbb, Settings.isSoundFX);
      PlayerSettingsConfigData.AddIsNotification(fbb, Settings.isNotification);

      return PlayerSettingsConfigData.EndPlayerSettingsConfigData(fbb);
    }

    public Offset<LastTimePlayedData> GetLastTimePlayerData(FlatBufferBuilder fbb)
    {
      LastTimePlayedData.StartLastTimePlayedData(fbb);
      LastTimePlayedData.AddLastTime(fbb,0);
      return LastTimePlayedData.EndLastTimePlayedData(fbb);
    }

    /// <summary>
    /// Writes every tutorial flag plus FirstTimeOpenChestState. The loader reads that stored state
    /// directly to decide whether to force IsShowChestShopStep, so both must be saved together.
    /// </summary>
    public Offset<TutorialProgressionData> GetTutorialProgressionData(FlatBufferBuilder fbb)
    {
      TutorialProgressionData.StartTutorialProgressionData(fbb);
      TutorialProgressionData.AddIsDone(fbb,Tutorial.IsDone);
      TutorialProgressionData.AddIsShowSurvivorStep(fbb, Tutorial.IsShowSurvivorStep);
      TutorialProgressionData.AddIsShowChestShopStep(fbb, Tutorial.IsShowChestShopStep);
      TutorialProgressionData.AddIsShowBluePrintStep(fbb, Tutorial.IsShowBluePrintStep);
      TutorialProgressionData.AddIsShowFirstTimeBattleStep(fbb, Tutorial.IsShowFirstTimeBattleStep);
      TutorialProgressionData.AddIsShowFirstTimeWinBattleSte(fbb, Tutorial.IsShowFirstTimeWinBattleStep);
      TutorialProgressionData.AddIsShowFirstTimeOpenChest(fbb, Tutorial.IsShowFirstTimeOpenChest);
      TutorialProgressionData.AddFirstTimeOpenChestState(fbb, Tutorial.FirstTimeOpenChestState);
      return TutorialProgressionData.EndTutorialProgressionData(fbb);
    }

    public Offset<ExtraInformationForAnalyticData> GetExtraInfomationForAnalytic(FlatBufferBuilder fbb)
    {
      // Copies the twelve bought counters one to one; the loader reads back the same twelve
      // fields.
      ExtraInformationForAnalyticData.StartExtraInformationForAnalyticData(fbb);
      ExtraInformationForAnalyticData.AddLuckyWheelBought(fbb, ExtraInfoForAnalytic.LuckyWheelBought);
      ExtraInformationForAnalyticData.AddYoloBought(fbb, ExtraInfoForAnalytic.YoloBought);
      ExtraInformationForAnalyticData.AddCoffeeBought(fbb, ExtraInfoForAnalytic.CoffeeBought);
      ExtraInformationForAnalyticData.AddAlmightyFingerBought(fbb, ExtraInfoForAnalytic.AlmightyFingerBought);
      ExtraInformationForAnalyticData.AddCarUpgradeBought(fbb, ExtraInfoForAnalytic.CarUpgradeBought);
      ExtraInformationForAnalyticData.AddBlueprintsBought(fbb, ExtraInfoForAnalytic.BlueprintsBought);
      ExtraInformationForAnalyticData.AddUniqueBlueprintBought(fbb, ExtraInfoForAnalytic.UniqueBlueprintBought);
      ExtraInformationForAnalyticData.AddMove4hoursBought(fbb, ExtraInfoForAnalytic.Move4hoursBought);
      ExtraInformationForAnalyticData.AddMove24hoursBought(fbb, ExtraInfoForAnalytic.Move24hoursBought);
      ExtraInformationForAnalyticData.AddCollectWithoutRestartingBought(fbb, ExtraInfoForAnalytic.CollectWithoutRestartingBought);
      ExtraInformationForAnalyticData.AddPermanentProfitx3Bought(fbb, ExtraInfoForAnalytic.PermanentProfitx3Bought);
      ExtraInformationForAnalyticData.AddMove7daysBought(fbb, ExtraInfoForAnalytic.Move7daysBought);
      return ExtraInformationForAnalyticData.EndExtraInformationForAnalyticData(fbb);
    }
    /// <summary>
    /// GetRootAsPlayerSaveData reads the root offset at the buffer's current position and returns
    /// an accessor over bb itself. Fields are decoded only when accessed, so bb must stay unchanged
    /// while the returned data is in use.
    /// </summary>
    public override PlayerSaveData ToFlatBuffersData(ByteBuffer bb)
    {
      return PlayerSaveData.GetRootAsPlayerSaveData(bb);
    }

    public string ToJson()
    {
      return string.Empty;
    }
    /// <summary>
    /// Fills the existing sub-objects from a decoded save. Scalars and flags are copied as they
    /// are, BigDouble values are rebuilt from their pairs, lists and the friend array are replaced
    /// with new instances, and timeStartGame is rebuilt from ticks.
    /// </summary>
    public override void LoadFromFlatBuffersData(PlayerSaveData data)
    {
      Debug.Log(data.Detail.Provider);

      //PlayerDetail
      Detail.provider = data.Detail.Provider;
      // BigDouble.create takes back the same numerator and exponent pair that CreateFlatBigDouble
      // wrote. The two numbers go in and come out unchanged, for example numerator 2.5 with
      // exponent 4 saves and loads as exactly those two values.
      Detail.diamond = Big.BigDouble.create(data.Detail.Diamond.Numerator, data.Detail.Diamond.Exponent);
      Detail.gas = Big.BigDouble.create(data.Detail.Gas.Numerator, data.Detail.Gas.Exponent);
      Detail.survivor = Big.BigDouble.create(data.Detail.Survivor.Numerator, data.Detail.Survivor.Exponent);
      Detail.previousSurvivor = Big.BigDouble.create(data.Detail.PreviousSurvivor.Numerator, data.Detail.PreviousSurvivor.Exponent);
      Detail.level = data.Detail.Level;
      Detail.noOfTap = data.Detail.NoOfTap;
      Detail.luckySpinRemain = data.Detail.LuckySpinRemain;
      Detail.luckSpineCummutative = data.Detail.LuckSpineCummutative;
      Detail.lastTimeUsedFogAway = data.Detail.LastTimeUsedFogAway;
      Detail.lastTimeUsedMovingOn = data.Detail.LastTImeUsedMovingOn;
      Detail.lastTimeUsedLuckySpinOffer = data.Detail.LastTimeUsedLuckySpinOffer;
      Detail.lastTimeGetFreeChest = data.Detail.LastTimeGetFreeChest;
      Detail.luckySpinOfferTimeRemain = data.Detail.LuckySpinOfferTimeRemain;
      Detail.makingCoffeeTimeCountDown = data.Detail.MakingCoffeeTimeCountDown;
      Detail.saleManOfferTime = data.Detail.SaleManOfferTime;
      Detail.firstTimeFacebookFriendsActivated = data.Detail.FirstTimeFacebookFriendsActivated;
      Detail.nextLevelExp = data.Detail.NextLevelExp;
      Detail.toolbox = data.Detail.Toolbox;
      Detail.totalGasSinceLastTimeReset = Big.BigDouble.create(data.Detail.TotalGasSinceLasTimeReset.Numerator, data.Detail.TotalGasSinceLasTimeReset.Exponent);
      Detail.sessionGasEarning = Big.BigDouble.create(data.Detail.SessionGasEarning.Numerator, data.Detail.SessionGasEarning.Exponent);
      Detail.totalLifeTimeGas = Big.BigDouble.create(data.Detail.TotalLifeTimeGas.Numerator, data.Detail.TotalLifeTimeGas.Exponent);
      Detail.gasPerSecond = Big.BigDouble.create(data.Detail.GasPerSecond.Numerator, data.Detail.GasPerSecond.Exponent);
      Detail.isMovingOnUnlocked = data.Detail.IsMovingOnUnlocked;
      // A new list replaces whatever the object held, so IDs from an earlier state are not merged
      // in. An empty vector leaves an empty list.
      Detail.boughtItemIDCollection = new List<int>();
      for (int i = 0; i < data.Detail.BoughtItemIDCollectionLength; i++)
      {
        Detail.boughtItemIDCollection.Add(data.Detail.GetBoughtItemIDCollection(i));
      }
      Detail.totalOfLosingBattle = data.Detail.TotalOfLosingBattle;
      Detail.totalOfWinningBattle = data.Detail.TotalOfWinnignBattle;
      Detail.totalFriends = data.Detail.TotalFriends;
      // The stored TotalFriends sets both the array size and the loop count. A save written by
      // GetPlayerDetailOffset holds exactly that many FriendIDs entries, so a stored count of 2
      // yields a two-element array with the first two IDs.
      Detail.friendIDs = new string[Detail.totalFriends];
      for (int i = 0; i < Detail.totalFriends; i++)
      {
        Detail.friendIDs[i] = data.Detail.GetFriendIDs(i);
      }
      Detail.totalRoomUnderTenUnlocked = data.Detail.TotalRoomUnderTenUnlocked;
      Detail.previousSurvivorFromLastTimeRestart = Big.BigDouble.create(data.Detail.PreviousSurvivorFromLastTimeRestart.Numerator, data.Detail.PreviousSurvivorFromLastTimeRestart.Exponent);
      Detail.pauseTime = data.Detail.PauseTime;
      // Rebuilt the same way as the bought item list: a fresh list whose order follows the stored
      // vector.
      Detail.roomIDUlockedCollection = new List<int>();
      for (int i = 0; i < data.Detail.RoomIDUlockCollectionLength; i++)
      {
        Detail.roomIDUlockedCollection.Add(data.Detail.GetRoomIDUlockCollection(i));
      }
      Detail.lastTimeBattle = data.Detail.LastTimeBattle;
      Detail.lastTimeGetDailyReward = data.Detail.LastTimeGetDailyReward;
      Detail.currentDailyReward = data.Detail.CurrentDailyReward;
      Detail.beingBattleBonusReward = data.Detail.BeingBattleBonusReward;
      Detail.uniqueToolBox = data.Detail.UniqueToolBox;
      Detail.nextMovingRewardChest = data.Detail.NextMovingRewardChest;
      Detail.totalCommonChestOpened = data.Detail.TotalCommonChestOpened;
      Detail.totalRareChestOpened = data.Detail.TotalRareChestOpened;
      Detail.totalLegendaryChestOpened = data.Detail.TotalLegendaryChestOpened;
      Detail.movingOnRareChestRate = data.Detail.MovingOnRareChestRate;
      Detail.maxTotalRoomUnlock = data.Detail.MaxTotalRoomUnlock;

      //Global bonus data
      Bonus.PermamentProfitBonus = data.GlobalBonus.PermamentProfitBonus;
      // These values map one to one from the table written by GetGlobalBonusDataOffset. Only
      // TotalSurivorProfitBonus and CoffeeTimeGasProduced need rebuilding from numerator and
      // exponent.
      Bonus.ProfitBonus = data.GlobalBonus.ProfitBonus;
      Bonus.TotalSurivorProfitBonus = Big.BigDouble.create(data.GlobalBonus.TotalSurivorProfitBonus.Numerator, data.GlobalBonus.TotalSurivorProfitBonus.Exponent);
      Bonus.LoadingTimeBonus = data.GlobalBonus.LoadingTimeBonus;
      Bonus.SurvivorProfitBonus = data.GlobalBonus.SurvivorProfitBonus;
      Bonus.IsApplyFogAway = data.GlobalBonus.IsApplyFogAway;
      Bonus.IsCoffeeTimeActivated = data.GlobalBonus.IsCoffeeTimeActivated;
      Bonus.IsFacebookFriendsActivated = data.GlobalBonus.IsFacebookFriendsActivated;
      Bonus.CoffeeTimeCountDownRemain = data.GlobalBonus.CoffeeTimeCountDownRemain;
      Bonus.CoffeeTimeGasProduced = Big.BigDouble.create(data.GlobalBonus.CoffeeTimeGasProduced.Numerator, data.GlobalBonus.CoffeeTimeGasProduced.Exponent);
      Bonus.FogAwayTimeRemain = data.GlobalBonus.FogAwayTimeRemain;
      Bonus.ProfitBonusPerFBFriend = data.GlobalBonus.ProfitBonusPerFBFriend;
      Bonus.FacebookTimeRemain = data.GlobalBonus.FacebookTimeRemain;
      Bonus.IsSuperCoffeeTimeAvailable = data.GlobalBonus.IsSuperCoffeeTimeAvailable;

      //Vehicle DATA
      Car.Name = data.Vehicle.Name;
      // Name and DisplayName come back as strings decoded from the buffer's string offsets.
      Car.DisplayName = data.Vehicle.DisplayName;
      Car.Level = data.Vehicle.Level;
      Car.DistanceBonus = data.Vehicle.DistanceBonus;

      //TabBonus
      Tap.Level = data.TabBonus.Level;
      Tap.ProfitBonus = data.TabBonus.ProfitBonus;
      Tap.TotalTapSinceGameStart = data.TabBonus.TotalTabSinceGameStart;

      //OtherInfo
      OtherInfo.WatchingAdsTimes = data.PlayerOtherInformation.WatchingAdsTimes;
      OtherInfo.TotalYoloBoostUsed = data.PlayerOtherInformation.TotalYoloBoostUsed;
      OtherInfo.TotalCoffeTimeUsed = data.PlayerOtherInformation.TotalCoffeTimeUsed;
      OtherInfo.TotalLuckySpinUsed = data.PlayerOtherInformation.TotalLuckySpinUsed;
      OtherInfo.TotalBlueBoxOpened = data.PlayerOtherInformation.TotalBlueBoxOpened;
      OtherInfo.LifeTimeMovingOnFinished = data.PlayerOtherInformation.LifeTimeMovingOnFinished;
      OtherInfo.LastTimeUseDailyDouble = data.PlayerOtherInformation.LastTimeUseDailyDouble;
      OtherInfo.LifeTimeTap = data.PlayerOtherInformation.LifeTimeTap;
      OtherInfo.LifeTimeZombiesKilled = data.PlayerOtherInformation.LifeTimeZombiesKilled;
      OtherInfo.DifferentRoom = data.PlayerOtherInformation.DifferentRoom;
      OtherInfo.TotalInvitedFriends = data.PlayerOtherInformation.TotalInvitedFriends;
      OtherInfo.IsUnlocked9thRoom = data.PlayerOtherInformation.IsUnlocked9thRoom;
      OtherInfo.AlReadyOpenedGame = data.PlayerOtherInformation.AlReadyOpenedGame;
      OtherInfo.FirstTimeUseMovingOn = data.PlayerOtherInformation.FirstTimeUseMovingOn;
      OtherInfo.TotalSpecialBoxOpened = data.PlayerOtherInformation.TotalSpecialBoxOpened;
      OtherInfo.TotalOneBoxGasOpened = data.PlayerOtherInformation.TotalOneBoxGasOpened;
      OtherInfo.PlayerLoginTime = data.PlayerOtherInformation.PlayerLoginTime;
      OtherInfo.IsShowedFlyZombie = data.PlayerOtherInformation.IsShowedFlyZombie;
      OtherInfo.FirstTimeLoginFacebookSucceed = data.PlayerOtherInformation.FirstTimeLoginFacebookSucceed;
      OtherInfo.FirstTimeClickOnAddFriendButton = data.PlayerOtherInformation.FirstTimeClickOnAddFriendButton;
      OtherInfo.FirstTimeClickOnLuckyWheelButton = data.PlayerOtherInformation.FirstTimeClickOnLuckyWheelButton;
      OtherInfo.FirstTimeUnlocked9thRoom = data.PlayerOtherInformation.FirstTimeUnlocked9thRoom;
      OtherInfo.LastIdleTime = data.PlayerOtherInformation.LastIdleTime;
      // new DateTime(long) throws ArgumentOutOfRangeException for ticks outside DateTime's range.
      // A field absent from the save reads as 0 and gives DateTime.MinValue.
      OtherInfo.timeStartGame = new System.DateTime(data.PlayerOtherInformation.TimeStartGame);
      OtherInfo.TotalTimePlayed = data.PlayerOtherInformation.TotalTimePlayed;
      OtherInfo.TotalLuckyWheelUsed = data.PlayerOtherInformation.TotalLuckyWheelUsed;
      OtherInfo.TotalFlyingZombieKilled = data.PlayerOtherInformation.TotalFlyingZombieKilled;
      OtherInfo.TotalDailyDoubleUsed = data.PlayerOtherInformation.TotalDailyDoubleUsedL;
      OtherInfo.TotalDiamondsSpent = Big.BigDouble.create(data.PlayerOtherInformation.TotalDiamondsSpent.Numerator, data.PlayerOtherInformation.TotalDiamondsSpent.Exponent);
      OtherInfo.NumberOfSmallPackBought = data.PlayerOtherInformation.NumberOfSmallPackBought;
      OtherInfo.NumberOfMediumPackBought = data.PlayerOtherInformation.NumberOfMediumPackBought;
      OtherInfo.NumberOfPopularPackBought = data.PlayerOtherInformation.NumberOfPopularPackBought;
      OtherInfo.NumberOfBestValueBought = data.PlayerOtherInformation.NumberOfBestValueBought;
      OtherInfo.NumberOfOneBoxGas = data.PlayerOtherInformation.NumberOfOneBoxGas;
      OtherInfo.PlayerID = data.PlayerOtherInformation.PlayerID;
      OtherInfo.FacebookID = data.PlayerOtherInformation.FacebookID;

      OtherInfo.TotalSurvivorSinceGameStarted = data.PlayerOtherInformation.TotalSurvivorSinceGameStarted;
      OtherInfo.TotalSurvivorUsed = data.PlayerOtherInformation.TotalSurvivorUsed;
      OtherInfo.IsShowedManagerInstruction = data.PlayerOtherInformation.IsShowedManagerInstruction;
      OtherInfo.IsShowedWorkShopManagerInstruction = data.PlayerOtherInformation.IsShowedWorkShopManagerInstruction;

      //PlayerSetting
      Settings.isMusic = data.PlayerSettingsConfig.IsMusic;
      Settings.isSoundFX = data.PlayerSettingsConfig.IsSoundFX;
      Settings.isNotification = data.PlayerSettingsConfig.IsNotification;

      //Tutorial
      Tutorial.IsDone = data.Tutorial.IsDone;
      Tutorial.IsShowSurvivorStep = data.Tutorial.IsShowSurvivorStep;
      Tutorial.IsShowChestShopStep = data.Tutorial.IsShowChestShopStep;
      // A first-time-open-chest state past OpenChestShop forces the chest shop step to true, whatever was
      // stored for that step. This line must stay after the plain copy above it, or that copy
      // would overwrite the forced value.
      if (data.Tutorial.FirstTimeOpenChestState > (int)FirstTimeOpenChestState.OpenChestShop) Tutorial.IsShowChestShopStep = true;
      Tutorial.IsShowBluePrintStep = data.Tutorial.IsShowBluePrintStep;
      Tutorial.IsShowFirstTimeBattleStep = data.Tutorial.IsShowFirstTimeBattleStep;
      Tutorial.IsShowFirstTimeWinBattleStep = data.Tutorial.IsShowFirstTimeWinBattleSte;
      Tutorial.IsShowFirstTimeOpenChest = data.Tutorial.IsShowFirstTimeOpenChest;
      // The forced chest shop step above tests data.Tutorial.FirstTimeOpenChestState directly, not
      // this copied value, so its result does not depend on this line running first.
      Tutorial.FirstTimeOpenChestState = data.Tutorial.FirstTimeOpenChestState;

      // The twelve analytics counters map one to one back from ExtraInformationForAnalyticData.
      ExtraInfoForAnalytic.LuckyWheelBought = data.ExtraInformationForAnalytic.LuckyWheelBought;
      ExtraInfoForAnalytic.YoloBought = data.ExtraInformationForAnalytic.YoloBought;
      ExtraInfoForAnalytic.CoffeeBought = data.ExtraInformationForAnalytic.CoffeeBought;
      ExtraInfoForAnalytic.AlmightyFingerBought = data.ExtraInformationForAnalytic.AlmightyFingerBought;
      ExtraInfoForAnalytic.CarUpgradeBought = data.ExtraInformationForAnalytic.CarUpgradeBought;
      ExtraInfoForAnalytic.BlueprintsBought = data.ExtraInformationForAnalytic.BlueprintsBought;
      ExtraInfoForAnalytic.UniqueBlueprintBought = data.ExtraInformationForAnalytic.UniqueBlueprintBought;
      ExtraInfoForAnalytic.Move4hoursBought = data.ExtraInformationForAnalytic.Move4hoursBought;
      ExtraInfoForAnalytic.Move24hoursBought = data.ExtraInformationForAnalytic.Move24hoursBought;
      ExtraInfoForAnalytic.CollectWithoutRestartingBought = data.ExtraInformationForAnalytic.CollectWithoutRestartingBought;
      ExtraInfoForAnalytic.PermanentProfitx3Bought = data.ExtraInformationForAnalytic.PermanentProfitx3Bought;
      ExtraInfoForAnalytic.Move7daysBought = data.ExtraInformationForAnalytic.Move7daysBought;


      // Only a stored value of 0 triggers a roll. Any nonzero value is kept as saved, so once a
      // chosen value has been saved, later loads do not roll it again.
      if (Detail.nextMovingRewardChest == 0)
      {
        // UnityEngine.Random.Range with int arguments excludes its upper bound, so ratePr is
        // uniform over 1 to 100.
        int ratePr = UnityEngine.Random.Range(1, 101);
        // The roll is compared against LifeTimeMovingOnFinished, so the chance of getting 2 rises
        // with that count. At 30, rolls of 1 to 29 give 2, a 29 percent chance. At 0 or 1 the
        // result is always 1, and from 101 upward it is always 2.
        if (ratePr < OtherInfo.LifeTimeMovingOnFinished)
        {
          Detail.nextMovingRewardChest = 2;
        }
        else
        {
          Detail.nextMovingRewardChest = 1;
        }
      }

    }

  }
}
