// Stand-in for Unity's Canvas (UnityEngine): the root of a UI; only its enabled state and object are used.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
