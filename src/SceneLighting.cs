using UnityEngine;

public class SceneLighting : MonoBehaviour
{
	public enum eDayTime
	{
		Day,
		Night
	}

    public eDayTime DayTime;

	public static Shader mDayLightMaterial = null;
	public static Shader mNightTimeMaterial = null;

    public Color            TintColor = Color.white;
    public Color            AmbientColor = Color.black;

    public Shader CurrentMaterial
    {
        get
        {
			switch (DayTime)
			{
				case eDayTime.Day:
					if (object.ReferenceEquals(mDayLightMaterial, null))
					{
						mDayLightMaterial = Resources.Load<Shader>("Materials/DayLightShader");
					}
					return mDayLightMaterial;

				case eDayTime.Night:
					if (object.ReferenceEquals(mNightTimeMaterial, null))
					{
						mNightTimeMaterial = Resources.Load<Shader>("Materials/NightTimeShader");
					}
					return mNightTimeMaterial;
			}

           

            // Default 
			if (object.ReferenceEquals(mDayLightMaterial, null))
			{
				mDayLightMaterial = Resources.Load<Shader>("Materials/DayLightShader");
			}
			return mDayLightMaterial;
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
