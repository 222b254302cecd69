/*
 * Routes OnClick messages by the clicked object's name: each name maps to one action that opens a
 * fixed web page, switches the root UpdateNUI scene, starts device setup, or forwards reload and
 * fire commands to the SDKController cached in Start.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {
    private SDKController sdkCtrl;
    public deviceCam multiCamera;
	// Use this for initialization
	void Start () {
        // The SDKController is looked up on the root of this hierarchy, so these buttons must sit
        // under the object that carries it; sdkCtrl is usable only after Start has run.
        sdkCtrl = transform.root.GetComponent<SDKController>();	
	}

    void OnClick() {
        DispatchClickAction();
    }

    private void DispatchClickAction() {
        switch(gameObject.name) {
            case "buygun": Application.OpenURL("http://detail.tmall.com/item.htm?spm=0.0.0.0.wcIJ70&id=39987059567");break;
            case "startVs":
                // Stops the story music, enters the versus scene and resets ammo, health and cloak
                // through FightVsInfo before play begins.
                GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Stop();
                transform.root.GetComponent<UpdateNUI>().current_sence = game_sence.fightVs;
                FightVsInfo.GetInstance().InitFightVsInfo();
                break;
            case "multi":
                sdkCtrl.DeviceInitialise();
                transform.root.GetComponent<UpdateNUI>().current_sence = game_sence.multi;
                break;
            case "start":
                sdkCtrl.DeviceInitialise();
                break;
            case "vsReturn":
                SDKController.GetInstance().gunInsertShow.SetActive(false);
                GameObject.FindGameObjectWithTag("ArCam").GetComponent<deviceCam>().CloseArCam();
                transform.root.GetComponent<UpdateNUI>().current_sence = game_sence.multi;
                break;
            case "changeBullet":
                sdkCtrl.ResetBullet();
                break;
            case "changeFight":
                sdkCtrl.Shoot();
                break;
            // Any name not listed, and "start_game", does nothing.
            case "start_game": break;
        }
    }
}
