// Stand-in for Unity's Light and LensFlare: only switched on and off (Behaviour.enabled).
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
	}

	public sealed class LensFlare : Behaviour
	{
	}
}
