// Stand-in for Unity's Shader: a named placeholder the host registers under Resources.
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public Shader(string pName)
		{
			name = pName;
		}
	}
}
