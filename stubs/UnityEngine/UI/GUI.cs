// Stand-in for Unity's immediate-mode GUI (UnityEngine): keeps the colour and the rectangles drawn in the last OnGUI
// pass, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;

		public static readonly List<Rect> Drawn = new List<Rect>();

		public static void DrawTexture(Rect pPosition, Texture pImage)
		{
			Drawn.Add(pPosition);
		}
	}
}
