/*
 * Picks the day or night shader according to DayTime, loading each from Resources on first request
 * and caching it in static fields, so every instance shares one loaded copy of each shader.
 */
using UnityEngine;

public class SceneLighting : MonoBehaviour
{
	public enum eDayTime
	{
		Day,
		Night
	}

    public eDayTime DayTime;

	public static Shader mDayLightShader = null;
	public static Shader mNightTimeShader = null;

    public Color            TintColor = Color.white;
    public Color            AmbientColor = Color.black;

    public Shader CurrentShader
    {
        get
        {
			switch (DayTime)
			{
				case eDayTime.Day:
					// A plain reference check: if the load returns null, the next call tries to
					// load again.
					if (object.ReferenceEquals(mDayLightShader, null))
					{
						mDayLightShader = Resources.Load<Shader>("Materials/DayLightShader");
					}
					return mDayLightShader;

				case eDayTime.Night:
					if (object.ReferenceEquals(mNightTimeShader, null))
					{
						mNightTimeShader = Resources.Load<Shader>("Materials/NightTimeShader");
					}
					return mNightTimeShader;
			}

           

            // Default 
			if (object.ReferenceEquals(mDayLightShader, null))
			{
				// Reached only when DayTime holds a value outside Day and Night, such as a cast
				// integer; the day shader is then used.
				mDayLightShader = Resources.Load<Shader>("Materials/DayLightShader");
			}
			return mDayLightShader;
        }
    }
	

    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
