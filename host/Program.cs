// The short example that does the engine's part: builds the two scenes, runs frames and turns the lines read from
// standard input into touches and printouts. No game logic: every game type is found by its name at run time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Utils;

public static class Program
{
	// The views the main scene holds, one child of the context view each: a type name, or "TypeName=GameObjectName".
	static readonly string[] MainSceneViews =
	{
		"RoomPoolManager=RoomPool",
		"GameRoot",
		"FFGameStory",
		"GameStory",
		"RoomHUDView",
		"PlayerInfoView",
		"PlayerLevelUpPopup",
		"CloseButtonView",
		"LevelUpView",
		"UIUpgradeView",
		"GoView",
		"AddFriendView",
		"FogAwayView",
		"CoffeeTimeView",
		"UIButtonLuckyWheelView",
		"BattleButtonView",
		"UIButtonSaleOffView",
		"UIMovingOnHelperView",
		"RestartMovingOnElementView",
		"UIIngameNotificationView",
		"UICoffeeTimeEffect",
		"IAPService",
		"ZombieRootObject=ZombieRoot",
		"YoloBoostAnimation",
		"TutorialRewards",
		"FirstTimeOpenChestStep",
		"UIHUDBottomButtonView",
	};

	// The popups, under the popups' container (UIPopupPanelView). The ones its uiPopup lists, it switches on when it
	// wakes, so that they wake, register and hide themselves; the others stay hidden until opened.
	static readonly string[] PanelPopups =
	{
		"UIShopView",
		"InventoryView",
		"PlayerInfoPopupView",
		"CoffeeTimeStartPopupView",
		"DailyRewardPopupView",
		"LuckySpinStartView",
		"LuckySpinEndView",
		"MovingOnReadyPopupView",
		"MovingOnFinishedPopupView",
		"NoInternetPopupView",
		"ProgressSyncSuccessPopupView",
		"ProgressSyncConfirmPopupView",
		"SpendSurvivorConfirmView",
		"UIFacebookExtendTimePopupView",
		"BattleBonusGiftPopupView",
		"TotalBluePrintPopupView",
		"BluePrintUnAvailablePopupView",
	};

	static readonly string[] HiddenPopups =
	{
		"RoomInforView",
		"CommingBackPopupView",
		"FacebookLoginPopupView",
		"FogAwayFinishPopupView",
		"LuckyWheelOverviewView",
		"MovingOnPreperationPopupView",
		"ProgressSyncPopupView",
		"RateUsPopupView",
		"SaleOffPopUpView",
		"BattleReadyPopupView",
		"HUDActiveAbilityView",
		"BattleResultPopupView",
		"BattleWinPopup",
		"FinishAllBattlePopupView",
		"CoffeeTimeFinishPopupView",
		"FogAwayStartPopupView",
	};

