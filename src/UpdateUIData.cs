/*
 * Mirrors the shared FightVsInfo numbers onto HUD widgets each frame and runs the cloak countdown,
 * ending the cloak when its time reaches zero. GetInstance finds the scene's component on first
 * use. Start caches the labels and sprites that ChangeHideImage and Update need, then shows the
 * uncloaked icon and hides the crack overlay.
 */
using UnityEngine;

public class UpdateUIData : MonoBehaviour {
    public Transform bulletGo;
    public Transform HealthGo;
    public Transform hideGo;
    public DemageShow demageShow;
    public UITexture halfHealth;
    public Texture[] glassTextures;
    private UILabel bulletLabel;
    private UISprite healthSprite;
    private UILabel healthLabel;
    private UISprite hideSprite;
    private UILabel hideLabel;
    private static UpdateUIData _instance;
    public static UpdateUIData GetInstance() {
            if (_instance==null)
            {
                _instance = FindObjectOfType(typeof(UpdateUIData)) as UpdateUIData;
            }
        return _instance;
    }
	// Use this for initialization
	void Start () {
        bulletLabel = bulletGo.GetComponentInChildren<UILabel>();
        healthSprite = HealthGo.GetComponentInChildren<UISprite>();
        healthLabel = HealthGo.GetComponentInChildren<UILabel>();
        hideSprite = hideGo.GetComponentInChildren<UISprite>();
        hideLabel = hideGo.GetComponentInChildren<UILabel>();
        ChangeHideImage(false);
        ShowHalfHealth(false, 4);
	}
	
	// Update is called once per frame
	void Update () {
        bulletLabel.text = FightVsInfo.GetInstance().bulletNum.ToString();
        // Health fills against a maximum of 35, so 14 health gives 0.4.
        healthSprite.fillAmount = FightVsInfo.GetInstance().healthNumb / 35f;
        healthLabel.text = FightVsInfo.GetInstance().healthNumb.ToString();
        // Seconds are truncated, so 12.7 shows as 12S.
        hideLabel.text = ((int)FightVsInfo.GetInstance().hideTime).ToString()+"S";
        if (FightVsInfo.GetInstance().hideState&&FightVsInfo.GetInstance().hideTime>0) {
            FightVsInfo.GetInstance().hideTime -= Time.deltaTime;
            if (FightVsInfo.GetInstance().hideTime<=0)
            {
                // Clamped to 0 so the label never shows a negative time; the cloak texture is then
                // hidden, because the cloak flag is already false when ShowHide reads it.
                FightVsInfo.GetInstance().hideTime = 0;
                FightVsInfo.GetInstance().hideState = false;
                ChangeHideImage(false);
                demageShow.ShowHide();
            }
        }
	}

    public void ChangeHideImage(bool state) {
        if (state)
        {
            hideSprite.spriteName = "AR_yinshen2";
        }
        else {
            hideSprite.spriteName = "AR_yinshen1";
        }
    }

    public void ShowHalfHealth(bool state,int index) {
        // A negative index only toggles visibility and keeps the current texture; any other value
        // must be below glassTextures.Length, and Start's 4 needs at least five textures.
        if (index >= 0)
        {
            halfHealth.mainTexture = glassTextures[index];
        }
        halfHealth.enabled = state;
    }

    public void InitHideTexture() {
        demageShow.InitHideTexture();
    }
}
