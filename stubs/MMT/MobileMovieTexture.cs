// Stand-in for the mobile movie texture add-on: a video renderer that only records that it plays.
using UnityEngine;

namespace MMT
{
	public class MobileMovieTexture : MonoBehaviour
	{
		public bool IsPlaying;
		public bool loop;

		public void Play(bool loop)
		{
			this.loop = loop;
			IsPlaying = true;
			Debug.Log("[Movie] " + name + " plays");
		}
	}
}
