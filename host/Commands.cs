// The host's commands: each stands in for the player's input or the device (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace GameHost
{
	/// <summary>
	/// Commands drive the game the way a player or the device would: each one sets input state or
	/// calls scripts on the built objects, then advances Runtime by whole steps, so its effects
	/// show up on the next step.
	/// </summary>
	public static class Commands
	{
		/// <summary>Starts a new run at scene 0, or at another scene with what scene 0 leaves behind.</summary>
		public static void Start(int scene)
		{
			// Runtime gets the scene names and Scenes.Build after the reset, so LoadNow can build
			// any scene by its index.
			Runtime.Reset();
			Runtime.SceneNames = Scenes.Names;
			Runtime.BuildScene = Scenes.Build;
			// Any scene but 0 first gets Scenes.Persistent, the "MUSIC" and "GAv3" objects that
			// scene 0 would have left. Analitika and the shop look these objects up by name.
			if (scene != 0) Runtime.Build(Scenes.Persistent);
			// Index 2 is "Game". Starting there goes through GameStateManager first, because no
			// main menu has run.
			if (Scenes.Names[scene] == "Game") GameStateManager.Instance.StartGame(); // as the main menu's Play does
			Runtime.LoadNow(scene, true);
		}

		/// <summary>Runs one command line; false once the run should end.</summary>
		public static bool Run(string line)
		{
			List<string> words = Split(line);
			// Blank lines and lines starting with "#" are skipped. They still return true, so
			// reading goes on.
			if (words.Count == 0 || words[0].StartsWith("#")) return true;
			string arg = words.Count > 1 ? words[1] : null;
			switch (words[0])
			{
				case "click": Click(arg); break;
				case "tap": Tap(arg); break;
				case "key":
					// The key is down for exactly one step and then cleared. An unknown key name,
					// or a missing one, makes Enum.Parse throw.
					Runtime.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg));
					Runtime.Step();
					Runtime.KeysDown.Clear();
					break;
				case "trigger": Trigger(arg, words.Count > 2 ? words[2] : null); break;
				case "wait":
					// Seconds are turned into 60 steps per second and rounded. For example, "wait
					// 0.5" gives 30 steps and "wait 0.01" gives round(0.6) = 1.
					int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * 60);
					for (int i = 0; i < frames; i++) Runtime.Step();
					break;
				case "pause": Runtime.Broadcast("OnApplicationPause", bool.Parse(arg)); break;
				case "alert": MobileNative.Press(int.Parse(arg)); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Console.WriteLine("[host] unknown command: " + line); break;
			}
			return true;
		}

		static List<string> Split(string line)
		{
			var words = new List<string>();
			// Splitting on quotes leaves the quoted text at odd indexes, and those pieces are kept
			// whole, spaces included. For example, `trigger "Ball (1)" Cup` becomes "trigger ",
			// "Ball (1)" and " Cup", which gives three words.
			string[] parts = line.Trim().Split('"');
			for (int i = 0; i < parts.Length; i++)
			{
				if (i % 2 == 1) words.Add(parts[i]);
				else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			return words;
		}

		/// <summary>An active object by name, else by tag.</summary>
		static GameObject Find(string nameOrTag)
		{
			// The whole list is searched by name before tags are tried at all, so a name match on
			// any active object beats an earlier tag match.
			GameObject go = Runtime.Objects.FirstOrDefault(o => o.name == nameOrTag && o.activeInHierarchy)
				?? Runtime.Objects.FirstOrDefault(o => o.tag == nameOrTag && o.activeInHierarchy);
			if (go == null) Console.WriteLine("[host] no active object named or tagged " + nameOrTag);
			return go;
		}

		static void Click(string target)
		{
			string[] parts = (target ?? "").Split('.');
			// The target must be "Type.Method". The script used is the first enabled one of that
			// type name on any active object.
			MonoBehaviour script = parts.Length != 2 ? null : Runtime.Objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(m => m.enabled && m.GetType().Name == parts[0]);
			// Only a public, parameterless instance method counts. Anything else, or a target
			// without exactly one dot, is reported and nothing is sent.
			MethodInfo method = script == null ? null : script.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (method == null) Console.WriteLine("[host] no active " + target);
			else Runtime.Send(script, parts[1]);
		}

		static void Tap(string target)
		{
			GameObject go = Find(target);
			if (go == null) return;
			// The pointer is the object's Collider2D, or null if it has none. A tap is two steps:
			// press and hold, then release.
			Runtime.Pointer = go.GetComponent<Collider2D>();
			Runtime.FireDown = Runtime.FireHeld = true;
			Runtime.Step();
			Runtime.FireDown = Runtime.FireHeld = false;
			Runtime.FireUp = true;
			Runtime.Step();
			Runtime.FireUp = false;
			Runtime.Pointer = null;
		}

		static void Trigger(string name, string other)
		{
			// Both objects must be found, and Find reports each one that is missing. Every script
			// on the first object then receives the second object's collider.
			GameObject go = Find(name), with = other == null ? null : Find(other);
			if (go == null || with == null) return;
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				Runtime.Send(script, "OnTriggerEnter2D", with.GetComponent<Collider2D>());
		}

		static void Show()
		{
			Console.WriteLine("[show] scene " + Runtime.LoadedLevel + " " + Scenes.Names[Runtime.LoadedLevel]);
			foreach (GameObject go in Runtime.Objects.Where(o => o.activeInHierarchy))
			{
				Text text = go.GetComponent<Text>();
				TextMesh mesh = go.GetComponent<TextMesh>();
				// Newlines are escaped so that each label prints on one line. A Text is shown only
				// while it is enabled, but a TextMesh is shown regardless.
				if (text != null && text.enabled) Console.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
				if (mesh != null) Console.WriteLine(go.name + ": " + mesh.text.Replace("\n", "\\n"));
			}
		}
	}
}
