// Stand-in for Unity's ParticleSystem: keeps its main and emission settings (the module structs write through to it).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct MinMaxGradient
		{
			private Color mColor;

			public MinMaxGradient(Color pColor)
			{
				mColor = pColor;
			}
		}

		public struct MainModule
		{
			private readonly ParticleSystem mOwner;

			internal MainModule(ParticleSystem pOwner)
			{
				mOwner = pOwner;
			}

			public float startSizeMultiplier
			{
				get { return mOwner.mStartSizeMultiplier; }
				set { mOwner.mStartSizeMultiplier = value; }
			}

			public float startSpeedMultiplier
			{
				get { return mOwner.mStartSpeedMultiplier; }
				set { mOwner.mStartSpeedMultiplier = value; }
			}

			public MinMaxGradient startColor
			{
				get { return mOwner.mStartColor; }
				set { mOwner.mStartColor = value; }
			}
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem mOwner;

			internal EmissionModule(ParticleSystem pOwner)
			{
				mOwner = pOwner;
			}

			public bool enabled
			{
				get { return mOwner.mEmissionEnabled; }
				set { mOwner.mEmissionEnabled = value; }
			}

			public float rateOverTimeMultiplier
			{
				get { return mOwner.mRateOverTimeMultiplier; }
				set { mOwner.mRateOverTimeMultiplier = value; }
			}
		}

		private float mStartSizeMultiplier = 1f;
		private float mStartSpeedMultiplier = 5f;
		private MinMaxGradient mStartColor = new MinMaxGradient(Color.white);
		private bool mEmissionEnabled = true;
		private float mRateOverTimeMultiplier = 10f;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		/// <summary>
		/// This stub does nothing, whereas Unity's Play starts the system simulating and emitting
		/// particles.
		/// </summary>
		public void Play()
		{
		}
	}
}
