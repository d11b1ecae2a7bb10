/*
 * Starts the game in-process the way the other test classes do, through StartGame, and checks a
 * new player's first start and a reload of saved gas. StartGame points the game at a data folder
 * and server URL through environment variables, resets Engine and ServiceLocator, registers the
 * scenes, loads Loading and steps frames until the first room has a view. FreePort and StartServer
 * launch the separate server project, for tests that need a server that answers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Battle;
using Xunit;

public class GameStartTests
{
	// Starts the game as the host does, in a data folder of its own, with no server to answer, and
	// runs frames until the main scene has placed its rooms.
	internal static RoomViewModelCollection StartGame(string dataFolder)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataFolder);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		// Both resets come first, so objects and services left from an earlier start in the same
		// process cannot be found by this one.
		Engine.Reset();
		ServiceLocator.Reset();
		Program.RegisterScenes();
		SceneManager.LoadScene("Loading");
		// A wall-clock limit of 60 seconds; Thread.Sleep(1) between frames keeps the wait from
		// spinning the CPU.
		var deadline = DateTime.UtcNow.AddSeconds(60);
		while (DateTime.UtcNow < deadline)
		{
			Engine.Step();
			var rooms = ServiceLocator.Get<RoomViewModelCollection>();
			// The first room getting a view is taken as the sign that the main scene is up; ten
			// more frames then let it finish starting.
			if (rooms != null && rooms[0].view != null)
			{
				Engine.Step(10);
				return rooms;
			}
			Thread.Sleep(1);
		}
		throw new TimeoutException("the main scene did not come up");
	}

	static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	// The server stand-in, started with `dotnet run` on stubs/GameServer (built on the way, if needed), on a free port.
	internal static int FreePort()
	{
		// Port 0 lets the system pick a free port, and the listener is stopped at once so the
		// server can bind that port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	internal static Process StartServer(int port)
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "stubs", "GameServer", "GameServer.csproj")))
		{
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		}
		string data = Path.Combine(Path.GetTempPath(), "gameserver-" + port);
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --project stubs/GameServer -- --port " + port + " --data " + data);
		start.WorkingDirectory = root;
		start.RedirectStandardOutput = true;
		Process server = Process.Start(start);
		string line;
		string output = "";
		// Reads output until the server's listening line, keeping the rest for the failure message
		// if the stream ends first.
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("Game server listening"))
		{
			output += line + "\n";
		}
		Assert.True(line != null, "the server stand-in did not start:\n" + output);
		// Drains the remaining output so a full pipe never blocks the server.
		server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
		return server;
	}

	[Fact]
	public void TheStartBuildsTheRoomsOfTheSheetForANewPlayer()
	{
		var rooms = StartGame(NewDataFolder());

		Assert.Equal(ConfigReader.ReadRoomInfoData().Count, rooms.Count);
		Assert.Equal(1, rooms[0].model.Info.ID);
		Assert.Equal(ConfigReader.ReadRoomInfoData()[0].Displayname, rooms[0].model.Info.DisplayName);
		Assert.Equal("floor_notReady", rooms[0].view.roomSprite.CurrentSprite.name);
		Assert.Null(rooms[1].view);
		var player = ServiceLocator.Get<IPlayerData>();
		Assert.Equal(1, player.Detail.level);
		Assert.True(player.Detail.gas == 0);
		Assert.Empty(player.Detail.roomIDUlockedCollection);
		Assert.False(player.Tutorial.IsDone);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASecondStartLoadsTheGasSavedWhenTheGamePaused()
	{
		string folder = NewDataFolder();
		StartGame(folder);
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(BigDouble.create(1.5, 20), true);
		// Pausing saves, so the second start below reads this gas from the folder.
		Engine.Pause(true);

		StartGame(folder);

		var player = ServiceLocator.Get<IPlayerData>();
		Assert.True(player.Detail.gas == BigDouble.create(1.5, 20));
		Assert.True(player.Detail.totalLifeTimeGas == BigDouble.create(1.5, 20));
	}
}
