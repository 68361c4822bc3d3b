/*
 * Bridges the game to ad, login and stage-report methods on the current Android activity.
 * InitUnLockSDKController must run first, since Instance is null until it creates the component on
 * a GameObject kept across scene loads. Each login or ad request logs, clears is_ShowResumeAds and
 * calls a named activity method with one string. AndroidLoginFinish and AndroidShowAdsResult
 * receive results as strings and set the flag again; a result of 3 passes 3 to addKeyAction.
 */
using UnityEngine;using System.Collections;using System;
public class UnLockSDKController : MonoBehaviour
{						
	private static UnLockSDKController _instance;
	
	//登录返回值
	public bool is_OnLinkLogin;
	//游戏次数
	public int CountPlayTimes;
	public const int UnLockAds_Type_1 = 1;
	public const string UnLockAds_Tag_1 = "20033_mission_end_interstitialspic";
	public const int UnLockAds_Type_2 = 2;
	public const string UnLockAds_Tag_2 = "20033_mission_end_interstitialsvideo";
	public const int UnLockAds_Type_3 = 3;
	public const string UnLockAds_Tag_3 = "20033_getkeys_rewardedvideo";
	public static string GAMENAME = "Race in Car";
	
	public static UnLockSDKController Instance
	{
		get{return _instance;}
	}
	
	
	public static void InitUnLockSDKController()
	{
		if( _instance == null )
		{
			GameObject gameObj = new GameObject("UnLockSDKController");
			// DontDestroyOnLoad keeps the object, and so Instance, valid after a new scene loads.
			GameObject.DontDestroyOnLoad(gameObj);
			_instance = gameObj.AddComponent<UnLockSDKController>();
		}
	}
	
	
	//调用无限广告联盟登录	type:0	游客登录	1	facebook
	public void CallOneLinkAdsLogin(string loginType)
	{
		Debug.Log("CallOneLinkAdsLogin,loginType：" + loginType);
		
		// Cleared before each native request; only the two Android result methods set it again.
		is_ShowResumeAds = false;
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		// loginType goes through unchecked, so values other than the 0 and 1 named above still
		// reach the activity.
		jo.Call("CallOneLinkAdsLogin", loginType);  
							
	}
	
	//调用解锁广cae--插页广告
	//AdsSkipped:跳过暂无广告	Refilled:观看完成按钮
	public void ShowIntAds(string tag , string showType)
	{
		Debug.Log("ShowIntAds,tag：" + tag + ",showType:" + showType);
		is_ShowResumeAds = false;
		// For example tag 20033_getkeys_rewardedvideo with showType Refilled gives
		// 20033_getkeys_rewardedvideo|Refilled; a bar inside either part would look the same as
		// the separator.
		string paramsStr = tag + "|" + showType;
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("CallIntAds", paramsStr);  
	}
	
	//调用解锁广告--视频广告
	//AdsSkipped:跳过暂无广告	Refilled:观看完成按钮
	public void ShowVideoAds(string tag , string showType)
	{
		Debug.Log("ShowIntAds,tag：" + tag + ",showType:" + showType);	
		is_ShowResumeAds = false;
		string paramsStr = tag + "|" + showType;
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("CallVideoAds", paramsStr);  	
	}
	
	//调用解锁广告--OfferWall广告
	//NoAdsFound:暂无广告		Refilled:任务完成		AdsSkipped:用户ICON按键退出
	public void ShowOfferWallAds(string tag , string showType)
	{
		Debug.Log("ShowOfferWallAds,tag：" + tag + ",showType:" + showType);	
		is_ShowResumeAds = false;
		string paramsStr = tag + "|" + showType;
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("CallOfferWallAds", paramsStr);  	
	}
	
	//调用解锁广告--RewardVideo广告
	//AdsSkipped:跳过暂无广告	Refilled:观看完成按钮
	public void ShowRewardVideoAds(string tag , string showType)
	{
		Debug.Log("ShowRewardVideoAds,tag：" + tag + ",showType:" + showType);	
		is_ShowResumeAds = false;
		string paramsStr = tag + "|" + showType;
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("CallRewardedVideoAds", paramsStr);  	
	}
	//调用解锁广告--报备统计关卡进入
	public void StartStageReport(string reportMsg)
	{
		Debug.Log("StartStageReport,reportMsg:" + reportMsg);
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		// Stage reports leave is_ShowResumeAds unchanged and send reportMsg as is, without
		// joining.
		jo.Call("StartStage", reportMsg);  
	}
	
	//调用解锁广告--报备通关关卡
	public void PassStageReport(string reportMsg)
	{
		Debug.Log("PassStageReport,reportMsg:" + reportMsg);
		using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("PassStage", reportMsg); 	
	}
	
	//登录成功返回-1:登录出错	0：开始登录	1：登录中	2：登录成功
	public void AndroidLoginFinish(string loginType)
	{
		Debug.Log("===>>AndroidLoginFinish,loginType:" + loginType);
		
		// Only 2 (logged in) marks the login done; an error or a login still under way leaves it
		// to be sent again.
		if (loginType == "2") is_OnLinkLogin = true;
		// Any login result, including an error, sets the flag back to true.
		is_ShowResumeAds = true;
	}
	
	
	//广告返回字段：type:类型 1：广告已跳过 不满足条件	2：获取广告内容失败	3：获取奖励
	public void AndroidShowAdsResult(string showType)
	{
		Debug.Log("===>>AndroidShowAdsResult,showType:" + showType);
		is_ShowResumeAds = true;
		// Convert.ToInt32 turns null into 0, which matches no case, and throws FormatException on
		// text that is not a whole number.
		int intShowType = Convert.ToInt32(showType);
		
		// Only 3 has an effect; 1 (skipped) and 2 (failed to load) fall through with nothing done.
		switch(intShowType)
		{
			case 3:
				//增加3个钥匙
				if( addKeyAction != null)
				{
					// The null check lets a reward arrive with no listener set and be dropped.
					addKeyAction(3);
				}
				break;
				
		}
		
	}
	
	
	public Action<int> addKeyAction;
	/// <summary>
	/// Starts true, so the flag reads true until the first request clears it.
	/// </summary>
	public bool is_ShowResumeAds=true;
	
				
	
}


public interface SaveByVideoInteface
{
 
    void Refilled();
    void RewardPlayer();
    void AdsSkipped();
    void NoAdsFound();
}
