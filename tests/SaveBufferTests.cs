using FlatBuffers;
using Vellador.Flatbuffer;
using Xunit;

public class SaveBufferTests
{
	[Fact]
	public void PlayerSaveDataRoundTripsDetailBigNumbersAndFriendIDs()
	{
		var fbb = new FlatBufferBuilder(16);
		var provider = fbb.CreateString("facebook");
		var rooms = PlayerDetailData.CreateRoomIDUlockCollectionVector(fbb, new[] { 1, 2, 5 });
		var friends = PlayerDetailData.CreateFriendIDsVector(fbb, new[] { fbb.CreateString("ann"), fbb.CreateString("bob") });
		PlayerDetailData.StartPlayerDetailData(fbb);
		PlayerDetailData.AddProvider(fbb, provider);
		PlayerDetailData.AddGas(fbb, FlatBigDouble.CreateFlatBigDouble(fbb, 1.5, 42));
		PlayerDetailData.AddLevel(fbb, 7);
		PlayerDetailData.AddLastTImeUsedMovingOn(fbb, 636000000000000000L);
		PlayerDetailData.AddIsMovingOnUnlocked(fbb, true);
		PlayerDetailData.AddRoomIDUlockCollection(fbb, rooms);
		PlayerDetailData.AddFriendIDs(fbb, friends);
		var detail = PlayerDetailData.EndPlayerDetailData(fbb);
		var tutorial = TutorialProgressionData.CreateTutorialProgressionData(fbb, IsDone: true, FirstTimeOpenChestState: 3);
		PlayerSaveData.FinishPlayerSaveDataBuffer(fbb, PlayerSaveData.CreatePlayerSaveData(fbb, detail, TutorialOffset: tutorial));

		var bb = new ByteBuffer(fbb.SizedByteArray());
		Assert.True(PlayerSaveData.PlayerSaveDataBufferHasIdentifier(bb));
		var data = PlayerSaveData.GetRootAsPlayerSaveData(bb);
		Assert.Equal("facebook", data.Detail.Provider);
		Assert.Equal(1.5, data.Detail.Gas.Numerator);
		Assert.Equal(42, data.Detail.Gas.Exponent);
		Assert.Null(data.Detail.Diamond);
		Assert.Equal(7, data.Detail.Level);
		Assert.Equal(636000000000000000L, data.Detail.LastTImeUsedMovingOn);
		Assert.True(data.Detail.IsMovingOnUnlocked);
		Assert.Equal(0, data.Detail.Toolbox);
		Assert.Equal(3, data.Detail.RoomIDUlockCollectionLength);
		Assert.Equal(5, data.Detail.GetRoomIDUlockCollection(2));
		Assert.Equal("bob", data.Detail.GetFriendIDs(1));
		Assert.True(data.Tutorial.IsDone);
		Assert.Equal(3, data.Tutorial.FirstTimeOpenChestState);
		Assert.Null(data.Vehicle);
	}
}
