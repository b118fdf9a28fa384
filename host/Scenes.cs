// The host's build settings: the scene list, a builder for each scene (in Scenes/), and the small
// helpers that builders share to create objects as a scene file would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace GameHost
{
	public static partial class Scenes
	{
		public static readonly string[] Names = { "Start", "MainMenu", "Game", "GameNormal", "PVP", "Multiplayer" };

		public static void Build(int index)
		{
			switch (index)
			{
				case 0: BuildStart(); break;
				case 1: BuildMainMenu(); break;
				case 2: BuildGame(); break;
				case 3: BuildGameNormal(); break;
				case 4: BuildPVP(); break;
				case 5: BuildMultiplayer(); break;
			}
		}

		/// <summary>A new object, optionally tagged and under a parent.</summary>
		public static GameObject Make(string name, string tag = null, GameObject parent = null)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>A prefab: an object that is not in the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name, Action<GameObject> fill)
		{
			Runtime.MakingAsset = true;
			try
			{
				GameObject go = Make(name);
				fill(go);
				return go;
			}
			finally { Runtime.MakingAsset = false; }
		}

		/// <summary>
		/// Adds the script (or, with Wire, takes one added) and gives each of its public engine fields that is still empty an object
		/// of the field's name under the script's object (a blank asset for sprites, clips and
		/// textures; an audio source gets a blank clip). Fields naming the game's own scripts and arrays are left to the builder.
		/// </summary>
		public static T Add<T>(GameObject go) where T : MonoBehaviour
		{
			return Wire(go.AddComponent<T>());
		}

		public static T Wire<T>(T script) where T : MonoBehaviour
		{
			GameObject go = script.gameObject;
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(script) as UnityEngine.Object) continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject)) f.SetValue(script, Make(f.Name, null, go));
				else if (t == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
				else if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name, 1));
				else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(script, new Texture2D(f.Name));
				else if (typeof(Component).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
				{
					GameObject holder = Make(f.Name, null, go);
					if (t == typeof(Button)) holder.AddComponent<Image>();
					Component component = holder.AddComponent(t);
					if (component is AudioSource source) source.clip = new AudioClip(f.Name, 1);
					f.SetValue(script, component);
				}
			}
			return script;
		}

		/// <summary>Puts the objects under a parent, as the scene's hierarchy has them.</summary>
		public static void Under(GameObject parent, params GameObject[] children)
		{
			foreach (GameObject child in children) child.transform.parent = parent.transform;
		}

		/// <summary>Objects that the scene holds inactive.</summary>
		public static void Inactive(params GameObject[] objects)
		{
			foreach (GameObject go in objects) go.SetActive(false);
		}

		/// <summary>A tappable object: a collider, named and tagged alike.</summary>
		public static GameObject Button(string nameAndTag, GameObject parent)
		{
			GameObject go = Make(nameAndTag, nameAndTag, parent);
			go.AddComponent<Collider2D>();
			return go;
		}

		/// <summary>What scene 0 leaves behind for the scenes after it: the music and the analytics object.</summary>
		public static void Persistent()
		{
			MakeMusic();
			Make("GAv3").AddComponent<GoogleAnalyticsV3>();
		}

		static GameObject MakeMusic()
		{
			GameObject music = Make("MUSIC");
			music.AddComponent<AudioSource>().enabled = false;
			music.AddComponent<Music>().otherClip = Enumerable.Range(0, 4).Select(i => new AudioClip("Song" + i, 3)).ToArray();
			return music;
		}

		static void BuildStart()
		{
			GameObject music = MakeMusic();
			Make("FacebookSDKSaver").AddComponent<FacebookSDKSaver>();
			Make("GAv3").AddComponent<GoogleAnalyticsV3>();
			OnApplicationStart start = Make("OnApplicationStart").AddComponent<OnApplicationStart>();
			start.musicObj = music;
			Wire(start).black.AddComponent<Animation>();
		}
	}
}