	// The battle's prefabs, as its Resources folder holds them: the path, the component, then the fields the prefab
	// sets (another prefab by its path, an enum value by its name, a number, true, false, or null for a field it
	// leaves empty).
	const string Explosion = " target=null explosionPrefab=Battle/Effects/Explosion";
	static readonly string[] BattlePrefabs =
	{
		"Battle/Effects/Explosion ObjectAutoDisable",
		"Battle/Projectiles/Following FollowingTargetProjectile" + Explosion,
		"Battle/Projectiles/Straight StraightProjectile" + Explosion,
		"Battle/Projectiles/Curve CurveProjectile" + Explosion,
		"Battle/Projectiles/Parabol CurveProjectile movementType=Parabol" + Explosion,
		"Battle/Projectiles/Grenade GrenadeProjectile UsingCustomFlying=true" + Explosion,
		"Battle/Projectiles/ThunderBolt ThunderBoltProjectile movementType=Stationary timeAlive=0.3" + Explosion,
		"Battle/Projectiles/AcidRain AcidRainMainProjectile" + Explosion,
		"Battle/Projectiles/AcidRainFireBall AcidRainFireBallProjectile lifeTimeType=Time mainProjectilePrefab=Battle/Projectiles/AcidRain" + Explosion,
		"Battle/Weapons/AlarmClock AlarmClockWeapon projectTile=Battle/Projectiles/Following",
		"Battle/Weapons/SeedsSpitter NormalWeapon projectTile=Battle/Projectiles/Straight",
		"Battle/Weapons/ElectricGenerator ThunderBoltWeapon projectTile=Battle/Projectiles/ThunderBolt",
		"Battle/Weapons/ExpiredCanned NormalWeapon projectTile=Battle/Projectiles/Grenade",
		"Battle/Weapons/ButcherKnife NormalWeapon projectTile=Battle/Projectiles/Curve",
		"Battle/Weapons/NeedleRifle NormalWeapon projectTile=Battle/Projectiles/Straight",
		"Battle/Weapons/FelixHammer NormalWeapon projectTile=Battle/Projectiles/Parabol",
		"Battle/Weapons/WaterHose WaterHoseWeapon",
		"Battle/Weapons/RadioWave NormalWeapon projectTile=Battle/Projectiles/Following",
		"Battle/Weapons/Crossbow NormalWeapon projectTile=Battle/Projectiles/Straight",
		"Battle/Weapons/Dumbbells NormalWeapon projectTile=Battle/Projectiles/Parabol",
		"Battle/Weapons/Cocktail NormalWeapon projectTile=Battle/Projectiles/Grenade",
		"Battle/Weapons/Flamethrower FlamethrowerWeapon",
		"Battle/Weapons/AcidRain NormalWeapon projectTile=Battle/Projectiles/AcidRainFireBall",
		"Battle/Weapons/SniperRifl NormalWeapon projectTile=Battle/Projectiles/Straight",
	};

	const string LoadingContextView = "VellaDor.Zombie.LoadingContextView";
	const string LoadingSceneComponent = "LoadingScene";
	const string MainContextView = "VellaDor.Zombie.ZombieContextView";

	const string Usage =
		"commands:\n" +
		"  click <target>     tap a tk2dUIItem (press <target> / release <target> for a hold)\n" +
		"  wait <seconds>     run frames\n" +
		"  show <target>      print a label's text or an object as JSON\n" +
		"  player             print the player data as JSON\n" +
		"  quit               quit the application (saves), then exit\n" +
		"a target is a type, an optional instance and a path of fields: RoomView#0.roomUI, PlayerInfoView.lbGas";

	static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
	static readonly HashSet<string> reported = new HashSet<string>();

	static readonly JsonSerializerSettings json = new JsonSerializerSettings
	{
		Formatting = Formatting.Indented,
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		Converters = { new UnityValueConverter() },
		Error = (sender, e) => e.ErrorContext.Handled = true,
	};

