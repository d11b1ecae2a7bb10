// Stand-in for the Facebook SDK for Unity: the delegates and the result interfaces the SDK calls back with.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }

		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppRequestResult : IResult
	{
	}

	/// <summary>
	/// One answer of the local SDK; the raw text is the JSON of the dictionary.
	/// </summary>
	internal class Result : ILoginResult, IGraphResult, IAppRequestResult
	{
		public Result(IDictionary<string, object> dictionary, string error, bool cancelled)
		{
			ResultDictionary = dictionary;
			Error = error;
			Cancelled = cancelled;
			RawResult = System.Text.Json.JsonSerializer.Serialize(dictionary);
		}

		public string Error { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }

		public string RawResult { get; private set; }

		public bool Cancelled { get; private set; }
	}
}

namespace Facebook.MiniJSON { internal static class NamespaceMarker { } }
