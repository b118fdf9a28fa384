/*
 * Stand-in for the Unity engine's static services: time, scenes, application, settings
 * (PlayerPrefs, kept in a text file at $PLAYER_PREFS, else playerprefs.txt), random numbers,
 * input (set by the host), 2D raycasts, the log, the screen, Social (the Google Play sign-in and
 * leaderboard stand-in: sign-in succeeds) and Android calls. Each effect outside the game prints
 * one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, unscaledTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get { return Runtime.LoadedLevel; } }
		public static void LoadLevel(string scene) { Runtime.RequestLoad(Runtime.IndexOf(scene)); }
		public static void LoadLevel(int index) { Runtime.RequestLoad(index); }
		public static void OpenURL(string url) { Console.WriteLine("[url] open " + url); }
		/// <summary>
		/// Quit only prints here; in Unity it closes the player.
		/// </summary>
		public static void Quit() { Console.WriteLine("[app] quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		/// <summary>
		/// Every Set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk only
		/// on Save or when the application quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return Runtime.KeysDown.Contains(key); }
		public static bool GetButtonDown(string button) { return button == "Fire1" && Runtime.FireDown; }
		public static bool GetButtonUp(string button) { return button == "Fire1" && Runtime.FireUp; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Runtime.FireDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Runtime.FireHeld; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>Hits the collider that the host's tap put under the pointer, if it is still active.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// Origin and direction are ignored: unlike Unity's Physics2D.Raycast, no ray is cast
			// here, and the hit is whatever collider the host set as Pointer.
			Collider2D c = Runtime.Pointer;
			return new RaycastHit2D { collider = c != null && c.gameObject.activeInHierarchy ? c : null };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Social
	{
		static readonly LocalUser user = new LocalUser();
		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[social] report score " + score + " to " + board);
			callback(user.authenticated);
		}

		public static void ShowLeaderboardUI() { Console.WriteLine("[social] show leaderboard"); }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Console.WriteLine("[social] signed in");
				callback(true);
			}
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string field) where T : AndroidJavaObject
		{
			// GetStatic reads no Java field here; it builds a new T named after the class and the
			// field.
			return (T)Activator.CreateInstance(typeof(T), className + "." + field);
		}
		/// <summary>
		/// Nothing reaches Java here: the call is only printed and gives default(T), whereas Unity
		/// invokes the Java method and returns its result.
		/// </summary>
		public T Call<T>(string method, params object[] args)
		{
			Console.WriteLine("[android] " + className + "." + method + "(" + string.Join(", ", args) + ")");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int index) { Runtime.RequestLoad(index); }
		public static void LoadScene(string scene) { Runtime.RequestLoad(Runtime.IndexOf(scene)); }
	}
}
