/*
 * Wraps the LG SDK behind one persistent MonoBehaviour whose static members the rest of the game
 * calls. Awake records the single instance and copies inspector ids into static properties. Start,
 * or Initialize, runs Init once: it starts the SDK, hooks the anti-addiction and login callbacks,
 * and registers the reward-video and full-screen ad modules. When the SDK reports success,
 * InitSuccess reaches OnSdkInitFinish through the instance, which initializes each module and
 * raises OnSdkInitFinished. Ad calls look modules up in the instance's dictionary, so they return
 * defaults when no instance exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ByteDance.Union;
using Ohayoo.SDK;

public class OhayooSdkUtils : MonoBehaviour
{
    /// <summary>
    /// Keys for the modules dictionary; GetModule uses them to find the ad manager behind each
    /// static ad call.
    /// </summary>
    public enum SDKModule
    {
        RewardVideo,
        FullScreenAd,
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; every static accessor checks it, so they return empty
    /// or false values while no instance is alive.
    /// </summary>
    private static OhayooSdkUtils _instance;

    #region 工具方法

    /// <summary>
    /// Log for OhayooSDK
    /// </summary>
    protected void Log(string format, params object[] args)
    {
        // ShowLog is false when no instance exists, so logging is silent both before Awake and
        // after OnDestroy.
        if (!ShowLog)
            return;

        // Only the format string is wrapped in the colour tag; args are substituted afterwards by
        // LogFormat, so a format of "ad {0}" with args "ready" prints "ad ready" in that colour.
        Debug.LogFormat(string.Format("<color={0}>{1}</color>", "#FF33FF", format), args);
    }
    #endregion
    #region 初始化
    /// <summary>
    /// Filled by Init and emptied by OnDestroy; each entry gets OnInit once the SDK reports success
    /// and OnDestroy when this object is destroyed.
    /// </summary>
    private Dictionary<SDKModule, IOhayooSDKListener> modules = new Dictionary<SDKModule, IOhayooSDKListener>();
    public static Action<bool> enableAudio;
    public static void SetAudio(bool enable)
    {
        // Nothing happens until some other code assigns enableAudio.
        if (enableAudio != null)
        {
            enableAudio(enable);
        }
    }
    /// <summary>
    /// Set in the inspector; the reward and full-screen Android ids feed InitIds and the static
    /// group-id properties.
    /// </summary>
    public string RewardGroupId_Android = "";
    public string RewardGroupId_IOS = "";
    public string FullScreenGroupId_Android = "";
    public string FullScreenGroupId_IOS = "";
    public string SplashAdGroupId_Android = "";
    public string SplashAdGroupId_IOS = "";

    public bool LogPrint = true;
    public bool AutoInitSdk = true;


    /// <summary>
    /// Runs before Start, so the static ids and OS are ready before Init is reached.
    /// </summary>
    private void Awake()
    {
        _instance = this;

        InitIds();

        Transform parent = this.transform.parent;

        // When this object has a parent, the parent is kept across scene loads, which keeps this
        // child with it.
        if (parent != null)
        {
            DontDestroyOnLoad(parent);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
        ByteDance.Union.UnitThreadUtil.QueueOnMainThread(() =>
        {
        }, 0);
        ByteDance.Union.UnityDispatcher.PostTask(() =>
        {
        });
    }

    /// <summary>
    /// With AutoInitSdk off, nothing starts the SDK until the static Initialize is called.
    /// </summary>
    private void Start()
    {
        if (AutoInitSdk)
        {
            Init();
        }
    }

    private void OnDestroy()
    {
        // Each module is torn down before the dictionary is cleared and the instance reference
        // dropped; later GetModule calls then return null.
        foreach (var module in modules.Values)
        {
            module.OnDestroy();
        }
        modules.Clear();

        _instance = null;
    }


    public bool IsInitialized
    {
        get;
        private set;
    }

    public static bool ShowLog
    {
        get
        {
            if (_instance != null)
            {
                return _instance.LogPrint;
            }

            return false;
        }
    }

    /// <summary>
    /// Any SDK init failure closes the application; code and msg are not read.
    /// </summary>
    static void InitFail(int code, string msg)
    {
        Application.Quit();
    }

    private void Init()
    {
        // The flag is set before LGSDKCore.Init runs, so a second call, from Start and then
        // Initialize, returns here instead of re-registering callbacks or adding duplicate module
        // keys, which Dictionary.Add would reject with an exception.
        if (IsInitialized)
        {
            return;
        }
        IsInitialized = true;
        Debug.Log("CurrentSdkVersion : 2.2.4.0");
        LGSDKCore.Init(InitSuccess, InitFail);
        // Every anti-addiction trigger from the SDK runs a device real-name check first and picks
        // an OnSdkAntiAddiction type from its result and CanPlayTime.
        LGAbsRealName.GlobalAntiAddictionCallback = (LGAntiAddictionResult result) =>
        {
            string tip = "TriggerAntiAddiction 是否关闭应用：" + result.AutoPopup.ToString() + "-- CanPlayTime : " +
                             result.CanPlayTime;
            Debug.Log(tip);
            /* 判断用户是否已实名认证及是否成年 */
            RealNameCheck((ischeckSuc, obj1, obj2) =>
            {
                Debug.LogErrorFormat("RealNameCheck isSuc = {0}", ischeckSuc);
                // On a successful check, obj1 and obj2 are the verified and adult flags from
                // RealNameCheck; when both are true, no event is raised.
                if (ischeckSuc)
                {
                    if (!(bool)obj1 || !(bool)obj2)
                    {
                        // Both inner branches raise type 1, so an unverified or under-age user
                        // with no time left always gets type 1; with CanPlayTime 30 instead, type
                        // 5 is raised with a message saying 30 minutes remain.
                        if (result.CanPlayTime <= 0)
                        {
                            tip =
                                "【防沉迷提示】您今日的累计游戏时长已将达到上限，根据相关规定和要求，您今日将无法进入游戏，请合理安排游戏时间";
                            Debug.Log(tip);
                            if (!(bool)obj1)
                            {
                                OnSdkAntiAddiction?.Invoke(1, result.AutoPopup, tip);
                            }
                            else if ((bool)obj1 && !(bool)obj2)
                            {
                                OnSdkAntiAddiction?.Invoke(1, result.AutoPopup, tip);
                            }
                        }
                        else
                        {
                            tip = "【防沉迷提示】根据相关规定和要求，您的游戏时间还剩" + result.CanPlayTime + "分钟，" +
                                      "请合理安排游戏时间";
                            Debug.Log(tip);
                            OnSdkAntiAddiction?.Invoke(5, result.AutoPopup, tip);
                        }
                    }
                }
                else
                {
                    // When the check fails, obj1 and obj2 hold an error code and message, so the
                    // choice rests on CanPlayTime alone: zero or less gives type 1, anything more
                    // gives type 5.
                    if (result.CanPlayTime <= 0)
                    {
                        tip = "【防沉迷提示】您今日的累计游戏时长已将达到上限，根据相关规定和要求，您今日将无法进入游戏，请合理安排游戏时间";
                        Debug.Log(tip);
                        OnSdkAntiAddiction?.Invoke(1, result.AutoPopup, tip);
                    }
                    else
                    {
                        tip = "【防沉迷提示】根据相关规定和要求，您的游戏时间还剩" + result.CanPlayTime + "分钟，" +
                                  "请合理安排游戏时间";
                        Debug.Log(tip);
                        OnSdkAntiAddiction?.Invoke(5, result.AutoPopup, tip);
                    }
                }
            });
        };
        // The user is stored for GetUser before the game's handler runs, so that handler can
        // already read it; the forwarding works only after Init has installed this callback.
        LGAbsAccount.GlobalLoginSuccessCallback = (LGUser user, LGLoginInvokeMode mode) =>
        {
            Debug.Log("登录成功---openID:" + user.OpenID);
            lgUser = user;
            // 通知login系统登录成功，进行处理
            GlobalLoginSuccessCallback?.Invoke(user, mode);
        };
        // Failures are forwarded to whichever handler the last AccountLogin, AccountSwitch or
        // AccountBind call stored.
        LGAbsAccount.GlobalLoginFailCallback = (int code, string msg, LGLoginInvokeMode mode) =>
        {
            Debug.Log("登录失败---code:" + code + "---msg:" + msg + "loginMode:" + mode);
            // 通知login系统登录失败，进行处理
            GlobalLoginFailCallback?.Invoke(code, msg, mode);
        };
        LGSDKDevKit.DevKitBaseService.Android_RegisterDeepLinkInnerCallBack((string message) =>
        {
            Debug.Log("收到H5消息" + message);
        });
        // The modules are registered here, after LGSDKCore.Init is called, and get OnInit only
        // once OnSdkInitFinish runs. IsInitialized makes any later Init return before this point.
        modules.Add(SDKModule.RewardVideo, new RewardVideoAdManager("RewardVideo"));
        modules.Add(SDKModule.FullScreenAd, new FullScreenAdManager("FullScreenAd"));
    }

    /// <summary>
    /// 初始化Sdk完成
    /// </summary>
    public void OnSdkInitFinish()
    {
        // Modules get OnInit before IsSdkInitFinished is set and the event fires, so subscribers
        // see ready modules and a true flag.
        Log("OhayooSdk OnSdkInitFinish");

        foreach (var module in modules.Values)
        {
            module.OnInit();
        }

        IsSdkInitFinished = true;

        if (OnSdkInitFinished != null)
        {
            OnSdkInitFinished.Invoke();
        }


    }

    /// <summary>
    /// The SDK calls this static method, which reaches the module list through Instance.
    /// </summary>
    static void InitSuccess(LGInitSuccessInfo lgInitSuccessInfo)
    {
        Debug.Log("deviceID = " + lgInitSuccessInfo.DeviceID +
                  "--installID =  " + lgInitSuccessInfo.InstallID +
                  "--ssID = " + lgInitSuccessInfo.SsID +
                  "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
        Instance.OnSdkInitFinish();
    }
    #endregion
    #region 埋点接口
    /// <summary>
    /// 手动flush给方法 断网/退出前一定提前调
    /// </summary>
    public static void Android_Flush()
    {
        LGSDKCore.AppLogService.Android_Flush();
    }

    /// <summary>
    /// 上报ID给接口
    /// </summary>
    public static void SetUserUniqueID(string id)
    {
        if (id != null)
            LGSDKCore.AppLogService.SetUserUniqueID(id);
    }

    /// <summary>
    /// 基础信息给接口 接入日志服务关注
    /// </summary>
    public static void SetHeaderInfo(Dictionary<string, object> custom)
    {
        if (custom != null) LGSDKCore.AppLogService.SetHeaderInfo(custom);
    }

    /// <summary>
    /// 获取ab实验的字段
    /// </summary>
    public static string GetAbConfig(string key, string defaultValue)
    {
        // Any exception from the SDK is swallowed, and the caller gets defaultValue.
        string result = defaultValue;
        try
        {
            result = LGSDKCore.AppLogService.GetAbConfig(key, defaultValue);
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// 上报日志
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="paramJson"></param>
    public static void Report(string eventName, string paramJson = "")
    {
        // An empty event name drops the report; Report("level_end") sends "level_end" with "{}" as
        // its parameters.
        if (string.IsNullOrEmpty(eventName))
            return;
        OnEventV3(eventName, string.IsNullOrEmpty(paramJson) ? "{}" : paramJson);
    }

    /// <summary>
    /// 日志上报
    /// </summary>
    public static void OnEventV3(string label, string paramJson)
    {
        LGSDKCore.AppLogService.OnEventV3(label, paramJson);
    }

    public static string GetDid()
    {
        return LGSDKCore.AppLogService.GetDid();
    }

    public static string GetUdid()
    {
        return LGSDKCore.AppLogService.GetUdid();
    }

    public static string GetIid()
    {
        return LGSDKCore.AppLogService.GetIid();
    }

    public static string GetSsid()
    {
        return LGSDKCore.AppLogService.GetSsid();
    }

    public static string GetUserUniqueID()
    {
        return LGSDKCore.AppLogService.GetUserUniqueID();
    }

    public static string GetClientUdid()
    {
        return LGSDKCore.AppLogService.GetClientUdid();
    }

    public static string GetOpenUdid()
    {
        return LGSDKCore.AppLogService.GetOpenUdid();
    }

    public static void SetCommonHeader(string key, string value)
    {
        // A null key or value skips the SDK call; each setter below follows the same pattern.
        if (key != null && value != null)
        {
            LGSDKCore.AppLogService.SetCommonHeader(key, value);
        }
    }

    public static void RemoveCommonHeader(string key)
    {
        if (key != null)
        {
            LGSDKCore.AppLogService.RemoveCommonHeader(key);
        }
    }

    public static void SetChannel(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetChannel(value);
        }
    }

    public static void SetZoneID(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetZoneID(value);
        }
    }

    public static void SetServerID(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetServerID(value);
        }
    }

    public static void SetSdkOpenId(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetSdkOpenId(value);
        }
    }

    public static void SetUserType(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetUserType(value);
        }
    }

    public static void SetRoleID(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetRoleID(value);
        }
    }

    public static void SetUserLevel(string value)
    {
        if (value != null)
        {
            LGSDKCore.AppLogService.SetUserLevel(value);
        }
    }

    public static void AddApmTags(string key, string value)
    {
        if (key != null && value != null)
        {
            LGSDKDevKit.AddApmTags(key, value);
        }
    }

    #endregion
    #region Module泛型
    /// <summary>
    /// 获取一个sdk模块实例
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type"></param>
    /// <returns></returns>
    private static T GetModule<T>(SDKModule type)
    {
        // If the registered module is not a T, this throws InvalidCastException; a missing module
        // gives null.
        return (T)GetModule(type);
    }

    /// <summary>
    /// 获取一个sdk模块实例
    /// </summary>
    private static IOhayooSDKListener GetModule(SDKModule type)
    {
        // Returns null both when no instance exists and when the key was never registered, as
        // before Init runs.
        if (_instance != null)
        {
            IOhayooSDKListener result;
            if (!_instance.modules.TryGetValue(type, out result))
            {
                return null;
            }
            return result;
        }

        return null;
    }
    #endregion
    #region 属性
    public static string RewardGroupId
    {
        // Reads the Android field whatever the platform, and returns an empty string when no
        // instance exists.
        get { return _instance == null ? "" : _instance.RewardGroupId_Android; }
    }
    public static string FullScreenGroupId
    {
        get { return _instance == null ? "" : _instance.FullScreenGroupId_Android; }
    }

    /// <summary>
    /// Does nothing before Awake or after OnDestroy, and returns early after the first successful
    /// Init.
    /// </summary>
    public static void Initialize()
    {
        if (_instance != null)
        {
            _instance.Init();
        }
    }

    public static OhayooSdkUtils Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Sdk初始化完成事件
    /// </summary>
    public static event Action OnSdkInitFinished;

    /// <summary>
    /// Set only by OnSdkInitFinish and never reset in this class.
    /// </summary>
    public static bool IsSdkInitFinished
    {
        get;
        private set;
    }

    /// <summary>
    /// sdk防沉迷相关处理
    /// 参数1：抛出异常类型 参数2：是否强制关闭app 参数3：日志打印信息
    /// antiType 类型1：完全禁玩（强提示）  2：弱提示（不满8岁） 3：强弱提示（已实名，满8不满16） 4：弱强提示（未实名，游客） 5：弱弱提示（已实名，满16不满18）
    /// </summary>
    public static event Action<int, bool, string> OnSdkAntiAddiction;
    #endregion
    #region 实名认证相关接口

    /// <summary>
    /// 实名认证（一般不调取，有余额变动，道具变动，兑换实物这些需要判定是否已成年才能调取此方法）
    /// callback(是否认证成功, 成功时为是否成年，失败时为错误信息)
    /// </summary>
    public static void RealNameVerified(Action<bool, object> callback)
    {
        // RealNameAuth is called before the global callbacks are assigned; each call replaces the
        // handlers left by the previous one.
        LGSDKDevKit.RealNameService.RealNameAuth();
        LGAbsRealName.GlobalRealNameFailCallback = (int Errno, string ErrMsg) =>
        {
            string tip = "RealNameVerified OnFail:" + Errno +
                         ",errMsg:" + ErrMsg;
            Debug.Log(tip);
            // The failure path passes a message string as the object, and the success path below
            // passes the isAdult bool, so the caller must check the first argument before casting.
            callback(false, tip);
        };

        LGAbsRealName.GlobalRealNameSuccessCallback = (bool isAdult) =>
        {
            Debug.Log("RealNameVerified onSuc isAdult:" + isAdult);
            callback(true, isAdult);
        };
    }

    /// <summary>
    /// 检测设备是否已实名验证及是否成年
    /// </summary>
    /// <param name="callback"></param>
    public static void RealNameCheck(Action<bool, object, object> callback)
    {
        // The success path gives true with the two bools, and the failure path gives false with
        // the error code and message; the anti-addiction handler in Init relies on that shape.
        LGSDKDevKit.RealNameService.CheckDeviceRealName((isRealNameVerified, isAdult) =>
        {
            Debug.Log("get device Verified onSuc isRealNameVerified:" + isRealNameVerified + "---isAdult:" + isAdult);
            callback(true, isRealNameVerified, isAdult);
        }, (Errno, ErrMsg) =>
        {
            Debug.Log("get device Verified info OnFail:" + Errno +
                      ",errMsg:" + ErrMsg);
            callback(false, Errno, ErrMsg);
        });
    }
    #endregion
    #region 账号系统相关接口
    /// <summary>
    /// Set by the global login success callback installed in Init; null until the first successful
    /// login.
    /// </summary>
    private static LGUser lgUser;

    /// <summary>
    /// 常规登录
    /// successCallback:登录成功回调
    /// failCallback:登录失败回调
    /// </summary>
    public static void AccountLogin(Action<LGUser, LGLoginInvokeMode> successCallback,
        Action<int, string, LGLoginInvokeMode> failCallback)
    {
        // Each account call overwrites the stored handlers, so only the most recent caller is told
        // about later login results.
        GlobalLoginSuccessCallback = successCallback;
        GlobalLoginFailCallback = failCallback;
        LGSDKAccount.AccountService.NormalLogin();
    }

    /// <summary>
    /// 账户切换
    /// successCallback:登录成功回调
    /// failCallback:登录失败回调
    /// </summary>
    public static void AccountSwitch(Action<LGUser, LGLoginInvokeMode> successCallback,
        Action<int, string, LGLoginInvokeMode> failCallback)
    {
        GlobalLoginSuccessCallback = successCallback;
        GlobalLoginFailCallback = failCallback;
        LGSDKAccount.AccountService.SwitchAccount();
    }

    /// <summary>
    /// 游客绑定
    /// successCallback:登录成功回调
    /// failCallback:登录失败回调
    /// </summary>
    public static void AccountBind(Action<LGUser, LGLoginInvokeMode> successCallback,
        Action<int, string, LGLoginInvokeMode> failCallback)
    {
        GlobalLoginSuccessCallback = successCallback;
        GlobalLoginFailCallback = failCallback;
        LGSDKAccount.AccountService.VisitorBindAccount();
    }

    /// <summary>
    /// 获取当前是否为游客账号
    /// </summary>
    /// <returns>
    /// true:游客 false:非游客
    /// </returns>
    public static bool IsVisitor()
    {
        return LGSDKAccount.AccountService.IsVisitor();
    }

    public static LGUser GetUser()
    {
        return lgUser;
    }

    private static Action<LGUser, LGLoginInvokeMode> GlobalLoginSuccessCallback = null;

    private static Action<int, string, LGLoginInvokeMode> GlobalLoginFailCallback = null;
    #endregion


    #region 观看视频接口

    /// <summary>
    /// 是否存在激励视频
    /// </summary>
    public static bool IsRewardVideoAvailable()
    {
        // With NoAdsTest on, a reward video always reports available and ShowRewardVideo completes
        // at once with callback(true, false).
        if (NoAdsTest)
        {
            return true;
        }
        // GetModule<AdsBase> throws InvalidCastException if the registered module is not an
        // AdsBase.
        AdsBase module = GetModule<AdsBase>(SDKModule.RewardVideo);
        if (module == null)
            return false;
        return module.IsAvailable();
    }

    /// <summary>
    /// 播放激励视频
    /// callback(完成播放,跳转应用商店)
    /// </summary>
    public static void ShowRewardVideo(Action<bool, bool> callback)
    {
        if (NoAdsTest)
        {
            callback(true, false);
            return;
        }
        AdsBase module = GetModule<AdsBase>(SDKModule.RewardVideo);
        // With no module, the callback is never invoked.
        if (module != null)
        {
            module.ShowAd(callback);
        }
    }
    #endregion
    #region 全屏广告相关

    /// <summary>
    /// 是否存在全屏广告
    /// </summary>
    public static bool IsShowFullScreenAdAvailable()
    {
        // With NoAdsTest on, full-screen ads always report unavailable.
        if (NoAdsTest)
        {
            return false;
        }
        AdsBase module = GetModule<AdsBase>(SDKModule.FullScreenAd);
        if (module == null)
            return false;
        return module.IsAvailable();
    }

    /// <summary>
    /// 播放全屏广告
    /// callback(是否点击了全屏)
    /// </summary>
    public static void ShowFullScreenAd(Action<bool> callback)
    {
        // This path does not check NoAdsTest, and the module must be a FullScreenAdManager for the
        // cast to succeed.
        FullScreenAdManager module = GetModule<FullScreenAdManager>(SDKModule.FullScreenAd);
        if (module != null)
        {
            // The ad's two flags are reduced to the jump flag alone, and a null callback is
            // tolerated.
            module.ShowAd((isRewarded, isJumpLink) =>
            {
                if (callback != null)
                    callback(isJumpLink);
            });
        }
    }
    #endregion
    #region 应用内评分
    /// <summary>
    /// 应用内评分(注意：桌面图标长按，显示应用弹框评分在各系统版本~各应用市场版本各有区别，可能无法显示。安卓需上架应用市场)
    /// </summary>
    public static void InAppRating()
    {
        // Only logs an error; no rating is requested.
        Debug.LogError("sdk InAppRating not implement on android platform");
    }

    #endregion
    #region 敏感词过滤开关
    /// <summary>
    /// 敏感词过滤
    /// verifyResult 回调
    /// </summary>
    public static void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult)
    {
        LGSDKDevKit.DevKitBaseService.VerifySensitiveWords(sensitiveWords, verifyResult);
    }

    public static SensitiveWordsEnum VerifySensitiveWords(string sensitiveWords)
    {
        SensitiveWordsEnum retEnum = SensitiveWordsEnum.UNKNOW;
        // retEnum changes only if the SDK invokes the callback before the call returns; otherwise
        // UNKNOW is returned.
        LGSDKDevKit.DevKitBaseService.VerifySensitiveWords(sensitiveWords, (p) => { retEnum = p; });
        return retEnum;
    }
    #endregion

    #region
    public static string SplashAdId
    {
        get; private set;
    }

    public bool Ads_Splash;
    public static string OS { get; private set; }
    public bool Ads_RewardVideo;
    public bool Ads_FullScreen;

    public static string RewardVideoId { get; private set; }

    public static string InterstitialId { get; private set; }
    public static bool NoAdsTest = false;

    /// <summary>
    /// The static ids always take the Android group ids from the inspector.
    /// </summary>
    private void InitIds()
    {
        RewardVideoId = RewardGroupId_Android;
        InterstitialId = FullScreenGroupId_Android;
        OS = GetOS();
    }
    private string GetOS()
    {
        // The model is lowered and trimmed first, so a model string starting with "iPad" gives
        // "android-pad"; any other gives "android".
        string device = UnityEngine.SystemInfo.deviceModel.ToLower().Trim();
        string result = "android";
        if (device.StartsWith("ipad"))
            result += "-pad";
        return result;
    }
    #endregion
}
