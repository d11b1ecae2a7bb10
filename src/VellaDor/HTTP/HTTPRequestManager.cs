using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.HTTP
{
	/// <summary>
	/// Sends the requests and hands their answers back on the frame loop, in Update. It pings the
	/// server every few seconds; the last answer of any request tells whether the server can be
	/// reached.
	/// </summary>
	public class HTTPRequestManager : Singleton<HTTPRequestManager>
	{
		const float PingInterval = 10f;

		static readonly HttpClient client = new HttpClient();

		static bool serverReached;

		readonly ConcurrentQueue<Action> answers = new ConcurrentQueue<Action>();

		/// <summary>
		/// The game server's root, from the setting GAME_SERVER_URL.
		/// </summary>
		public static string ServerRoot
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				url = string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/" : url;
				return url.EndsWith("/") ? url : url + "/";
			}
		}

		/// <summary>
		/// False until a request has been answered; the first call starts the manager and its pings.
		/// </summary>
		public static bool IsInternetAvailable()
		{
			return instance != null && serverReached;
		}

		public override void Init()
		{
			DontDestroyOnLoad(gameObject);
		}

		void Start()
		{
			StartCoroutine(Pinging());
		}

		IEnumerator Pinging()
		{
			while (true)
			{
				new PingRequest().Send();
				yield return new WaitForSeconds(PingInterval);
			}
		}

		internal void Send(HttpRequestMessage message, Action<int, string, string> answer)
		{
			string request = message.Method + " " + message.RequestUri;
			client.SendAsync(message).ContinueWith(task =>
			{
				if (task.Status != TaskStatus.RanToCompletion)
				{
					string reason = task.IsCanceled ? "timed out" : task.Exception.GetBaseException().Message;
					answers.Enqueue(() => Deliver(request, answer, 0, reason, null));
				}
				else
				{
					HttpResponseMessage response = task.Result;
					string body = response.Content.ReadAsStringAsync().Result;
					answers.Enqueue(() => Deliver(request, answer, (int)response.StatusCode, response.ReasonPhrase, body));
				}
			});
		}

		void Deliver(string request, Action<int, string, string> answer, int code, string reason, string body)
		{
			serverReached = code != 0;
			Debug.Log("HTTP " + request + " -> " + (code == 0 ? reason : code + " " + body));
			answer(code, reason, body);
		}

		void Update()
		{
			Action answer;
			while (answers.TryDequeue(out answer))
			{
				answer();
			}
		}
	}
}
