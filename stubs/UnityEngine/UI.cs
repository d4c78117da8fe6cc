// Stand-in for Unity's UI (UnityEngine.UI) and social platforms (UnityEngine.SocialPlatforms): the UI components the
// scripts fill; of the social platforms the scripts only import the namespace.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }
}
