using UnityEngine;

/// <summary>
/// The picture shown after the last level.
/// </summary>
public class ShowEndMoviePic : MonoBehaviour {
	public Texture endPic;

	public void ShowEndPic(){
		UITexture tex = GetComponent<UITexture>();
		tex.mainTexture = endPic;
		tex.enabled = true;
	}
}
