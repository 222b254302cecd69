/*
 * Shows the player's diamond count and starts a purchase: Buy turns a one-based pack number into
 * the zero-based index passed to AnySDKControl.Pay, so pack 3 becomes Pay(2).
 */
using UnityEngine;

public class BuyCtrl : MonoBehaviour {//购买钻石界面控制
    public static BuyCtrl Instance;
    public GameObject buyFailTile;
    public GameObject buyFailLabel;
    public UILabel currentDiamonds;
    void Start()
    {
        Instance = this;
        currentDiamonds.text ="Current Diamonds:"+ transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
    }
    void OnClick()
    {
        // The "charge" button hides the failure notice and sets the shop's item_sence_number to 2.
        if (gameObject.name == "charge")
        {
            buyFailTile.SetActive(false);
            buyFailLabel.SetActive(false);
            GameObject.FindGameObjectWithTag("shop").GetComponent<handle_sence>().item_sence_number = 2;
        }
    }

    public void Buy(int index) {
        currentDiamonds.text = "当前钻石：" + transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
        AnySDKControl.GetInstance().Pay(index - 1);
    }
}
