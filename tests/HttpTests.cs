using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using VellaDor.Zombie.Service.Server;
using Xunit;

/// <summary>
/// The game's own requests through its HTTP layer, answered on the frame loop. The server stand-in
/// is started with `dotnet run` on stubs/GameServer (built on the way, if needed).
/// </summary>
[Collection("Engine")]
public class HttpTests
{
	[Fact]
	public void AppVersionRequestGetsTheLatestVersionFromTheServer()
	{
		int port = FreePort();
		using (Process server = StartServer(port, "2.5"))
		{
			try
			{
				AppVersionResponse answer = null;
				string failure = null;
				Send(port, new AppVersionRequest(), r => answer = r, (code, reason) => failure = code + " " + reason);
				StepUntil(() => answer != null || failure != null);
				Assert.Null(failure);
				Assert.Equal(2.5f, answer.message.latestVersion);
			}
			finally
			{
				server.Kill(true);
			}
		}
	}

	[Fact]
	public void AppVersionRequestFailsWithoutServer()
	{
		int code = -1;
		bool succeeded = false;
		Send(FreePort(), new AppVersionRequest(), r => succeeded = true, (c, reason) => code = c);
		StepUntil(() => code != -1 || succeeded);
		Assert.False(succeeded);
		Assert.Equal(0, code);
	}

	static void Send(int port, AppVersionRequest request, Action<AppVersionResponse> success, Action<int, string> failure)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		Engine.Reset();
		request.Send().Success(success).Failure(failure);
	}

	static void StepUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed < TimeSpan.FromSeconds(30))
		{
			Engine.Step();
			Thread.Sleep(5);
		}
	}

	internal static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	internal static Process StartServer(int port, string latestVersion)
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
		start.Environment["GAME_LATEST_VERSION"] = latestVersion;
		Process server = Process.Start(start);
		string line;
		string output = "";
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("Game server listening"))
		{
			output += line + "\n";
		}
		Assert.True(line != null, "the server stand-in did not start:\n" + output);
		server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
		return server;
	}
}
