/// <summary>
/// Names seven kinds of surface, with None first so that a default value is None.
/// </summary>
public enum eSurfaceType
{
	None,
	Rubber,
	Leaves,
	Mud,
	Snow,
	Cement,
	Sand
}
