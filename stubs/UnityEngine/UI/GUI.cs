// Stand-in for Unity's immediate-mode GUI (UnityEngine): keeps the colour, draws nothing.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect pPosition, Texture pImage)
		{
		}
	}
}
