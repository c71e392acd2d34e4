// Stands in for the Facebook SDK (sign-in). Nothing reaches Facebook: a login asked is logged and
// answers cancelled, unless a test has set FB.TestUserId, in which case it completes as that user.
// A graph call answers only the id of the logged-in user, so an asked-for email is never there.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET
	}

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
	}

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB
	{
		/// <summary>For tests only: when set, the next logins complete as this user.</summary>
		public static string TestUserId;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			UnityEngine.Debug.Log("Facebook login asked: " + string.Join(", ", permissions));
			Result result = new Result { ResultDictionary = new Dictionary<string, object>() };
			if (TestUserId == null)
			{
				result.Cancelled = true;
				result.RawResult = "{\"cancelled\":true}";
				result.ResultDictionary["cancelled"] = true;
			}
			else
			{
				AccessToken.CurrentAccessToken = new AccessToken { TokenString = "test-token-" + TestUserId, UserId = TestUserId };
				result.AccessToken = AccessToken.CurrentAccessToken;
				result.RawResult = "{\"user_id\":\"" + TestUserId + "\"}";
				result.ResultDictionary["user_id"] = TestUserId;
			}
			if (callback != null)
				callback(result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Result result = new Result { ResultDictionary = new Dictionary<string, object>() };
			if (!IsLoggedIn)
				result.Error = "Not logged in";
			else
			{
				result.ResultDictionary["id"] = AccessToken.CurrentAccessToken.UserId;
				result.RawResult = "{\"id\":\"" + AccessToken.CurrentAccessToken.UserId + "\"}";
			}
			if (callback != null)
				callback(result);
		}
	}
}
