/*
 * Central MonoBehaviour that starts the AnySDK plugins and routes game requests to them. Start
 * initialises the SDK once per process through the static iLoaded flag, then calls Init on the
 * user, payment and ads plugins every time a control starts. Login, Pay, Pause and Exit act only
 * on Android, and Pay requests a login first when no user is logged in. Ad preloading is
 * randomised, and showing is handed straight to the ads plugin.
 */
using UnityEngine;
using anysdk;
using Tool;
using Constant;

public class AnySDKControl : MonoBehaviour
{


    private string customParam = string.Empty;//扩展参数
    /// <summary>
    /// Static so the one-time SDK setup in Start is skipped when another control instance starts
    /// later in the same process.
    /// </summary>
    public static bool iLoaded = false;
    private AnySDKInitPlugin anySdkInit;
    public AnySDKUserPlugin userPlugin;
    public AnySDKIAPPlugin iapPlugin;
    private AnySDKAdsPlugin adsPlugin;
    private static AnySDKControl _instance;
    /// <summary>
    /// 取得本脚本实例
    /// </summary>
    /// <returns></returns>
    public static AnySDKControl GetInstance()
    {
        if (_instance == null)
        {
            // Falls back to any control already in the scene, and only then creates a new object
            // named "AnySdk" carrying a fresh control.
            _instance = GameObject.FindObjectOfType<AnySDKControl>();
            if (_instance == null)
            {
                GameObject go = new GameObject("AnySdk");
                _instance = go.AddComponent<AnySDKControl>();
            }
        }
        return _instance;
    }

    /// <summary>
    /// 游戏开始初始化anysdk
    /// </summary>
    void Start()
    {
        _instance = this;
        // Plugins assigned in the inspector take priority; otherwise the components on this same
        // object are used.
        userPlugin = userPlugin == null ? GetComponent<AnySDKUserPlugin>() : userPlugin;
        iapPlugin = iapPlugin == null ? GetComponent<AnySDKIAPPlugin>() : iapPlugin;
        adsPlugin = adsPlugin == null ? AnySDKAdsPlugin.GetInstance() : adsPlugin;
        if (!iLoaded)
        {
            Debug.Log("Init AnySdk");
            iLoaded = true;
            AnySDKInitPlugin.getInstance();
            customParam = AnySDK.getInstance().getCustomParam();
        }
        userPlugin.Init();
        iapPlugin.Init();
        adsPlugin.Init();

    }

    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            Exit();
        }
    }


    /// <summary>
    /// 登 陆
    /// </summary>
    public void Login()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            userPlugin.login();
        }
    }

    public void Pay(int index)
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            if (AnySDKUser.getInstance().isLogined())
            {
                iapPlugin.payForProduct(index);
            }
            else
            {
                // When not logged in, this starts a login instead and this purchase is not made;
                // Pay has to be called again after login succeeds.
                this.Login();
            }
        }


    }

    public void Pause()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            userPlugin.pause();
        }
    }

    public void Exit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            SDKController.GetInstance().getJavaObject().Call("ClickReturn");

        }

    }

    //广告：
    public void PreloadAds()
    {
        // Preload chance is 0.5 normally and 1 when the SDK controller's debug value is positive.
        // Random.value lies in [0,1], so for example rd = 0.73 skips preloading at 0.5 but
        // preloads at 1.
        float pro = 0.5f;
        if (SDKController.GetInstance().GetDebugValue() > 0)
        {
            pro = 1;
        }
        float rd = UnityEngine.Random.value;
        if (rd <= pro)
        {
            adsPlugin.PreLoad();
        }
    }

    public void ShowAds()
    {
        adsPlugin.Show();
    }

}
