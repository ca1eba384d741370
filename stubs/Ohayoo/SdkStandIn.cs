// The SDK stand-in's own controls (not the SDK's API): what the device and the SDK's server would
// decide, settable by tests, and the anti-addiction push the server would send.
using System;
using ByteDance.Union;
using Ohayoo.CSharp;
using Ohayoo.SDK;

namespace Ohayoo.Unity3d.NewFast
{
    public static class SdkStandIn
    {
        /// <summary>
        /// The device starts unverified; RealNameAuth verifies it.
        /// </summary>
        public static bool Verified { get; internal set; }

        public static bool Adult = true;

        /// <summary>
        /// While FailMessage is set, every request fails with this code and message.
        /// </summary>
        public static int FailCode;
        public static string FailMessage;

        /// <summary>
        /// What the SDK's server pushes: the anti-addiction result.
        /// </summary>
        public static void PushAntiAddiction(int canPlayTime, bool autoPopup)
        {
            LGAbsRealName.GlobalAntiAddictionCallback?.Invoke(new LGAntiAddictionResult { CanPlayTime = canPlayTime, AutoPopup = autoPopup });
        }

        /// <summary>
        /// A new device and server, with no callbacks set (between tests).
        /// </summary>
        public static void Reset()
        {
            Verified = false;
            Adult = true;
            FailCode = 0;
            FailMessage = null;
            LGSDKCore.AppLogService = new AppLogService();
            LGSDKAccount.AccountService = new AccountService();
            LGSDKDevKit.ApmTags.Clear();
            LGAbsRealName.GlobalAntiAddictionCallback = null;
            LGAbsRealName.GlobalRealNameFailCallback = null;
            LGAbsRealName.GlobalRealNameSuccessCallback = null;
            LGAbsAccount.GlobalLoginSuccessCallback = null;
            LGAbsAccount.GlobalLoginFailCallback = null;
        }

        internal static string MadeUpId(string kind)
        {
            return kind + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Decides the request now and answers on a later frame.
        /// </summary>
        internal static void Answer(Action success, Action<int, string> fail)
        {
            if (FailMessage == null)
            {
                UnityDispatcher.PostTask(success);
            }
            else
            {
                int code = FailCode;
                string message = FailMessage;
                UnityDispatcher.PostTask(() => fail(code, message));
            }
        }
    }
}
