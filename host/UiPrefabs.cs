using UnityEngine;

namespace Host
{
	/// <summary>The gameplay, pause menu and race finished canvases, with their animation clips.</summary>
	public static class UiPrefabs
	{
		public static void Register()
		{
		}
	}
}
