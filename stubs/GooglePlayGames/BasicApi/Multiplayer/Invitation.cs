// Stand-in for the Google Play Games plugin's Invitation (GooglePlayGames.BasicApi.Multiplayer).
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
