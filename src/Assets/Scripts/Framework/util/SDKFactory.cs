/*
 * Forwards game requests to Android-side Java code through Unity's Java bridge. Callers pick an
 * SDKTYPE and call GetFunction on the shared instance. The switch there routes to a private method
 * that logs a trace line and passes a fixed Java method name to AndroidPlugin, plus the string
 * parameter for some types. AndroidPlugin resolves the helper class com.alvara.helper.U3dPlugin
 * and invokes the named method, catching and logging any failure. A few entries only log and make
 * no native call.
 */
using System;
using UnityEngine;
public class SDKFactory
{
    /// <summary>
    /// Selects the call style in AndroidPlugin: false calls a static method on the helper class,
    /// true calls an instance method on its currentActivity object. It is only ever false here, so
    /// the static branch runs.
    /// </summary>
    private static bool bIsPlugin=false;
    /// <summary>
    /// Each member has an explicit number, so its integer value stays fixed even if members are
    /// reordered or new ones are inserted.
    /// </summary>
    public enum SDKTYPE//SDK统一接口命名
    {
        PLATFORMTYPE=0,
        BILLING=1,
        OTHERBILLING=2,
        RESTORE=3,
        NOTICE=4,
        NOTICESTATE=5,
        CONVERT=6,
        POPAD=7,
        BANNERAD=8,
        CLOSEBANNERAD=9,
        GETVIDEOAD=10,
        PLAYVIDEOAD=11,
        YUMIDEBUG=12,
        MUTE=13,
        EVENT=14,  
        EXITAPP=15,
        ISNOTICEBTN=16,
        ISCONVERTBTN=17,
        LOGIN=18,
        LOGINOUT=19,
        FACEBOOKSHARECIRCLE=20,
        FACEBOOKSHARECIRCLEVIDEO=21,
        GETFRIEND=22,
        ADDFRIEND=23,
        CANCEL=24,
        TestAndroid=25,
        GameCenterUploadTheScore = 26,
        GameCenterCall=27,
        LanguageType=28,
        IOS_PushPlat=29,
        PromoteHT = 30,
        GetOrder = 31,
        LogEventFlyer=32,
        GooglePlay_ShowAchievement=33,
        GooglePlay_IncrementAchievement=34,
        GooglePlay_UnLockAchievement=35,
        GooglePlay_Leaderboards=36,
        GooglePlay_LeaderboardsScore=37,
		BILLINGPRICE=38,
		CHECKHUAWEIBILLING=39,
    }

    /// <summary>
    /// Created on the first Instance call and returned on every later one.
    /// </summary>
    private static SDKFactory Singleton = null;

    public static SDKFactory Instance()
    {
        if (null == Singleton)
        {
            Singleton = new SDKFactory();
        }
        
        return Singleton;
    }


    /// <summary>
    /// SDKFactory does not derive from MonoBehaviour, so Unity never calls this on its own; it runs
    /// only when invoked directly.
    /// </summary>
    public void Awake()
    {    
         AlvaraLogger.LogError("SDKFactory awake");
    }


    /// <summary>
    /// funcName must match a Java method name exactly, and obj becomes that call's argument list,
    /// so AndroidPlugin("Android_Billing", id) calls Android_Billing with one string argument.
    /// Exceptions thrown inside either branch are caught and logged, not rethrown.
    /// </summary>
    public static void AndroidPlugin(string funcName, params object[] obj)//funcName 方法名称
    {
        if (!bIsPlugin)
        {
            try
            {
				AndroidJavaClass jclass = new AndroidJavaClass("com.alvara.helper.U3dPlugin");///文件名.类  反射机制调用类中的方法
                if (null != jclass)
                {
                    // The void overload discards any Java return value, so queries such as
                    // GetPlatformType or GetMute get no answer back through this path.
                    jclass.CallStatic(funcName, obj);
                }
            }
            catch (Exception e)
            {  
                AlvaraLogger.LogError("Unity Call Android: " + e.Message);
            }
        }
        else
        {
            try
            {                                                                                           
				AndroidJavaClass jclass = new AndroidJavaClass("com.alvara.helper.U3dPlugin");//使用信用SDK插件
                // In this branch the named method must exist on the object held in the class's
                // static currentActivity field, not as a static method.
                AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call(funcName, obj);
            }
            catch (Exception e)
            {
                Debug.LogError("error:" + e.ToString());
            }
        }
    }

