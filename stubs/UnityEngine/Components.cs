/*
 * Stand-in for the Unity engine's built-in components and assets. What renders or sounds keeps
 * plain state: colours, texts, sprites; an AudioSource is playing for its clip's length; since the
 * art is blank, Animation.Play and Animator.SetBool print a line. Rigidbody2D has a velocity that
 * the runtime applies each physics step: no gravity and no collisions.
 */
using System;

namespace UnityEngine
{
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public bool simulated = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool playing;
		float endTime;

		public bool isPlaying { get { return playing && enabled && Time.unscaledTime < endTime; } }
		public void Play()
		{
			if (!enabled || clip == null) return;
			playing = true;
			endTime = Time.unscaledTime + clip.length;
		}
		public void PlayOneShot(AudioClip oneShot) { }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class Animation : Behaviour
	{
		public bool playAutomatically = true;
		public bool isPlaying { get { return false; } }
		public void Play() { Console.WriteLine("[anim] " + name + ".Play()"); }
		public bool Play(string animation)
		{
			Console.WriteLine("[anim] " + name + ".Play(" + animation + ")");
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public void SetBool(string parameter, bool value) { Console.WriteLine("[anim] " + name + ".SetBool(" + parameter + ", " + value + ")"); }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in StandIn.Runtime.Objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, 0); }
	}
}
