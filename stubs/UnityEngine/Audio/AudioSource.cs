// Stand-in for Unity's AudioSource: plays silently; Play makes isPlaying true until Stop, until the clip's length has
// passed on unscaled time (loop keeps playing), or until the source or its object is switched off.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour, IEngineTick
	{
		private bool mPlaying;
		private float mTime;
		private int mPlayFrame = -1;
		private int mLastTickFrame = -1;
		private float mVolume = 1f;

		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying
		{
			get { return mPlaying && isActiveAndEnabled; }
		}

		public float volume
		{
			get { return mVolume; }
			set { mVolume = Mathf.Clamp01(value); }
		}

		public float time
		{
			get { return mTime; }
			set { mTime = Mathf.Max(0f, value); }
		}

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (clip == null)
			{
				mPlaying = false;
				return;
			}
			if (mPlaying)
			{
				mTime = 0f;
			}
			mPlaying = true;
			mPlayFrame = Time.frameCount;
		}

		public void Stop()
		{
			mPlaying = false;
			mTime = 0f;
		}

		void IEngineTick.EngineTick()
		{
			bool lWasOff = mLastTickFrame >= 0 && mLastTickFrame < Time.frameCount - 1 && mPlayFrame <= mLastTickFrame;
			mLastTickFrame = Time.frameCount;
			if (lWasOff || !enabled || clip == null)
			{
				Stop();
				return;
			}
			if (!mPlaying)
			{
				return;
			}
			mTime += Time.unscaledDeltaTime;
			if (mTime >= clip.length)
			{
				if (loop)
				{
					mTime = clip.length > 0f ? mTime % clip.length : 0f;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
