using UnityEngine;

/// <summary>
/// Shows the damage overlay for initTime seconds, and also toggles the cloak overlay on the same
/// UITexture.
/// </summary>
public class DemageShow : MonoBehaviour {
    public Texture demageTextrue;
    public Texture hideTextrue;
    public float initTime = 0.5f;
    private UITexture texture;
    private float delayTime;
    private bool showDemageTick;
	// Use this for initialization
	void Start () {
        texture = transform.GetComponent<UITexture>();
        delayTime = initTime;
	}
	
	// Update is called once per frame
	void Update () {
        if (showDemageTick)
        {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                showDemageTick = false;
                texture.enabled = false;
            }
        }	
	}

    public void ShowDemage()
    {
        // Each hit restarts the countdown, so rapid hits keep the overlay up rather than stacking
        // timers.
        showDemageTick = false;
        delayTime = initTime;
        texture.enabled = true;
        texture.mainTexture = demageTextrue;
        showDemageTick = true;
    }

    public void ShowHide()
    {
        // Shows the cloak while cloaked and ends any damage countdown, which would hide it.
        showDemageTick = false;
        texture.enabled = FightVsInfo.GetInstance().hideState;
        texture.mainTexture = hideTextrue;
    }

    public void InitHideTexture() {
        texture.enabled = false;
    }
}
