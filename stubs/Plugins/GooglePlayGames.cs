// Stand-in for Google Play Games (GooglePlayGames): the scripts only import the namespace.
namespace GooglePlayGames
{
	public class PlayGamesPlatform { }
}
