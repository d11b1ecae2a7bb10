using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace VellaDor.HTTP
{
	/// <summary>
	/// A request to the game server. A subclass names its Route and Method and adds its fields in
	/// BeforeSend; Send posts the fields as one JSON object to the server root (or CustomRoot) plus
	/// the route, and reads the answer as TResponse.
	/// </summary>
	public abstract class BaseRequest<TResponse, TRequest>
		where TResponse : BaseResponse
		where TRequest : BaseRequest<TResponse, TRequest>
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public BaseRequest()
		{
		}

		public abstract string Route { get; }

		public abstract HTTPMethods Method { get; }

		/// <summary>
		/// Null sends to the game server's root.
		/// </summary>
		protected virtual string CustomRoot { get { return null; } }

		/// <summary>
		/// The request then names the device it comes from in its Authorization header.
		/// </summary>
		protected virtual bool RequireAuthorization { get { return true; } }

		public abstract void BeforeSend();

		protected void AddField(string name, string value)
		{
			fields[name] = value;
		}

		protected void AddField(string name, int value)
		{
			fields[name] = value;
		}

		/// <summary>
		/// Sends at once; the callbacks given to the result run later, from the frame loop.
		/// </summary>
		public RequestResult<TResponse> Send()
		{
			BeforeSend();
			HttpRequestMessage message = new HttpRequestMessage(Method == HTTPMethods.POST ? HttpMethod.Post : HttpMethod.Get, (CustomRoot ?? HTTPRequestManager.ServerRoot) + Route);
			if (RequireAuthorization)
			{
				message.Headers.TryAddWithoutValidation("Authorization", "Device " + SystemInfo.deviceUniqueIdentifier);
			}
			if (Method == HTTPMethods.POST)
			{
				message.Content = new StringContent(JsonConvert.SerializeObject(fields), Encoding.UTF8, "application/json");
			}
			RequestResult<TResponse> result = new RequestResult<TResponse>();
			HTTPRequestManager.instance.Send(message, result.Answer);
			return result;
		}
	}

	/// <summary>
	/// What a sent request ends in: Success gets the answer read as TResponse; Failure gets the HTTP
	/// status (0 when no server answered) and the reason.
	/// </summary>
	public class RequestResult<TResponse> where TResponse : BaseResponse
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Populate };

		Action<TResponse> onSuccess;
		Action<int, string> onFailure;

		public RequestResult<TResponse> Success(Action<TResponse> callback)
		{
			onSuccess = callback;
			return this;
		}

		public RequestResult<TResponse> Failure(Action<int, string> callback)
		{
			onFailure = callback;
			return this;
		}

		internal void Answer(int code, string reason, string body)
		{
			TResponse response = null;
			if (code >= 200 && code < 300)
			{
				try
				{
					response = JsonConvert.DeserializeObject<TResponse>(body, settings);
				}
				catch (JsonException e)
				{
					reason = e.Message;
				}
			}
			if (response != null)
			{
				if (onSuccess != null)
				{
					onSuccess(response);
				}
			}
			else if (onFailure != null)
			{
				onFailure(code, reason);
			}
		}
	}
}