	public static int Main(string[] args)
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(AppContext.BaseDirectory, "data"));
		}
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5080/");
		}
		Console.WriteLine("host: data in " + Environment.GetEnvironmentVariable("GAME_DATA_DIR") + ", server " + Environment.GetEnvironmentVariable("GAME_SERVER_URL"));

		RegisterScenes();

		SceneManager.LoadScene("Loading");
		Engine.Step();

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			string[] words = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				if (words[0] == "quit")
				{
					break;
				}
				Do(words[0], arg);
			}
			catch (HostError e)
			{
				Console.WriteLine(e.Message);
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
		}

		if (!Engine.QuitRequested)
		{
			Application.Quit();
		}
		Engine.Step();
		return 0;
	}

	static void Do(string command, string arg)
	{
		switch (command)
		{
			case "click":
				if (!ItemOf(arg).SimulateClick())
				{
					Console.WriteLine(arg + " is inactive or disabled; nothing happened");
				}
				Engine.Step();
				break;
			case "press":
				if (!ItemOf(arg).SimulatePress())
				{
					Console.WriteLine(arg + " is inactive or disabled; nothing happened");
				}
				Engine.Step();
				break;
			case "release":
				ItemOf(arg).SimulateRelease(true);
				Engine.Step();
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					throw new HostError(Usage);
				}
				Wait(seconds);
				break;
			case "show":
				Show(Resolve(arg));
				break;
			case "player":
				Console.WriteLine(JsonConvert.SerializeObject(ServiceLocator.Get<VellaDor.Zombie.IPlayerData>(), json));
				break;
			default:
				throw new HostError(Usage);
		}
	}

	// Runs the frames of that many seconds, at the pace of the clock, so that answers from the server arrive in them.
	static void Wait(float seconds)
	{
		int frames = (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-4);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 1; i <= frames && !Engine.QuitRequested; i++)
		{
			Engine.Step();
			int ahead = (int)(i * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				Thread.Sleep(ahead);
			}
		}
	}

	// Scenes -----------------------------------------------------------------------------------------

	// Registers the builders of the two scenes, Loading and MainNewUI.
	public static void RegisterScenes()
	{
		IndexTypes(typeof(ServiceLocator).Assembly);
		IndexTypes(typeof(GameObject).Assembly);
		Engine.RegisterScene("Loading", BuildLoading);
		Engine.RegisterScene("MainNewUI", BuildMainNewUI);
		RegisterBattlePrefabs();
		Engine.RegisterPrefab("Prefabs/InventoryItem", BuildInventoryItem);
		// A room: its level-up parts in its level-up state, so they show and answer only in level-up mode.
		Engine.RegisterPrefab("Prefabs/Room", prefab =>
		{
			Component room = Add(prefab, "RoomView");
			Transform levelUpState = ((GameObject)Member(room, "levelUpState")).transform;
			object levelUpUI = Member(room, "levelUpUI");
			foreach (FieldInfo part in levelUpUI.GetType().GetFields())
			{
				object value = part.GetValue(levelUpUI);
				(value as GameObject ?? ((Component)value).gameObject).transform.SetParent(levelUpState, false);
			}
		});
		RegisterBluePrintPrefabs();
		// A day of the daily reward calendar: its time label under a holder of its own, which the day hides.
		Engine.RegisterPrefab("Prefabs/DailyRewardItem", prefab =>
		{
			Component day = Add(prefab, "DailyRewardItemView");
			UnityEngine.Object.DestroyImmediate(((Component)Member(day, "lbTimeRemain")).gameObject);
			Set(day, "lbTimeRemain", Child(Child(prefab, "TimeRemain"), "lbTimeRemain").AddComponent<tk2dTextMesh>());
		});
	}

	// As a loaded scene: every object exists before the first Awake, which runs when the root is switched on.
	static void BuildLoading()
	{
		GameObject root = new GameObject("Loading");
		root.SetActive(false);
		Add(root, LoadingContextView);
		GameObject child = new GameObject("LoadingScene");
		child.transform.SetParent(root.transform, false);
		Add(child, LoadingSceneComponent);
		root.SetActive(true);
	}

	static void BuildMainNewUI()
	{
		GameObject root = new GameObject("MainNewUI");
		root.SetActive(false);
		Add(root, MainContextView);
		foreach (string entry in MainSceneViews)
		{
			string[] parts = entry.Split('=');
			Add(Child(root, parts.Length > 1 ? parts[1] : parts[0]), parts[0]);
		}
		GameObject popups = Child(root, "Popups");
		Component panel = Add(Child(popups, "UIPopupPanelView"), "UIPopupPanelView");
		List<GameObject> listed = new List<GameObject>();
		foreach (string name in PanelPopups)
		{
			listed.Add(Popup(panel.gameObject, name));
		}
		foreach (string name in HiddenPopups)
		{
			Popup(panel.gameObject, name);
		}
		Set(panel, "uiPopup", listed);
		PlaceSceneDetails(root, panel.gameObject);
		BuildBattle(root.transform);
		root.SetActive(true);
		// A strange View above the popups registers the ones still hidden (and the container), as the scene's popup
		// root does, before the game starts.
		popups.AddComponent<strange.extensions.mediation.impl.View>();
		ReportEvent(root, "LoadDataSuccess");
	}

	// What the main scene's objects hold beyond blank placeholders.
	static void PlaceSceneDetails(GameObject root, GameObject panel)
	{
		// The shop's tabs, one toggle button each in ShopTabDefine order, its survivor confirm popup beside the other
		// popups, and its chest rows, each named after its chest.
		Component shop = Find(panel, "UIShopView");
		tk2dUIToggleButtonGroup tabs = (tk2dUIToggleButtonGroup)Member(shop, "toggleGroupButton");
		List<tk2dUIToggleButton> buttons = new List<tk2dUIToggleButton>();
		foreach (string tab in Enum.GetNames(FindType("VellaDor.Zombie.UI.ShopTabDefine")))
		{
			buttons.Add(Child(tabs.gameObject, tab).AddComponent<tk2dUIToggleButton>());
		}
		tabs.ToggleBtns = buttons.ToArray();
		Add(tabs.gameObject, "ShopViewToggleGroup");
		UnityEngine.Object.DestroyImmediate(((Component)Member(shop, "survivorConfirm")).gameObject);
		Set(shop, "survivorConfirm", Find(Popup(panel, "SurvivorConfirmPopup"), "SurvivorConfirmPopup"));
		System.Collections.IList chests = (System.Collections.IList)Member(Member(shop, "chestShop"), "chestCollectionView");
		foreach (string chest in new[] { "Common chest", "Rare chest", "Legendary chest" })
		{
			Component row = Add(Child(shop.gameObject, chest), "UIItemElementView");
			// The free chest's countdown, in the part of the row that shows while the chest is not free.
			((Component)Member(row, "lbFreeChestCoolDown")).transform.SetParent(Child(row.gameObject, "CoolDown").transform, false);
			chests.Add(row);
		}
		// The chest info panel over the chest rows, with the rows' info buttons that it hides while it shows, and the
		// legendary cards' line among the cards a chest holds at least.
		Component chestInfo = Add(Child(shop.gameObject, "ChestInfoView"), "ChestInfoView");
		GameObject atLeast = (GameObject)Member(chestInfo, "containAtLeast");
		((Component)Member(chestInfo, "lbLegendaryCard")).transform.SetParent(Child(atLeast, "LegendaryCards").transform, false);
		Set(chestInfo, "btnCommonInfo", ((Component)Member(chests[0], "btnInfo")).gameObject);
		Set(chestInfo, "btnRareInfo", ((Component)Member(chests[1], "btnInfo")).gameObject);
		Set(chestInfo, "btnLegendaryInfo", ((Component)Member(chests[2], "btnInfo")).gameObject);

		// The popups' close buttons that close whichever popup is open, and the backdrops, hidden until a popup opens.
		Add(((Component)Member(shop, "closeButton")).gameObject, "UICloseCurrentPopup");
		Add(((Component)Member(Find(panel, "ProgressSyncPopupView"), "btnClose")).gameObject, "UICloseCurrentPopup");
		ClosesPopup(((Component)Member(Find(panel, "DailyRewardPopupView"), "btnClose")).gameObject);
		Component container = Find(panel, "UIPopupPanelView");
		((Component)Member(container, "fadeBG")).gameObject.SetActive(false);
		((Component)Member(container, "iAPfadeBG")).gameObject.SetActive(false);

		// The parallax background: two layers of three tiles each, scrolling while the car drives.
		GameObject parallax = Child(root, "Parallax");
		Add(parallax, "ParalaxScrollManager");
		foreach (string layer in new[] { "Far=2", "Near=6" })
		{
			string[] parts = layer.Split('=');
			ParalaxScrollImage image = Child(parallax, parts[0]).AddComponent<ParalaxScrollImage>();
			image.direction = ParalaxScrollImage.ScrollDirection.Backward;
			image.scrollSpeed = float.Parse(parts[1], CultureInfo.InvariantCulture);
			image.swapOffset = 20f;
			image.tillingStep = 40f;
			image.partOne.localPosition = new Vector3(-20f, 0f, 0f);
			image.partThree.localPosition = new Vector3(20f, 0f, 0f);
		}

		// Tagged objects (the diamond counter the gems fly to, shown throughout), and the level-up popup's parts and the story's backdrop that the scene holds hidden.
		((Component)Member(Find(root, "PlayerInfoView"), "lbDiamond")).gameObject.tag = "DiamondIcon";
		Find(root, "ZombieRootObject").gameObject.tag = "ZombieRoot";
		Component levelUp = Find(root, "PlayerLevelUpPopup");
		((GameObject)Member(levelUp, "levelUpPopup")).SetActive(false);
		((Component)Member(levelUp, "fadeBG")).gameObject.SetActive(false);
		((GameObject)Member(Find(root, "FFGameStory"), "fadeBG")).SetActive(false);

		// The main screen's small behaviours: the Facebook button that opens its login popup, the diamond counter that
		// opens the diamond shop, the instruction's text, the pop of the badges that appear, the level-up backdrop's
		// stretch for the screen ratio; the in-game notice, hidden until a message comes.
		GameObject facebook = Child(root, "FacebookLoginButton");
		facebook.AddComponent<tk2dUIItem>();
		Set(Add(facebook, "UIOpenPopup"), "gamePopup", Enum.Parse(FindType("VellaDor.Zombie.UI.GamePopup"), "FacebookLogin"));
		GameObject diamonds = ((Component)Member(Find(root, "PlayerInfoView"), "lbDiamond")).gameObject;
		diamonds.AddComponent<tk2dUIItem>();
		Add(diamonds, "OpenDiamondShop");
		Add(((Component)Member(Find(root, "RoomHUDView"), "instruction")).gameObject, "InstructionText");
		Add((GameObject)Member(shop, "freeChestNotify"), "OnActiveAnimate");
		Add((GameObject)Member(Find(root, "CoffeeTimeView"), "coffeeReady"), "OnActiveAnimate");
		Add(((Component)Member(levelUp, "fadeBG")).gameObject, "UILevelFixedResolutionIssue");
		((GameObject)Member(Find(root, "UIIngameNotificationView"), "notificationObject")).SetActive(false);
		// The friend list, on the HUD's panel that the level-up state shows.
		GameObject friendList = (GameObject)Member(Find(root, "RoomHUDView"), "friendList");
		friendList.SetActive(false);
		Add(friendList, "FacebookFriendListView");
		// The battle HUD's active ability buttons, and the close button of the popup that says every wave is won.
		Component hud = Find(panel, "HUDActiveAbilityView");
		System.Collections.IList abilities = (System.Collections.IList)Member(hud, "activeAbilities");
		for (int i = 0; i < 4; i++)
		{
			GameObject ability = Child(hud.gameObject, "ActiveAbility" + i);
			abilities.Add(ability.AddComponent<tk2dUIItem>());
			Add(ability, "ChangeParticleSortingLayerName");
			Add(ability, "Changetk2dSpriteSortingLayer");
		}
		Add(((Component)Member(Find(panel, "FinishAllBattlePopupView"), "btnClose")).gameObject, "UICloseCurrentPopup");

		// The blueprint popups' close buttons.
		CloseButton(Find(panel, "TotalBluePrintPopupView").gameObject);
		CloseButton(Find(panel, "BluePrintUnAvailablePopupView").gameObject);
	}

	// The inventory's slot: its icon and greyed icon each in a frame of its own, its level label on its level badge, the
	// parts that the slot switches on and off; the use and info buttons in the dropdown, which is hidden, as is the
	// upgrade button, until the slot is tapped; the active ability's background is a sprite.
	static void BuildInventoryItem(GameObject prefab)
	{
		Component slot = Add(prefab, "InventoryItemView");
		((GameObject)Member(slot, "activeAbilityBG")).AddComponent<tk2dSprite>();
		((Component)Member(slot, "icon")).transform.SetParent(Child(prefab, "IconFrame").transform, false);
		((Component)Member(slot, "iconGreyScale")).transform.SetParent(Child(prefab, "GreyIconFrame").transform, false);
		((Component)Member(slot, "lbLevel")).transform.SetParent(((Component)Member(slot, "levelBG")).transform, false);
		GameObject dropdown = (GameObject)Member(slot, "dropdownList");
		foreach (string part in new[] { "btnUse", "btnInfo", "lbBtnUseRemove" })
		{
			((Component)Member(slot, part)).transform.SetParent(dropdown.transform, false);
		}
		dropdown.SetActive(false);
		((Component)Member(slot, "btnUpGrade")).gameObject.SetActive(false);
	}

	// A button on the popup that closes whichever popup is open.
	static void CloseButton(GameObject popup)
	{
		ClosesPopup(Child(popup, "CloseButton"));
	}

	// Makes the object a button that closes whichever popup is open.
	static void ClosesPopup(GameObject button)
	{
		button.AddComponent<tk2dUIItem>();
		Add(button, "UICloseCurrentPopup");
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static GameObject Popup(GameObject panel, string name)
	{
		GameObject popup = Child(panel, name);
		popup.SetActive(false);
		Add(popup, name);
		return popup;
	}

	// The component of that type on the object or below it, inactive ones included.
	static Component Find(GameObject parent, string typeName)
	{
		foreach (Component c in parent.GetComponentsInChildren<Component>(true))
		{
			if (c.GetType() == FindType(typeName))
			{
				return c;
			}
		}
		throw new InvalidOperationException("the scene holds no " + typeName);
	}

	// Sets a serialized field, as the scene's data would.
	static void Set(object obj, string name, object value)
	{
		FieldOf(obj, name).SetValue(obj, value);
	}

	static FieldInfo FieldOf(object obj, string name)
	{
		for (Type t = obj.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (field != null)
			{
				return field;
			}
		}
		throw new InvalidOperationException(obj.GetType().Name + " has no field " + name);
	}

	// The battle field: its root, the fortress gate at its left on the ground, and the wave paths along the ground from
	// the right edge to the gate.
	static void BuildBattle(Transform parent)
	{
		GameObject battleRoot = new GameObject("BattleRoot");
		battleRoot.tag = "BattleRoot";
		battleRoot.transform.SetParent(parent, false);
		GameObject gate = new GameObject("FortressGroundGate");
		gate.tag = "FortressGroundGrate";
		gate.transform.SetParent(battleRoot.transform, false);
		gate.transform.localPosition = new Vector3(-20f, -36f, 0f);
		GameObject waves = new GameObject("BattleWavePointManager");
		waves.transform.SetParent(battleRoot.transform, false);
		Add(waves, "BattleWavePointManager");
		var paths = (System.Collections.IList)Member(waves.GetComponent(FindType("BattleWavePointManager")), "pathManager");
		foreach (float y in new[] { -36f, -35f })
		{
			SWS.BezierPathManager path = new GameObject("Path").AddComponent<SWS.BezierPathManager>();
			path.transform.SetParent(waves.transform, false);
			path.waypoints = new[] { new Vector3(45f, y, 0f), new Vector3(10f, y, 0f), new Vector3(-20f, -36f, 0f) }.Select(p =>
			{
				Transform point = new GameObject("Point").transform;
				point.SetParent(path.transform, false);
				point.localPosition = p;
				return point;
			}).ToArray();
			paths.Add(path);
		}
	}

	static void RegisterBattlePrefabs()
	{
		foreach (string entry in BattlePrefabs)
		{
			RegisterPrefab(entry);
		}
		for (int room = 1; room <= 15; room++)
		{
			RegisterPrefab("Battle/Projectiles/FlameThrower/FlameThrower_Room_" + room + "_Projectile FlameThrowerProjectile movementType=Stationary" + Explosion);
			RegisterPrefab("Battle/Projectiles/WaterHose/WaterHose_Room_" + room + "_Projectile WaterHoseProjectile movementType=Stationary" + Explosion);
		}
	}

	// The blueprint popup, which the game makes once the ninth room is unlocked: the strip of big blueprints under its
	// scroll, the congrats screen's blueprints, and the box opening beside the popup; then the big and small blueprints
	// of 3, 4, 6 and 8 parts.
	static void RegisterBluePrintPrefabs()
	{
		Engine.RegisterPrefab("BluePrint/BluePrint", prefab =>
		{
			Component toolBox = Add(Child(prefab, "ToolBoxPopupView"), "ToolBoxPopupView");
			object strip = Member(toolBox, "bluePrintView");
			Transform scroll = ((Component)Member(strip, "scrollToolBoxView")).transform;
			scroll.SetParent(((GameObject)Member(toolBox, "bluePrintViewObject")).transform, false);
			((GameObject)Member(strip, "BluePrintContent")).transform.SetParent(scroll, false);
			Component congrats = (Component)Member(toolBox, "congratsObject");
			foreach (string part in new[] { "partThree=3", "partFour=4", "partSix=6", "partEight=8" })
			{
				string[] pair = part.Split('=');
				Slots((Component)Member(congrats, pair[0]), int.Parse(pair[1]));
			}
			CloseButton(toolBox.gameObject);
			CloseButton(Add(Child(prefab, "OpenBlueBoxView"), "OpenBlueBoxView").gameObject);
		});
		foreach (int parts in new[] { 3, 4, 6, 8 })
		{
			Engine.RegisterPrefab("BluePrint/BluePrint" + parts, prefab => Slots(Add(prefab, "BluePrintPartView"), parts));
			Engine.RegisterPrefab("BluePrint/SmallBluePrint" + parts, prefab =>
			{
				prefab.AddComponent<tk2dUIItem>();
				Slots(Add(prefab, "BluePrintPartView"), parts);
			});
		}
	}

	// A blueprint's part slots, one sprite each.
	static void Slots(Component bluePrint, int count)
	{
		List<tk2dSprite> slots = new List<tk2dSprite>();
		for (int i = 1; i <= count; i++)
		{
			slots.Add(Child(bluePrint.gameObject, "Part" + i).AddComponent<tk2dSprite>());
		}
		Set(bluePrint, "slotCollection", slots);
		Set(bluePrint, "UnlockedFX", null);
	}

	static void RegisterPrefab(string entry)
	{
		string[] words = entry.Split(' ');
		Engine.RegisterPrefab(words[0], prefab =>
		{
			Add(prefab, words[1]);
			Component component = prefab.GetComponent(FindType(words[1]));
			for (int i = 2; i < words.Length; i++)
			{
				string[] pair = words[i].Split('=');
				Type type = FieldOf(component, pair[0]).FieldType;
				Set(component, pair[0], pair[1] == "null" ? null : type.IsEnum ? Enum.Parse(type, pair[1])
					: typeof(UnityEngine.Object).IsAssignableFrom(type) ? Resources.Load(pair[1], type)
					: Convert.ChangeType(pair[1], type, CultureInfo.InvariantCulture));
			}
		});
	}

	// Prints a line when the game dispatches the named GameEvent on the main context's dispatcher.
	static void ReportEvent(GameObject contextView, string eventName)
	{
		var view = contextView.GetComponent<strange.extensions.context.impl.ContextView>();
		Type gameEvent = FindType("VellaDor.Zombie.Common.GameEvent");
		if (view == null || view.context == null || gameEvent == null)
		{
			return;
		}
		var context = (strange.extensions.context.impl.MVCSContext)view.context;
		context.dispatcher.AddListener((Enum)Enum.Parse(gameEvent, eventName), () => Console.WriteLine("game: " + eventName));
	}

	static Component Add(GameObject go, string typeName)
	{
		Type type = FindType(typeName);
		if (type == null || !typeof(Component).IsAssignableFrom(type))
		{
			if (reported.Add(typeName))
			{
				Console.WriteLine("host: component type " + typeName + " not found; skipped");
			}
			return null;
		}
		return go.AddComponent(type);
	}

	// Types by name ----------------------------------------------------------------------------------

	static void IndexTypes(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (!types.ContainsKey(type.FullName))
			{
				types[type.FullName] = type;
			}
			if (!types.ContainsKey(type.Name))
			{
				types[type.Name] = type;
			}
		}
	}

	static Type FindType(string name)
	{
		Type type;
		return types.TryGetValue(name, out type) ? type : null;
	}

	// Targets: Type#index.field.field ----------------------------------------------------------------

	static object Resolve(string target)
	{
		if (target.Length == 0)
		{
			throw new HostError(Usage);
		}
		string[] path = target.Split('.');
		string[] head = path[0].Split('#');
		Type type = FindType(head[0]);
		if (type == null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			throw new HostError("no object type " + head[0]);
		}
		int index = 0;
		if (head.Length > 1 && !int.TryParse(head[1], out index))
		{
			throw new HostError("bad instance index in " + path[0]);
		}
		MethodInfo findAll = typeof(Engine).GetMethod("FindAll").MakeGenericMethod(type);
		Array all = (Array)findAll.Invoke(null, null);
		if (index < 0 || index >= all.Length)
		{
			throw new HostError("no " + head[0] + "#" + index + " (" + all.Length + " live)");
		}
		object value = all.GetValue(index);
		for (int i = 1; i < path.Length; i++)
		{
			if (value == null)
			{
				throw new HostError(string.Join(".", path, 0, i) + " is null");
			}
			value = Member(value, path[i]);
		}
		return value;
	}

	static object Member(object obj, string name)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (Type t = obj.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo field = t.GetField(name, flags);
			if (field != null)
			{
				return field.GetValue(obj);
			}
			PropertyInfo property = t.GetProperty(name, flags);
			if (property != null && property.GetIndexParameters().Length == 0)
			{
				return property.GetValue(obj);
			}
		}
		throw new HostError(obj.GetType().Name + " has no field or property " + name);
	}

	static tk2dUIItem ItemOf(string target)
	{
		object value = Resolve(target);
		tk2dUIItem item = value as tk2dUIItem;
		if (item == null)
		{
			GameObject go = value as GameObject;
			if (go == null && value is Component)
			{
				go = ((Component)value).gameObject;
			}
			if (go != null)
			{
				item = go.GetComponent<tk2dUIItem>();
			}
		}
		if (item == null)
		{
			throw new HostError(target + " is not a tk2dUIItem and has none on its GameObject");
		}
		return item;
	}

	// Printing ---------------------------------------------------------------------------------------

	static void Show(object value)
	{
		if (value is tk2dTextMesh)
		{
			Console.WriteLine(((tk2dTextMesh)value).text);
		}
		else if (value is TMP_Text)
		{
			Console.WriteLine(((TMP_Text)value).text);
		}
		else if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
		{
			Console.WriteLine(value == null ? "null" : value.ToString());
		}
		else
		{
			Console.WriteLine(JsonConvert.SerializeObject(value, json));
		}
	}

	// A Unity object in short: name, type, active state, position and the text or sprite it shows.
	static Dictionary<string, object> Describe(UnityEngine.Object obj)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		d["name"] = obj.name;
		d["type"] = obj.GetType().Name;
		if (!obj)
		{
			d["destroyed"] = true;
			return d;
		}
		GameObject go = obj as GameObject;
		if (go == null && obj is Component)
		{
			go = ((Component)obj).gameObject;
		}
		if (go == null)
		{
			return d;
		}
		d["active"] = go.activeInHierarchy;
		d["position"] = go.transform.position.ToString();
		tk2dTextMesh label = go.GetComponent<tk2dTextMesh>();
		TMP_Text tmp = go.GetComponent<TMP_Text>();
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		if (label != null)
		{
			d["text"] = label.text;
		}
		else if (tmp != null)
		{
			d["text"] = tmp.text;
		}
		if (sprite != null)
		{
			d["sprite"] = sprite.CurrentSprite.name;
		}
		return d;
	}

	// Writes Unity objects in short and the engine's small structs (vectors, colours) as their text, so that JSON
	// never walks a Unity object graph.
	sealed class UnityValueConverter : JsonConverter
	{
		public override bool CanConvert(Type type)
		{
			return typeof(UnityEngine.Object).IsAssignableFrom(type) || (type.IsValueType && type.Namespace == "UnityEngine");
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			UnityEngine.Object obj = value as UnityEngine.Object;
			if (obj is object)
			{
				serializer.Serialize(writer, Describe(obj));
			}
			else
			{
				writer.WriteValue(value.ToString());
			}
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}

	sealed class HostError : Exception
	{
		public HostError(string message) : base(message)
		{
		}
	}
}