    // 调用插件方法
    //此处是接收哪个方法要求调用的外用接口
    public void GetFunction(SDKTYPE sdktype,string strParam = null)//调用的接口和接口参数
    {
        // Cases that check strParam for null skip the call silently when it is missing. The
        // Facebook share cases and GameCenterUploadTheScore pass it on even when null. Values with
        // no case, such as TestAndroid, do nothing.
        switch (sdktype)
        {
            case SDKTYPE.PLATFORMTYPE:
                GetPlatformType();
                break;

            case SDKTYPE.BILLINGPRICE:
                BillingPrice();
                break;

            case SDKTYPE.CHECKHUAWEIBILLING:
                CheckHuaWeiBilling();
                break;

            case SDKTYPE.BILLING:
                if (null != strParam)
                    Billing(strParam);
                break;

            case SDKTYPE.OTHERBILLING:
                if (null != strParam)
                    OtherBilling(strParam);
                break;

            case SDKTYPE.RESTORE:
                Restore();
                break;

            case SDKTYPE.NOTICE:
                Notice();
                break;

            case SDKTYPE.NOTICESTATE:
                NoticeState();
                break;

            case SDKTYPE.CONVERT:
                if (null != strParam)
                    ConvertCode(strParam);
                break;

            case SDKTYPE.POPAD:
                PopAD();
                break;

            case SDKTYPE.BANNERAD:
                BannerAD();
                break;

            case SDKTYPE.CLOSEBANNERAD:
                CloseBannerAD();
                break;

            case SDKTYPE.GETVIDEOAD:
                GetVideoAD();
                break;

            case SDKTYPE.PLAYVIDEOAD:
                PlayVideoAD();
                break;

            case SDKTYPE.YUMIDEBUG:
                YuMiDebug();
                break;

            case SDKTYPE.MUTE:
                GetMute();
                break;

            case SDKTYPE.EVENT:
                if (null != strParam)
                {
                    EventStatistics(strParam);
                }
                break;

            case SDKTYPE.EXITAPP:
                ExitApp();
                break;

            case SDKTYPE.ISNOTICEBTN:
                ISNoticeButton();
                break;

            case SDKTYPE.ISCONVERTBTN:
                ISConvertButton();
                break;

            case SDKTYPE.LOGIN:
                Login();
                break;

            case SDKTYPE.LOGINOUT:
                LoginOut();
                break;

            case SDKTYPE.FACEBOOKSHARECIRCLE:
                ShareCircle(strParam);
                break;

            case SDKTYPE.FACEBOOKSHARECIRCLEVIDEO:
                ShareCircleVideo(strParam);
                break;

            case SDKTYPE.GETFRIEND:
                GetFriends();
                break;

            case SDKTYPE.ADDFRIEND:
                AddFriends();
                break;

            case SDKTYPE.CANCEL:
                Cancel();
                break;

            case SDKTYPE.GameCenterUploadTheScore://上传分数
                GameCenterUploadTheScore(strParam);
                break;
            case SDKTYPE.GameCenterCall:
                GameCenterCall();//打开gameCenter静态ui界面
                break;

            case SDKTYPE.LanguageType:
                LanguageTypeCall();
                break;

            case SDKTYPE.IOS_PushPlat:
                PushPlat();
                break;

            case SDKTYPE.PromoteHT:
                 PromoteHT();
                 break;
             case SDKTYPE.GetOrder:
                 GetBillingOrder();
                 break;
             case SDKTYPE.LogEventFlyer:
                 LogEventFlyer();
                 break;
            case SDKTYPE.GooglePlay_ShowAchievement:
                GetShowAchievement();
                break;
            case SDKTYPE.GooglePlay_IncrementAchievement:
                if (null != strParam)
                 
                    GetIncrementAchievement(strParam);
                break;

            case SDKTYPE.GooglePlay_UnLockAchievement:
                if (null != strParam)
                    GetUnLockAchievement(strParam);
                break;

            case SDKTYPE.GooglePlay_Leaderboards:
                if(null!=strParam)//打开排行榜单独id
                    GetLeaderboards(strParam);
                break;

            case SDKTYPE.GooglePlay_LeaderboardsScore:
                if (null != strParam)//提交分数
                    GetLeaderboardsScore(strParam);
                break;

        }
    }

    //GooglePlay_Leaderboards
    private  void GetLeaderboards(string strParam)
    {
        // The leaderboard id in strParam becomes the single argument of Android_ShowLeaderboards.
        AlvaraLogger.LogError("-----Unity Call GetLeaderboards ---");
        AndroidPlugin("Android_ShowLeaderboards", strParam);
    }
   
    public void GetLeaderboardsScore(string strParam)//GooglePlay_LeaderboardsScore
    {
        AlvaraLogger.LogError("-----Unity Call GetLeaderboardsScore ------");
        // strParam is forwarded unchanged as the only argument of Android_CommitScore; the string
        // is not checked or parsed here.
        AndroidPlugin("Android_CommitScore", strParam);
    }

