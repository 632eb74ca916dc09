// Stand-in for Unity's social platform user types: IUserProfile, ILocalUser and UserState (UnityEngine.SocialPlatforms).
namespace UnityEngine.SocialPlatforms
{
	public enum UserState
	{
		Online,
		Offline
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}
}
