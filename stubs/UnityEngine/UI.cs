/*
 * Stand-in for the Unity engine's UI components (UnityEngine.UI): plain state for texts, images,
 * buttons and scroll views, with the members that the game's scripts call.
 */
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string value = "";
		public Color color = Color.white;
		// As in Unity, a null text is kept as an empty one.
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class ScrollRect : Behaviour { }
}