    //GooglePlay_ShowAchievement
    private void GetShowAchievement()
    {
        AlvaraLogger.LogError("Unity Call GetShow Achievement");

        // No argument list is given, so the Java method is invoked with zero arguments.
        AndroidPlugin("Android_ShowAchievement");
    }


    //GooglePlay_IncrementAchievement
    private void GetIncrementAchievement(string strParam)
    {
        AlvaraLogger.LogError( "Unity Call GetIncrementAchievement()");

        // As with the leaderboard calls, strParam reaches Java as one string argument and is not
        // parsed here.
        AndroidPlugin("Android_IncrementAchievement", strParam);
    }

    //GooglePlay_UnlockAchievement
    private void GetUnLockAchievement(string strParam)
    {
        AlvaraLogger.LogError("Unity Call GetUnLockAchievement");

        AndroidPlugin("Android_UnLockAchievement", strParam);
    }


	private void LogEventFlyer()
	{
		
	}



	private void GetBillingOrder()
	{


		AlvaraLogger.LogError("---------------GetBillingOrder():" );

		try
		{
			// AndroidPlugin catches its own failures, so the OK line is logged after the call
			// returns even when the native call failed.
			AndroidPlugin("Android_GetBillingOrder");
			AlvaraLogger.LogError("OK  Android_GetBillingOrder");
		}
		catch(Exception e)
		{
			AlvaraLogger.LogError("Unity Call ANDROID: "+ e.Message);
		}

	}



    private void PromoteHT()
    {
        AlvaraLogger.LogError("---------------PromoteHT():" );

        try
        {
            // Same pattern: the OK trace follows whether or not Android_ShowRecommend succeeded.
            AndroidPlugin("Android_ShowRecommend");
            AlvaraLogger.LogError("OK  Android_ShowRecommend");
        }
        catch (Exception e)
        {
            AlvaraLogger.LogError("Unity Call ANDROID: " + e.Message);
        }
    }
    /// <summary>
    /// Like the three methods below it, this only logs a trace line and makes no native call.
    /// </summary>
    private void PushPlat()
    {
        AlvaraLogger.LogError("---------------IOS_PushPlat():");
    }

    private void LanguageTypeCall()
    {
        AlvaraLogger.LogError("---------------IOS_LanguageType():");
    }

    private void GameCenterCall()
    {
        AlvaraLogger.LogError("---------------IOS_GameCenterCall():");
    }
    private void GameCenterUploadTheScore(string strID)
    {
        // strID appears only in the log line.
        AlvaraLogger.LogError("---------------GameCenterUploadTheScore():" + strID);
    }

    private void GetPlatformType()
    {
        AlvaraLogger.LogError("Unity Call Android GetPlatformType");
        try {
            AlvaraLogger.LogError("GetPlatformType");
                AndroidPlugin("Android_GetPlatformType");    
        }
        catch (Exception e)
        {
           AlvaraLogger.LogError("Unity Call WP8: " + e.Message);
            
        }
    }

	/// <summary>
	/// 获取计费价格
	/// </summary>
	private void BillingPrice()
	{
		AlvaraLogger.LogError("---------------Unity Call Android_Billing():");
		// Takes no item id, unlike Billing and OtherBilling.
		AndroidPlugin("Android_BillingPrice");
	}


    // 检查华为计费
	private void CheckHuaWeiBilling()
	{
		AlvaraLogger.LogError("---------------Unity Call Android_CheckHuaWeiBilling():");
		AndroidPlugin("Android_CheckHuaWeiBilling");
	}





    // 计费
    private void Billing(string strID)
    {

        // GetFunction only reaches this with a non-null strID, which is forwarded unchanged as the
        // Java call's one argument.
        AlvaraLogger.LogError("---------------Unity Call Android_Billing():" + strID);

        //使用计费插件
        AndroidPlugin("Android_Billing", strID);
    }
    // 小额计费
    private void OtherBilling(string strID)
    {
        AlvaraLogger.LogError("---------------Unity Call Android_Billing():" + strID);
        // Same flow as Billing, but targets Android_OtherBilling.
        AndroidPlugin("Android_OtherBilling", strID);
    }

    // 恢复购买
    private void Restore()
    {
        AlvaraLogger.LogError("Unity Call Android Restore");
        AndroidPlugin("Android_Restore");
    }
    // 渠道公告
    private void Notice()
    {
        AlvaraLogger.LogError("Unity Call Android Notice");

        AndroidPlugin("Android_Notice");
    }

	// 渠道公告状态
	private void NoticeState()
	{
        AlvaraLogger.LogError("Unity Call Android Notice");

		AndroidPlugin("Android_NoticeState");
	}

    // 渠道兑换码
    private void ConvertCode(string strCode)
    {
        AlvaraLogger.LogError("Unity Call Android ConvertCode");
        // strCode is passed through unchanged as the Java call's single argument.
        AndroidPlugin("Android_ConvertCode", strCode);
    }

