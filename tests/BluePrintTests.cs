using System;
using System.IO;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;
using Xunit;

public class BluePrintTests
{
	static void Click(tk2dUIItem button)
	{
		Assert.True(button.SimulateClick());
		Engine.Step(30);
	}

	// Nine rooms built with the gas given through the game's signal, the tutorial done, two toolboxes and a special box;
	// every floor up to the tenth but the first holds its parts, so the boxes all go to the first. Then a restart.
	[Fact]
	public void BoxesGiveTheFirstFloorItsPartsWhichUpgradeItAndTheTenthIsBuiltWithItsParts()
	{
		string folder = Path.Combine(Path.GetTempPath(), "blueprint-test-" + Guid.NewGuid().ToString("N"));
		var rooms = GameStartTests.StartGame(folder);
		SignalManager signals = ServiceLocator.Get<SignalManager>();
		for (int i = 0; i < 9; i++)
		{
			signals.changeGasSignal.Dispatch(rooms[i].model.UnlockCondition.BigPrice, true);
			rooms[i].view.btnBuildFloor.SimulateClick();
			Engine.Step(2);
		}
		signals.playerData.Tutorial.IsDone = true;
		signals.playerData.Detail.uniqueToolBox = 1;
		signals.changeToolboxSignal.Dispatch(2);
		for (int i = 1; i < 10; i++)
		{
			for (int part = 1; part <= (i < 9 ? 3 : rooms[i].model.UnlockCondition.BlueprintNumber); part++)
			{
				rooms[i].model.BluePrint.Data.Add(part);
			}
		}
		Engine.Pause(true);

		rooms = GameStartTests.StartGame(folder);
		IPlayerData player = ServiceLocator.Get<IPlayerData>();
		IPopupController popups = ServiceLocator.Get<IPopupController>();
		ToolBoxPopupMediator toolBox = ServiceLocator.Get<ToolBoxPopupMediator>();
		BigDouble revenue = rooms[0].model.RoomRevenue;

		// The roof-top's popup leads to the toolbox popup, where "use" opens a toolbox.
		Click(Engine.Find<RoomHUDView>().btnRoofTop);
		Click(Engine.Find<TotalBluePrintPopupView>().btnOpen);
		Assert.Equal(GamePopup.BluePrintSystem, popups.currentPopup.Name);
		Click(toolBox.view.bluePrintView.btnUseNormalPart);
		Assert.Equal(1, player.Detail.toolbox);
		Assert.Equal(1, player.OtherInfo.TotalBlueBoxOpened);
		Assert.Single(rooms[0].model.BluePrint.Data);
		Assert.True(toolBox.view.congratsObject.gameObject.activeSelf);
		Click(toolBox.view.congratsView.btnAwesome);

		// The special box, then the shop's open-toolbox button.
		Click(toolBox.view.bluePrintView.btnUseUniquePart);
		Assert.Equal(2, rooms[0].model.BluePrint.TotalBluePrint);
		Click(toolBox.view.congratsView.btnAwesome);
		popups.Open(GamePopup.Shop);
		Click(Engine.Find<UIShopView>().statsView.btnOpenToolBox);
		Click(Engine.Find<OpenBlueBoxView>().btnOpen);
		Assert.Equal(0, player.Detail.toolbox);
		Assert.Equal(3, rooms[0].model.BluePrint.TotalBluePrint);
		Assert.True(toolBox.view.congratsObject.gameObject.activeSelf);
		Click(toolBox.view.congratsView.btnAwesome);

		// Three parts upgrade the first floor: twice the profit.
		Click(toolBox.view.bluePrintView.btnUseNormalPart);
		Engine.Step(60);
		Assert.Equal(1, rooms[0].model.DoubleProfitUpgradeTime);
		Assert.Empty(rooms[0].model.BluePrint.Data);
		Assert.True(rooms[0].model.RoomRevenue == revenue * 2);

		// The tenth floor's blueprint button shows it in the popup, where it is built once the gas is there.
		Click(toolBox.GetComponentInChildren<UICloseCurrentPopup>().GetComponent<tk2dUIItem>());
		Click(rooms[9].view.buildFloorWithBluePrintUI.btnBluePrint);
		Assert.Equal(GamePopup.BluePrintSystem, popups.currentPopup.Name);
		signals = ServiceLocator.Get<SignalManager>();
		signals.changeGasSignal.Dispatch(rooms[9].model.UnlockCondition.BigPrice, true);
		Click(toolBox.view.bluePrintView.btnUseNormalPart);
		Engine.Step(60);
		Assert.True(rooms[9].model.IsUnlocked);
		Assert.Equal(10, player.Detail.totalRoomIDUnlocked);
		Assert.Empty(Engine.Exceptions);
	}
}
