using UnityEngine;

public static class MethodExtenders 
{
	/// <summary>
	/// Orients the attached monobehaviour to LookAt a specified location
	/// </summary>
	public static void LookAt2D(this MonoBehaviour pSrc, Vector2 WorldPos, float pAngleOffset = 0)
	{
		//(Destination - source) = direction
		Vector2 dir = WorldPos - (Vector2)pSrc.transform.position;
	    //pass the 'direction' into LookDirection2D at the bottom of this class
	    pSrc.transform.rotation = LookDirection2D(dir, pAngleOffset);
	}
	
	/// <summary>
	/// Does the actual Look At action.
	/// </summary>
	/// <param name="dir">Dir.</param>
	public static Quaternion LookDirection2D(Vector2 dir, float pAngleOffset = 0)
	{
		// Angle of dir from the +x axis in degrees. For example, (0,1) gives 90 and (-1,0) gives
		// 180. Rotating about Z points the object's right side along dir.
		float ang = Mathf.Atan2( dir.y, dir.x) * Mathf.Rad2Deg ;
		return Quaternion.AngleAxis(ang + pAngleOffset, Vector3.forward);
	}

    public static string ToOrdinalString(this int number)
    {
        // 11 to 19 always take "th" whatever the last digit: 12 gives "12th" and 112 gives
        // "112th", while 21 gives "21st".
        if ((number % 100) > 10 && (number % 100) < 20)
            return number + "th";

        switch (number % 10)
        {
            case 1: return number + "st";
            case 2: return number + "nd";
            case 3: return number + "rd";
            default: return number + "th";
        }
    }

}
