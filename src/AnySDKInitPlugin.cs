/*
 * Creates one shared instance on the first request and starts the SDK with the four static keys at
 * that moment. Later calls return the same object and do not start the SDK again.
 */
using anysdk;

namespace Tool { }
namespace Constant { }

/// <summary>
/// 初始化SDK, 只执行一次
/// </summary>
public class AnySDKInitPlugin
{
    private static AnySDKInitPlugin _instance;
    // The channel build fills in its own keys.
    public static string appKey = string.Empty;
    public static string appSecret = string.Empty;
    public static string privateKey = string.Empty;
    public static string oauthLoginServer = string.Empty;

    public static AnySDKInitPlugin getInstance()
    {
        if (_instance == null)
        {
            _instance = new AnySDKInitPlugin();
            // Keys assigned after the first getInstance call are never passed to the SDK.
            AnySDK.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);
        }
        return _instance;
    }
}