    // Banner广告
    private void BannerAD()
    {
        AlvaraLogger.LogError("Unity Call Android BannerAD");

        AndroidPlugin("Android_BannerAD");
    }
    // 关闭Banner广告
    private void CloseBannerAD()
    {
        AlvaraLogger.LogError("Unity Call Android BannerAD Close");
        // Android_CloseBannerAD and Android_BannerAD are separate calls; no banner state is kept
        // on this side.
        AndroidPlugin("Android_CloseBannerAD");
    }
    // 弹窗广告
    private void PopAD()
    {
        AlvaraLogger.LogError("Unity Call Android PopAD");
        AndroidPlugin("Android_PopAD");
    }
    //视频广告获取
    private void GetVideoAD()
    {
        AlvaraLogger.LogError("Unity Call Android VideoAD");

        // Android_GetVideoAD and Android_PlayVideoAD are separate calls; nothing here tracks
        // whether one happened before the other.
        AndroidPlugin("Android_GetVideoAD");
    }
    //视频广告播放
    private void PlayVideoAD()
    {
        AlvaraLogger.LogError("Unity Call Android PlayVideoAD");

        AndroidPlugin("Android_PlayVideoAD");
    }
    //输出调试灰度状态
    private void YuMiDebug()
    {
        AlvaraLogger.LogError("Unity Call Android YUMIDebug");

        AndroidPlugin("Android_YUMIDebug");
    }
    //获取静音状态
    private void GetMute()
    {
        AlvaraLogger.LogError("Unity Call Android GetMute");

        // Whatever mute state the Java side computes is not returned to this call, because the
        // bridge call is void.
        AndroidPlugin("Android_GetMute");
    }
        //事件统计
    private void EventStatistics(string strCmd) {

        // strCmd is forwarded unchanged; the local copy only feeds both the log line and the call.
        string zipCmdText = strCmd;

        AlvaraLogger.LogError("Unity Call Android EventStatistics:" + zipCmdText);
        AndroidPlugin("Android_EventStatistics", zipCmdText);
    }

    private void ExitApp()
    {
        AlvaraLogger.LogError("Unity Call Android ExitApp");
        AndroidPlugin("Android_ExitApp");
    }

    // 查看是否有公告按自定义按钮
    private void ISNoticeButton()
    {
        AlvaraLogger.LogError("------Unity Call Android_ISNoticeButton");
        AndroidPlugin("Android_ISNoticeButton");
    }

    //查看是否有兑换码按自定义按钮
    private void ISConvertButton()
    {
        AlvaraLogger.LogError("------Unity Call Android_ISConvertButton:");
        AndroidPlugin("Android_ISConvertButton");
    }

    /// <summary>
    /// Public, so it can be called directly as well as through the LOGIN case of GetFunction.
    /// </summary>
    public void Login()
    {
        AlvaraLogger.LogError("Unity Call Android Login");
        AndroidPlugin("Android_Login");
    }

    public void LoginOut()
    {
        AlvaraLogger.LogError("Unity Call Android LoginOut");
        AndroidPlugin("Android_LoginOut");
    }

    public void ShareCircle(string strPath)
    {
        AlvaraLogger.LogError("Unity Call Android LoginOut");
        // strPath is passed even when null, since GetFunction does not check it for this case.
        AndroidPlugin("Android_ShareCircle", strPath);
    }
        public void ShareCircleVideo(string strPath)
    {
        AlvaraLogger.LogError("Unity Call Android LoginOut");
        AndroidPlugin("Android_ShareCircleVideo", strPath);
    }

    public void GetFriends()
    {
        AlvaraLogger.LogError("Unity Call Android LoginOut");
        AndroidPlugin("Android_GetFriends");
    }

    public void AddFriends()
    {
        AlvaraLogger.LogError("Unity Call Android LoginOut");
        AndroidPlugin("Android_AddFriends");
    }

    /// <summary>
    /// Static, so it works without Instance, and no SDKTYPE routes to it.
    /// </summary>
    public static void InitBaiduBilling(string strParam)
    {
        AlvaraLogger.LogError("Unity Call Android_InitBaiduPay");
        AndroidPlugin("Android_InitBaiduPay", strParam);
    }

    public void Cancel()
    {
        // Only logs; no native call is made.
        AlvaraLogger.LogError("Unity Call Android Cancel");
    }

    public void test()
    {
        AlvaraLogger.LogError("Unity Call Android Cancel");
        // Calls a Java method named TestAndroid with no arguments; GetFunction has no case for the
        // TestAndroid enum value, so only direct calls reach this.
        AndroidPlugin("TestAndroid");
    }
}
