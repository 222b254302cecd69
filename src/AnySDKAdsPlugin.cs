/*
 * Wraps the ads SDK for interstitial ads. A single component, either found in the scene or added
 * to the AnySDKControl object, registers AdsExternalCall as the ad callback listener in Init. The
 * callback sets a flag once an ad has been received, and Show only displays an interstitial while
 * that flag is set. So PreLoad must run, and its callback must arrive, before Show has any effect.
 * The other result codes are parsed and ignored.
 */
using UnityEngine;
using anysdk;
using System.Collections.Generic;

/// <summary>
/// 广告逻辑处理类
/// </summary>
public class AnySDKAdsPlugin : MonoBehaviour
{

    /// <summary>
    /// Only ever set to true, by the received-ad callback; nothing in this class resets it, so
    /// after one ad arrives every later Show call passes this check.
    /// </summary>
    private bool kAdsReceived = false;
    private static AnySDKAdsPlugin _instance = null;
    public static AnySDKAdsPlugin GetInstance()
    {
        if (_instance == null)
        {
            // Prefers an existing instance in the scene; otherwise the component is added to the
            // object that carries AnySDKControl, so that object must already exist for the lookup
            // to succeed.
            _instance = GameObject.FindObjectOfType<AnySDKAdsPlugin>();
            if (_instance == null)
            {
 
                _instance = GameObject.FindObjectOfType<AnySDKControl>().gameObject.AddComponent<AnySDKAdsPlugin>();
            }

        }
        return _instance;
    }
    private  AnySDKAds ads;


    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void Init()
    {
        //注册Ads回调消息
        AnySDKAds.getInstance().setListener(this, "AdsExternalCall");
        //创建Ads对象，后续所有的方法都使用这个对象    
        ads = new AnySDKAds();
    }

    private void AdsExternalCall(string msg)
    {
        Debug.Log("AdsExternalCall(" + msg + ")");

        // The SDK message is turned into key/value pairs, and the "code" entry holds an
        // AdsResultCode number; a missing or non-numeric code throws here before any case runs.
        Dictionary<string, string> dictionary = AnySDKUtil.stringToDictionary(msg);
        int state = System.Convert.ToInt32(dictionary["code"]);


        switch (state)
        {
            // 获取广告成功
            case (int)AdsResultCode.kAdsReceived:
                {
                    kAdsReceived = true;
                }
                break;
            // 显示结果
            case (int)AdsResultCode.kShowAdsResult:
                {
                }
                break;
            // 游戏中退出
            case (int)AdsResultCode.kPlayerClickAds:
                {
                }
                break;
            // 游戏内获取奖励
            case (int)AdsResultCode.kGameRecieveAwards:
                {
                }
                break;
            // 获取奖励失败（没有广告返回）
            case (int)AdsResultCode.kGameRecieveAwardsFailed:
                {
                }
                break;
            // 广告窗口关闭（通过X按钮关闭）
            case (int)AdsResultCode.kAdsWindowClose:
                {
                }
                break;
            // 获取广告失败
            case (int)AdsResultCode.kNetworkError:
                {
                }
                break;
            // 没有获取到广告
            case (int)AdsResultCode.kUnknowError:
                {
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Lazily creates the ads object so PreLoad and Show still work if Init has not run; when Init
    /// has run, its instance is reused.
    /// </summary>
    private AnySDKAds GetAds()
    {
        if (ads == null)
        {
            ads = new AnySDKAds();
        }
        return ads;
    }
    public void PreLoad()
    {
        if (GetAds().isAdTypeSupported(AdsType.AD_TYPE_INTERSTITIAL))
        {
            ads.preloadAds(AdsType.AD_TYPE_INTERSTITIAL, 1);//插屏广告
        }
    }
    public void Show()
    {
        // Both conditions must hold: the channel supports interstitials and an ad has been
        // reported as received by the callback.
        if (GetAds().isAdTypeSupported(AdsType.AD_TYPE_INTERSTITIAL) && kAdsReceived)
        {
            ads.showAds(AdsType.AD_TYPE_INTERSTITIAL, 1);//插屏广告
        }
    }

}
