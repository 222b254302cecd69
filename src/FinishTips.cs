using UnityEngine;

/// <summary>
/// Shows a tip (boss warning, end point) on its label for showTime seconds.
/// </summary>
public class FinishTips : MonoBehaviour {
	public static FinishTips Instance;

	public UILabel tipLabel;
	public string defaultTips = "Mission complete!";
	public float showTime = 3f;

	void Awake () {
		Instance = this;
	}

	public void ShowTips(string str){
		tipLabel.text = string.IsNullOrEmpty(str) ? defaultTips : str;
		tipLabel.gameObject.SetActive(true);
		CancelInvoke("HideTips");
		Invoke("HideTips", showTime);
	}

	void HideTips(){
		tipLabel.gameObject.SetActive(false);
	}
}
