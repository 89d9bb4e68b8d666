// Stand-in for the Unity engine's UI components (UnityEngine.UI): only the members this project's scripts use.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Image : Behaviour
	{
	}
}
