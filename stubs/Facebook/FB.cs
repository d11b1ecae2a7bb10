// Stand-in for the Facebook SDK for Unity: a local user who can log in, whose friends (none by default) can be invited, and whose purchases go to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	internal class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; set; }

		public string TokenString { get; set; }
	}

	/// <summary>
	/// The local user is FB_USER_ID / FB_USER_NAME / FB_USER_EMAIL from the environment, with plain
	/// defaults. Answers come back at once, before the call returns.
	/// </summary>
	public static class FB
	{
		static string UserId
		{
			get { return Environment.GetEnvironmentVariable("FB_USER_ID") ?? "100000000000001"; }
		}

		static string UserName
		{
			get { return Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Local Player"; }
		}

		static string UserEmail
		{
			get { return Environment.GetEnvironmentVariable("FB_USER_EMAIL") ?? "player@localhost"; }
		}

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null)
		{
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			List<string> granted = new List<string>(permissions ?? new string[] { "public_profile" });
			AccessToken.CurrentAccessToken = new AccessToken { TokenString = Guid.NewGuid().ToString("N") };
			Debug.Log("FB: logged in as " + UserName + " (" + UserId + ")");
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer["user_id"] = UserId;
			answer["access_token"] = AccessToken.CurrentAccessToken.TokenString;
			answer["granted_permissions"] = string.Join(",", granted);
			if (callback != null)
			{
				callback(new Result(answer, null, false));
			}
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Debug.Log("FB: logged out");
		}

		/// <summary>
		/// Graph paths about the local user ("me" or its id): its fields, its picture (no picture
		/// is set, so a silhouette without address) and its friends (none).
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			string[] pathAndQuery = query.Split('?');
			string[] path = pathAndQuery[0].Trim('/').Split('/');
			Dictionary<string, string> arguments = new Dictionary<string, string>();
			if (pathAndQuery.Length > 1)
			{
				foreach (string pair in pathAndQuery[1].Split('&'))
				{
					string[] keyValue = pair.Split('=');
					arguments[keyValue[0]] = Uri.UnescapeDataString(keyValue[1]);
				}
			}

			Dictionary<string, object> answer = new Dictionary<string, object>();
			string error = null;
			if (!IsLoggedIn)
			{
				error = "An active access token must be used to query information about the current user.";
			}
			else if (path[0] != "me" && path[0] != UserId)
			{
				error = "Object with ID '" + path[0] + "' does not exist or cannot be loaded.";
			}
			else if (path.Length == 1)
			{
				string[] names = UserName.Split(new char[] { ' ' }, 2);
				Dictionary<string, object> user = new Dictionary<string, object>();
				user["id"] = UserId;
				user["name"] = UserName;
				user["first_name"] = names[0];
				user["last_name"] = names.Length > 1 ? names[1] : "";
				user["email"] = UserEmail;
				string fields = arguments.ContainsKey("fields") ? "id," + arguments["fields"] : "id,name";
				foreach (string field in fields.Split(','))
				{
					answer[field] = user[field];
				}
			}
			else if (path[1] == "picture")
			{
				Dictionary<string, object> picture = new Dictionary<string, object>();
				picture["url"] = "";
				picture["is_silhouette"] = true;
				picture["height"] = arguments.ContainsKey("height") ? int.Parse(arguments["height"]) : 50;
				picture["width"] = arguments.ContainsKey("width") ? int.Parse(arguments["width"]) : 50;
				answer["data"] = picture;
			}
			else if (path[1] == "friends")
			{
				answer["data"] = new List<object>();
				answer["summary"] = new Dictionary<string, object> { { "total_count", 0 } };
			}
			else
			{
				error = "Unknown path components: /" + path[1];
			}

			if (callback != null)
			{
				callback(new Result(answer, error, false));
			}
		}

		/// <summary>
		/// Without recipients the dialog lets the user pick from their friends, FB_FRIENDS from the
		/// environment (user IDs separated by commas, none by default), and all of them are picked. A
		/// request with no one to send to is cancelled.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			List<string> recipients = new List<string>(to ?? (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			Dictionary<string, object> answer = new Dictionary<string, object>();
			if (recipients.Count == 0)
			{
				answer["cancelled"] = true;
			}
			else
			{
				answer["request"] = Guid.NewGuid().ToString("N");
				answer["to"] = string.Join(",", recipients);
			}
			Debug.Log("FB: app request \"" + message + "\" to " + recipients.Count + " friend(s)");
			if (callback != null)
			{
				callback(new Result(answer, null, recipients.Count == 0));
			}
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB purchase: " + logPurchase + " " + currency + Describe(parameters));
		}

		static string Describe(Dictionary<string, object> parameters)
		{
			return parameters == null ? "" : " " + System.Text.Json.JsonSerializer.Serialize(parameters);
		}
	}
}
