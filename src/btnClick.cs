/*
 * Handles clicks on many menu buttons and picks the action by the clicked object's name: lock
 * hints, pause, reward collection, privilege and info page switches, a store link, and the
 * weapon-recommendation pages reached through the object tagged "lost". Every click first runs
 * Charge, which starts a diamond purchase only for objects tagged "buy". The name checks are
 * separate ifs, but they test distinct exact strings, so a click matches at most one.
 */
using UnityEngine;

public class BtnClick : MonoBehaviour {
    public GameObject Setground;
    public GameObject InfoGround;
    
    public GameObject Hint;
    void Charge()
    {
        if (gameObject.tag == "buy")
        {
            // The pack number is the text after the first 'e' and before any second one, so a name
            // such as "charge3" gives 3, which BuyCtrl.Buy pays as index 2; a part that is not a
            // number throws.
            int index = int.Parse(gameObject.name.Split('e')[1]);
            // The BuyCtrl must sit on this button's direct parent.
            BuyCtrl buyCtrl = transform.parent.GetComponent<BuyCtrl>();
            buyCtrl.Buy(index);    
        }
    }
    void CloseHint()
    {
            Hint.SetActive(false);
            
    }
    void OnClick()
    {
        Charge();
        if (gameObject.name == "lock1")
        {
            // Cancelling first restarts the 3-second timer, so a repeated click keeps the hint up
            // for a full 3 seconds from the latest click.
            CancelInvoke("CloseHint");
            Invoke("CloseHint", 3);
            Hint.SetActive(true);
            // All three locks share one hint, moved to its own height for each: 60, 10 or -50.
            Hint.transform.localPosition = new Vector3(-50, 60, 0);
        }
        if (gameObject.name == "lock2")
        {
            
            CancelInvoke("CloseHint");
            Invoke("CloseHint", 3);
            Hint.SetActive(true);
            Hint.transform.localPosition = new Vector3(-50, 10, 0);
        }
        if (gameObject.name == "lock3")
        {
            CancelInvoke("CloseHint");
            Invoke("CloseHint", 3);
            Hint.SetActive(true);
            Hint.transform.localPosition = new Vector3(-50, -50, 0);
        }
        if (gameObject.name == "pause")
        {
            // Pausing restores the story music, hides the gun-insert panel, closes the AR camera
            // and hands the pause to AnySDKControl.
            GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Play();
            SDKController.GetInstance().gunInsertShow.SetActive(false);
            GameObject.FindGameObjectWithTag("ArCam").GetComponent<deviceCam>().CloseArCam();
            AnySDKControl.GetInstance().Pause();
        }

        // The panel is hidden only when SDKController's init value is 0.
        if (gameObject.name =="BackInsertGunBtn" && SDKController.GetInstance().GetInitValue() == 0) {
            SDKController.GetInstance().gunInsertShow.SetActive(false);
        }
        //领取奖励
        if (gameObject.name == "GetBonusSprite")
        {
            LoginReward.Instance.GetBonus();
        }
      
        //进入特权界面按钮
        if(gameObject.name=="InfoBtn")
        {
            Setground.SetActive(false);
            InfoGround.SetActive(true);
        }
        if(gameObject.name=="InfoBackBtn")
        {
            InfoGround.SetActive(false);
            Setground.SetActive(true);
        }
        //跳转到天猫商店页面
        if (gameObject.name == "BuyHardware")
        {
            Application.OpenURL("http://detail.tmall.com/item.htm?spm=0.0.0.0.wcIJ70&id=39987059567");
        }
        //返回推荐枪械页面
        if (gameObject.name == "backBuyHardware")
        {
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().hardwarePage.SetActive(false);
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().ShowWeapon(
                GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId);

        }
        //购物推荐购买按钮
        if (gameObject.name == "BuyGun")
        {
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().BuyRecommendWeapon();
        }
        //购物推荐开枪成功返回大厅
        if (gameObject.name == "backRecommendBuySuccess")
        {
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().buySuccessPage.SetActive(false);
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().lostPage.SetActive(true);

            // Both returns to the lobby restore the lost page and then report the level with
            // false.
            FightReport.Instance.ReportLevel(false);
        }
        //直接购物返回大厅
        if (gameObject.name == "backBuyGun")
        {
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().buyGunPage.SetActive(false);
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().lostPage.SetActive(true);

            FightReport.Instance.ReportLevel(false);
        }
        //从特权购物界面返回上一级界面
        if (gameObject.name == "backBuyGunPage")
        {
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().chargePage.SetActive(false);
            GameObject.FindGameObjectWithTag("lost").GetComponent<WeaponRecommend>().ShowWeapon(
                GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId);
        }
        //特权页面从地图返回游戏界面
        if (gameObject.name == "BackPrivilegeBtn")
        {
            // "BackPrivilegeBtn" and "backPrivilegeBtn" differ only by case and are separate
            // handlers: this one closes the privilege page, and the lower-case one returns to that
            // page from the charge page.
            LoginReward.Instance.ShowBtn();
            LoginReward.Instance.privilegePage.SetActive(false);
        }
        //特权购物按钮
        if (gameObject.name == "BuyPrivilegeBtn")
        {
            WeaponPrivilege.Instance.BuyPrivilegeWeapon();
        }
        //特权购买成功返回大厅
        if (gameObject.name == "buySuccessBackBtn")
        {
            LoginReward.Instance.ShowBtn();
            LoginReward.Instance.buySuccessPage.SetActive(false);
        }
        //从特权购物界面返回上一级界面
        if (gameObject.name == "backPrivilegeBtn")
        {
            LoginReward.Instance.chargePage.SetActive(false);
            LoginReward.Instance.privilegePage.SetActive(true);
        }
    }
}
