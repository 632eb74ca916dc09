// Stand-in for Unity's AudioClip: a named placeholder with a length in seconds and no samples.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private readonly float mLength;

		public AudioClip(string pName, float pLength)
		{
			name = pName;
			mLength = pLength;
		}

		public float length
		{
			get { return mLength; }
		}
	}
}
