/*
 * Stand-in for the Facebook SDK (Facebook.Unity). Init succeeds at once. The login dialog is a
 * native dialog that the host answers (`alert 1` logs in, `alert 2` cancels); while it is open
 * the hide callback gets false, and true after. The graph answers a frame later, as over a network,
 * for a local player: the name from $FB_USER (default "Player"), a blank picture, no friends and no
 * scores. Shares, app requests, invites and app events print a line and report success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IShareResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IAppInviteResult : IResult { }

	class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public Texture2D Texture { get; set; }
	}

	public static class FB
	{
		const string PlayerId = "10000";
		static HideUnityDelegate onHide;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete) { Init(onInitComplete, null); }
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onHideUnity != null) onHide = onHideUnity;
			Console.WriteLine("[facebook] initialized");
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { Console.WriteLine("[facebook] app activated"); }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if (onHide != null) onHide(false);
			MobileNative.Alert("Facebook", "Log in as " + UserName + "? (" + string.Join(", ", permissions) + ")", "Log in", () => FinishLogin(true, callback), "Cancel", () => FinishLogin(false, callback));
		}

		static void FinishLogin(bool accepted, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = accepted;
			Console.WriteLine(accepted ? "[facebook] logged in as " + UserName : "[facebook] login cancelled");
			if (onHide != null) onHide(true);
			// The login result carries only Cancelled, without the access token and granted
			// permissions that the real SDK's login result includes.
			if (callback != null) callback(new Result { Cancelled = !accepted });
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			Console.WriteLine("[facebook] logged out");
		}

		static string UserName { get { return Environment.GetEnvironmentVariable("FB_USER") ?? "Player"; } }

		/// <summary>Answers /me (id and name), /me/picture (a blank texture), and friends and scores (empty lists).</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Console.WriteLine("[facebook] graph " + method + " " + query);
			var result = new Result { ResultDictionary = new Dictionary<string, object>() };
			if (!IsLoggedIn) result.Error = "not logged in";
			else if (query.StartsWith("/me/picture")) result.Texture = new Texture2D(UserName);
			else if (query.StartsWith("/me?")) { result.ResultDictionary["id"] = PlayerId; result.ResultDictionary["first_name"] = UserName; }
			else result.ResultDictionary["data"] = new List<object>();
			var answer = new GameObject("FacebookGraph");
			UnityEngine.Object.DontDestroyOnLoad(answer);
			answer.AddComponent<GraphAnswer>().answer = () => { if (callback != null) callback(result); };
		}

		class GraphAnswer : MonoBehaviour
		{
			internal Action answer;
			void Update()
			{
				Destroy(gameObject);
				answer();
			}
		}

		/// <summary>
		/// No share dialog opens here and the photo URL is ignored, while the real SDK opens
		/// Facebook's share dialog.
		/// </summary>
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Console.WriteLine("[share] Facebook link " + contentURL + ": " + contentTitle + " | " + contentDescription);
			if (callback != null) callback(new Result());
		}

		/// <summary>
		/// Recipients, filters, exclusions, the limit and the data string are ignored and no dialog
		/// opens, while the real SDK lets the player pick friends in a request dialog.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			Console.WriteLine("[facebook] app request " + title + ": " + message);
			if (callback != null) callback(new Result());
		}

		/// <summary>
		/// The parameters dictionary is dropped here, while the real SDK logs it with the event.
		/// </summary>
		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
			Console.WriteLine("[analytics] facebook app event " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				Console.WriteLine("[facebook] app invite " + appLinkUrl + " with " + previewImageUrl);
				if (callback != null) callback(new Result());
			}
		}
	}
}
