// Stand-in for the publisher's SDK entry points (Ohayoo.SDK): start-up, analytics, dev kit, real
// name, accounts and their global callbacks. Every request is answered on a later frame through
// the main-thread queue, never inside the call; SdkStandIn holds what the device and the SDK's
// server would decide.
using System;
using System.Collections.Generic;
using Ohayoo.CSharp;
using Ohayoo.Unity3d.NewFast;

namespace Ohayoo.SDK
{
    public class LGInitSuccessInfo
    {
        public string DeviceID;
        public string InstallID;
        public string SsID;
        public string UserUniqueID;
    }

    public class LGAntiAddictionResult
    {
        public int CanPlayTime;
        public bool AutoPopup;
    }

    public class LGUser
    {
        public string OpenID;
    }

    public enum LGLoginInvokeMode
    {
        Login,
        Switch,
        Bind,
    }

    public enum SensitiveWordsEnum
    {
        UNKNOW,
        PASS,
        SENSITIVE,
    }

    public static class LGAbsRealName
    {
        public static Action<LGAntiAddictionResult> GlobalAntiAddictionCallback;
        public static Action<int, string> GlobalRealNameFailCallback;
        public static Action<bool> GlobalRealNameSuccessCallback;
    }

    public static class LGAbsAccount
    {
        public static Action<LGUser, LGLoginInvokeMode> GlobalLoginSuccessCallback;
        public static Action<int, string, LGLoginInvokeMode> GlobalLoginFailCallback;
    }

    public static class LGSDKCore
    {
        public static AppLogService AppLogService { get; internal set; } = new AppLogService();

        /// <summary>
        /// Answers with made-up device, install, ss and user ids, or the failure that is set.
        /// </summary>
        public static void Init(Action<LGInitSuccessInfo> success, Action<int, string> fail)
        {
            SdkStandIn.Answer(() =>
            {
                var info = new LGInitSuccessInfo
                {
                    DeviceID = SdkStandIn.MadeUpId("device"),
                    InstallID = SdkStandIn.MadeUpId("install"),
                    SsID = SdkStandIn.MadeUpId("ss"),
                    UserUniqueID = SdkStandIn.MadeUpId("user"),
                };
                AppLogService.KeepIds(info);
                success(info);
            }, fail);
        }
    }

    public static class LGSDKDevKit
    {
        public static DevKitBaseService DevKitBaseService { get; } = new DevKitBaseService();

        public static RealNameService RealNameService { get; } = new RealNameService();

        /// <summary>
        /// The tags the performance monitor would attach to its reports.
        /// </summary>
        public static Dictionary<string, string> ApmTags { get; } = new Dictionary<string, string>();

        public static void AddApmTags(string key, string value)
        {
            ApmTags[key] = value;
        }
    }

    public static class LGSDKAccount
    {
        public static AccountService AccountService { get; internal set; } = new AccountService();
    }
}
