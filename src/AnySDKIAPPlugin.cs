/*
 * Handles diamond purchases through the AnySDK payment plugin. Init registers IAPExternalCall as
 * the payment callback and fills three parallel arrays indexed by product number. payForProduct
 * builds the order from one index and stores that index in the static idIndex. On a success
 * callback, the stored index selects the product ID, and OnBuySuccess adds the matching diamonds
 * to the root SaveLoad component, refreshes two labels and saves the total. Failure, cancel,
 * network error and timeout reset idIndex to -1.
 */
using UnityEngine;
using anysdk;
using System;
using System.Collections.Generic;
/// <summary>
/// 应用插件支付代码
/// </summary>
public class AnySDKIAPPlugin : MonoBehaviour
{
    public GameObject buyLoading;
    public GameObject buyLoadBG;
    public UILabel currentDiamonds;
    public UILabel currentDiamonds2;
    /// <summary>
    /// Index of the product being paid for, or -1 when none; the success callback reads the product
    /// from here rather than from the message.
    /// </summary>
    public static int idIndex = -1;
    private string[] productPrices;//产品价格
    private string[] productNames;//产品名称
    private string[] productIds;//产品ID
    IntPtr listenerIAP;//支付监听器

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void Init()
    {
        //注册支付回调消息
        AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
        // Parallel arrays where the same position describes one product, e.g. index 2 is price
        // "24", name "300 Diamonds" and the matching 300 ID, so all three must keep the same
        // length and order.
        productPrices = new string[] { "6", "12", "24", "60", "84" };
        productNames = new string[] { "20 Diamonds", "50 Diamonds", "300 Diamonds", "800 Diamonds", "1500 Diamonds" };
        productIds = new string[] { "com.talrato.steelwarrior.20", "com.talrato.steelwarrior.50", "com.talrato.steelwarrior.300", "com.talrato.steelwarrior.800", "com.talrato.steelwarrior.1500" };
    }
    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="msg"></param>
    private void IAPExternalCall(string msg)//java 回调IAP
    {

        Debug.Log("IAPExternalCall(" + msg + ")");

        Dictionary<string, string> dictionary = AnySDKUtil.stringToDictionary(msg);
        int state = System.Convert.ToInt32(dictionary["code"]);
        string result = dictionary["msg"];

        switch (state)
        {
            case (int)IAPChannelCode.kPayResultSucceed:
                Debug.Log("支付结果返回" + result);
                // Relies on the index stored by payForProduct; this case does not reset idIndex,
                // so it keeps the last paid index.
                OnBuySuccess(productIds[AnySDKIAPPlugin.idIndex]);
                break;
            case (int)IAPChannelCode.kPayResultFail:
                idIndex = -1;
                break;
            case (int)IAPChannelCode.kPayResultCancel:
                idIndex = -1;
                break;
            case (int)IAPChannelCode.kPayResultNetworkError:
                idIndex = -1;
                break;
            case (int)IAPChannelCode.kPayResultTimeOut:
                idIndex = -1;
                break;
            case (int)IAPChannelCode.kPayResultProductInfoReceived:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Asks the SDK for an order ID with an empty argument and only logs the result.
    /// </summary>
    private void getOrderId()
    {
        string des = AnySDKIAP.getInstance().getOrderId("");
        Debug.Log("AnySDK@ getOrder id " + des);

    }
    private void OnBuySuccess(string des)
    {
        // The diamond amount is chosen by the product ID string, e.g. the ID at index 3 adds 800;
        // an unmatched ID adds nothing, but the labels and save below still run.
        switch (des)
        {
            case "com.talrato.steelwarrior.20":
                transform.root.GetComponent<SaveLoad>().diamond_number += 20;
                break;
            case "com.talrato.steelwarrior.50":
                transform.root.GetComponent<SaveLoad>().diamond_number += 50;
                break;
            case "com.talrato.steelwarrior.300":
                transform.root.GetComponent<SaveLoad>().diamond_number += 300;
                break;
            case "com.talrato.steelwarrior.800":
                transform.root.GetComponent<SaveLoad>().diamond_number += 800;
                break;
            case "com.talrato.steelwarrior.1500":
                transform.root.GetComponent<SaveLoad>().diamond_number += 1500;
                break;
        }

        currentDiamonds.text = "Current Diamonds:" + transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
        currentDiamonds2.text = "Current Diamonds:" + transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
        // Writes the new total under "diamond_number" straight away, together with "BuySerial" set
        // to "0".
        PlayerPrefs.SetInt("diamond_number", transform.root.GetComponent<SaveLoad>().diamond_number);
        PlayerPrefs.SetString("BuySerial", "0");
    }

    /// <summary>
    /// 调用支付
    /// </summary>
    /// <param name="index">道具ID</param>
    public void payForProduct(int index)
    {
        Dictionary<string, string> info = new Dictionary<string, string>();
        // index must be 0 to 4 to match the arrays filled in Init; the product ID is sent both as
        // Product_Id and as the EXT field.
        info.Add("Product_Price", productPrices[index]);//价格
        info.Add("Product_Id", productIds[index]);//渠道产品ID
        info.Add("Product_Name", productNames[index]);//渠道产品名称
        info.Add("Server_Id", "1");//服务器编号
        info.Add("Product_Count", "1");
        info.Add("Role_Id", "1");//角色ID
        info.Add("Role_Name", "1");//角色名
        info.Add("Role_Grade", "1");
        info.Add("Role_Balance", "1");
        info.Add("EXT", productIds[index]);
        AnySDKIAP.getInstance().payForProduct(info, "");
        // Recorded after the request is sent; the success callback uses it to find which product
        // was bought.
        idIndex = index;
    }

}
