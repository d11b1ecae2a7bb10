// Stand-in for the game's HTTP server: answers the routes the game's requests use, from what it is sent and what it keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// Everything the server keeps; written to server.json in the data folder after each change.
	/// </summary>
	public class Store
	{
		public Dictionary<string, Progress> players = new Dictionary<string, Progress>();
		public List<JsonElement> actions = new List<JsonElement>();
		public List<JsonElement> purchases = new List<JsonElement>();
	}

	/// <summary>
	/// The highest progress pushed for one user, and the device that pushed it.
	/// </summary>
	public class Progress
	{
		public string deviceID;
		public int level;
		public string gas;
	}

	public static class Program
	{
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		static Store store;
		static string storePath;
		static double latestVersion;

		/// <summary>
		/// Arguments: --port N (else the port of GAME_SERVER_URL, else 5080) and --data DIR (else
		/// GAME_SERVER_DATA, else data beside the program). GAME_LATEST_VERSION is the app version
		/// it reports as latest (default 1.0).
		/// </summary>
		public static void Main(string[] args)
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			int port = string.IsNullOrEmpty(url) ? 5080 : new Uri(url).Port;
			string dataDir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[i + 1]);
				}
				else if (args[i] == "--data")
				{
					dataDir = args[i + 1];
				}
			}
			latestVersion = double.Parse(Environment.GetEnvironmentVariable("GAME_LATEST_VERSION") ?? "1.0", CultureInfo.InvariantCulture);

			Directory.CreateDirectory(dataDir);
			storePath = Path.Combine(dataDir, "server.json");
			store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath), jsonOptions) : new Store();

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Game server listening on http://127.0.0.1:" + port + "/ (data in " + Path.GetFullPath(dataDir) + ")");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				int status = 200;
				object answer;
				try
				{
					answer = Answer(context.Request, ref status);
				}
				catch (Exception e)
				{
					// A request without the fields its route reads is answered as a bad request.
					status = 400;
					answer = new { statusCode = "BadRequest", code = 400, message = e.Message };
				}
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + status);
				byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static object Answer(HttpListenerRequest request, ref int status)
		{
			string[] parts = request.Url.AbsolutePath.Trim('/').Split('/');
			Dictionary<string, string> fields = ReadFields(request);
			string ip = request.RemoteEndPoint.Address.ToString();
			object answer;

			switch (request.HttpMethod + " " + parts[0])
			{
				case "GET synchronize":
					answer = new { status = "ok" };
					break;
				case "GET appVersion":
					answer = new { statusCode = "OK", code = 200, message = new { latestVersion } };
					break;
				case "POST checkTheHighestData":
					answer = CheckTheHighestData(fields);
					break;
				case "GET playerData":
					Progress progress;
					if (store.players.TryGetValue(parts[1], out progress))
					{
						// Only level and gas are ever pushed, so survivors and diamonds read as none.
						var detail = new { Gas = progress.gas, Survivor = "0", Diamond = 0, Level = progress.level };
						answer = new { statusCode = "OK", code = 200, message = new { data = new { info = new { Detail = detail } } } };
					}
					else
					{
						status = 404;
						answer = new { statusCode = "NotFound", code = 404, message = "no data for " + parts[1] };
					}
					break;
				case "POST log_action":
					foreach (JsonElement entry in JsonDocument.Parse(fields["data"]).RootElement.EnumerateArray())
					{
						store.actions.Add(entry.Clone());
					}
					Save();
					Console.WriteLine("  actions logged: " + store.actions.Count);
					answer = new { status = "ok" };
					break;
				case "POST log_purchase":
					store.purchases.Add(JsonDocument.Parse(fields["data"]).RootElement.Clone());
					Save();
					Console.WriteLine("  purchases logged: " + store.purchases.Count);
					answer = new { status = "ok", from_ip = ip };
					break;
				case "POST verifyIAP":
					// No purchase can be checked with a store here, so every receipt is refused.
					answer = new { statusCode = "OK", code = 200, isValid = false };
					break;
				default:
					status = 404;
					answer = new { statusCode = "NotFound", code = 404, message = "no route " + request.HttpMethod + " " + request.Url.AbsolutePath };
					break;
			}
			return answer;
		}

		/// <summary>
		/// The sent progress is the highest when the user has none kept or it is at least as far:
		/// level first, then gas. The highest is kept.
		/// </summary>
		static object CheckTheHighestData(Dictionary<string, string> fields)
		{
			Progress sent = new Progress { deviceID = fields["deviceID"], level = int.Parse(fields["level"]), gas = fields["gas"] };
			Progress kept;
			bool isHighest = !store.players.TryGetValue(fields["userID"], out kept)
				|| sent.level > kept.level
				|| (sent.level == kept.level && GasMagnitude(sent.gas) >= GasMagnitude(kept.gas));
			if (isHighest)
			{
				store.players[fields["userID"]] = sent;
				Save();
			}
			return new { statusCode = "OK", code = 200, message = new { isHighest, isError = false } };
		}

		/// <summary>
		/// Gas is written as "x.xxxE+XX" or a plain number; compared by its base-10 logarithm, so
		/// exponents past the double range still order.
		/// </summary>
		static double GasMagnitude(string gas)
		{
			string[] parts = gas.Split(new string[] { "E+" }, StringSplitOptions.None);
			double mantissa = double.Parse(parts[0], CultureInfo.InvariantCulture);
			long exponent = parts.Length > 1 ? long.Parse(parts[1]) : 0;
			return mantissa <= 0 ? double.NegativeInfinity : Math.Log10(mantissa) + exponent;
		}

		/// <summary>
		/// The game posts its fields as one JSON object; numbers are read back as their text.
		/// </summary>
		static Dictionary<string, string> ReadFields(HttpListenerRequest request)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			if (!request.HasEntityBody)
			{
				return fields;
			}
			string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			foreach (JsonProperty field in JsonDocument.Parse(text).RootElement.EnumerateObject())
			{
				fields[field.Name] = field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText();
			}
			return fields;
		}

		// Written whole, then moved into place, so that a reader never finds it half written.
		static void Save()
		{
			File.WriteAllText(storePath + ".tmp", JsonSerializer.Serialize(store, jsonOptions));
			File.Move(storePath + ".tmp", storePath, true);
		}
	}
}
