// Stand-in for the Unity engine: the UnityEngine.SocialPlatforms namespace that pick.cs imports and never calls.
namespace UnityEngine.SocialPlatforms
{
	internal static class Placeholder { }
}
