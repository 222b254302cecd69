using UnityEngine;

/// <summary>
/// The end point's effect, shown when the last route point is cleared.
/// </summary>
public class FinishEffect : MonoBehaviour {
	public GameObject effect;

	public void ShowFinishEffect(){
		effect.SetActive(true);
	}
}
