/*
 * Registers this component as the receiver of the SDK's sign-in answers, which reach
 * UserExternalCall by name. Each answer is parsed into a dictionary and logged, either as a
 * success with the user ID or as a failure with its message.
 */
using UnityEngine;
using anysdk;
using System.Collections.Generic;

/// <summary>
/// 用户登录逻辑处理类
/// </summary>
public class AnySDKUserPlugin : MonoBehaviour
{
    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void Init()
    {
        //注册用户回调消息
        AnySDKUser.getInstance().setListener(this, "UserExternalCall");
    }

    private void UserExternalCall(string msg)
    {
        Debug.Log("UserExternalCall(" + msg + ")");
        Dictionary<string, string> dictionary = AnySDKUtil.stringToDictionary(msg);
        // Every code except kLoginSuccess, including cancel and network errors, takes the failure
        // branch. A missing "code" or "msg" key throws KeyNotFoundException.
        int state = System.Convert.ToInt32(dictionary["code"]);
        switch (state)
        {
            case (int)UserActionResultCode.kLoginSuccess:
                Debug.Log("登录成功 " + AnySDKUser.getInstance().getUserID());
                break;
            default:
                Debug.Log("登录失败 " + dictionary["msg"]);
                break;
        }
    }

    public void login()
    {
        AnySDKUser.getInstance().login();
    }

    public void pause()
    {
        AnySDKUser.getInstance().pause();
    }
}
