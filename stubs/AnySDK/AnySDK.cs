// Stand-in for the ad/pay/sign-in SDK (namespace anysdk). Nothing leaves the machine: sign-in always succeeds,
// a payment always answers unpaid (kPayResultFail) unless a test's own call sets the next answer, and an ad is
// always received. Answers reach the listener on a later frame, as the phone's callbacks do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
	public enum UserActionResultCode { kLoginSuccess = 2, kLoginNetworkError, kLoginNoNeed, kLoginFail, kLoginCancel }
	public enum IAPChannelCode { kPayResultSucceed, kPayResultFail, kPayResultCancel, kPayResultNetworkError, kPayResultProductInfoReceived, kPayResultTimeOut = 30 }
	public enum AdsResultCode { kAdsReceived, kShowAdsResult, kPlayerClickAds, kGameRecieveAwards, kGameRecieveAwardsFailed, kAdsWindowClose, kNetworkError, kUnknowError }
	public enum AdsType { AD_TYPE_BANNER, AD_TYPE_FULLSCREEN, AD_TYPE_MOREAPP, AD_TYPE_OFFERWALL, AD_TYPE_REWARDED, AD_TYPE_INTERSTITIAL }

	public static class AnySDKUtil
	{
		/// <summary>Writes an answer as "code=N&msg=text" with escaped values.</summary>
		public static string Answer(int code, string msg)
		{
			return "code=" + code + "&msg=" + Uri.EscapeDataString(msg);
		}

		public static Dictionary<string, string> stringToDictionary(string s)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string pair in s.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) d[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
			return d;
		}

		internal static void Reply(MonoBehaviour listener, string method, int code, string msg)
		{
			if (listener == null) return;
			string answer = Answer(code, msg);
			Engine.NextFrame(delegate { if (listener != null) listener.SendMessage(method, answer); });
		}
	}

	public class AnySDK
	{
		static AnySDK instance;
		public bool initialised;
		public static AnySDK getInstance() { return instance ?? (instance = new AnySDK()); }
		/// <summary>
		/// The four keys are ignored and only the initialised flag is set, unlike the real SDK,
		/// which initialises with them.
		/// </summary>
		public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer) { initialised = true; Debug.Log("[SDK] init"); }
		public string getCustomParam() { return string.Empty; }
	}

	public class AnySDKUser
	{
		static AnySDKUser instance;
		MonoBehaviour listener;
		string method;
		bool logined;
		public bool paused;
		public static AnySDKUser getInstance() { return instance ?? (instance = new AnySDKUser()); }
		public void setListener(MonoBehaviour target, string functionName) { listener = target; method = functionName; }
		public void login()
		{
			logined = true;
			Debug.Log("[SDK] signed in");
			AnySDKUtil.Reply(listener, method, (int)UserActionResultCode.kLoginSuccess, "login success");
		}
		public bool isLogined() { return logined; }
		public string getUserID() { return logined ? "local-player" : string.Empty; }
		public void pause() { paused = true; Debug.Log("[SDK] pause"); }
	}

	public class AnySDKIAP
	{
		static AnySDKIAP instance;
		MonoBehaviour listener;
		string method;
		int orders;
		bool payNext;
		public static AnySDKIAP getInstance() { return instance ?? (instance = new AnySDKIAP()); }
		public void setListener(MonoBehaviour target, string functionName) { listener = target; method = functionName; }

		/// <summary>For tests only: the next payment answers paid.</summary>
		public void SucceedNextPaymentForTest() { payNext = true; }

		public void payForProduct(Dictionary<string, string> info, string pluginId)
		{
			orders++;
			IAPChannelCode code = payNext ? IAPChannelCode.kPayResultSucceed : IAPChannelCode.kPayResultFail;
			payNext = false;
			Debug.Log("[SDK] pay " + info["Product_Id"] + ": " + code);
			AnySDKUtil.Reply(listener, method, (int)code, code == IAPChannelCode.kPayResultSucceed ? "paid" : "not paid");
		}
		public string getOrderId(string pluginId) { return "order-" + orders; }
	}

	public class AnySDKAds
	{
		static AnySDKAds instance;
		static MonoBehaviour listener;
		static string method;
		public static int shown;
		public static AnySDKAds getInstance() { return instance ?? (instance = new AnySDKAds()); }
		public void setListener(MonoBehaviour target, string functionName) { listener = target; method = functionName; }
		public bool isAdTypeSupported(AdsType type) { return type == AdsType.AD_TYPE_INTERSTITIAL; }
		public void preloadAds(AdsType type, int index) { AnySDKUtil.Reply(listener, method, (int)AdsResultCode.kAdsReceived, "ad received"); }
		public void showAds(AdsType type, int index)
		{
			shown++;
			Debug.Log("[SDK] ad shown");
			AnySDKUtil.Reply(listener, method, (int)AdsResultCode.kShowAdsResult, "ad shown");
		}
	}
}
