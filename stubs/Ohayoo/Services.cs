// Stand-in for the publisher's SDK services (Ohayoo.CSharp): the analytics log, the dev kit's
// sensitive-word check and deep-link hook, the real-name service and the account service.
using System;
using System.Collections.Generic;
using System.Linq;
using Ohayoo.SDK;
using Ohayoo.Unity3d.NewFast;

namespace Ohayoo.CSharp
{
    public class AppLogService
    {
        /// <summary>
        /// What the setters and the start-up kept, by name ("Channel", "DeviceID", ...).
        /// </summary>
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public Dictionary<string, string> CommonHeaders { get; } = new Dictionary<string, string>();

        public Dictionary<string, object> HeaderInfo { get; private set; }

        /// <summary>
        /// The A/B values the SDK's server would hand out.
        /// </summary>
        public Dictionary<string, string> AbConfigs { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Events sent with OnEventV3 and not flushed yet, in order, then those handed on.
        /// </summary>
        public List<KeyValuePair<string, string>> Pending { get; } = new List<KeyValuePair<string, string>>();

        public List<KeyValuePair<string, string>> Sent { get; } = new List<KeyValuePair<string, string>>();

        internal void KeepIds(LGInitSuccessInfo info)
        {
            Values.TryAdd("DeviceID", info.DeviceID);
            Values.TryAdd("InstallID", info.InstallID);
            Values.TryAdd("SsID", info.SsID);
            Values.TryAdd("UserUniqueID", info.UserUniqueID);
            foreach (var name in new[] { "Udid", "ClientUdid", "OpenUdid" })
            {
                Values.TryAdd(name, SdkStandIn.MadeUpId(name.ToLower()));
            }
        }

        private string Get(string name)
        {
            return Values.TryGetValue(name, out var value) ? value : null;
        }

        public void SetUserUniqueID(string id) { Values["UserUniqueID"] = id; }
        public void SetChannel(string value) { Values["Channel"] = value; }
        public void SetZoneID(string value) { Values["ZoneID"] = value; }
        public void SetServerID(string value) { Values["ServerID"] = value; }
        public void SetSdkOpenId(string value) { Values["SdkOpenId"] = value; }
        public void SetUserType(string value) { Values["UserType"] = value; }
        public void SetRoleID(string value) { Values["RoleID"] = value; }
        public void SetUserLevel(string value) { Values["UserLevel"] = value; }
        public void SetHeaderInfo(Dictionary<string, object> custom) { HeaderInfo = custom; }
        public void SetCommonHeader(string key, string value) { CommonHeaders[key] = value; }
        public void RemoveCommonHeader(string key) { CommonHeaders.Remove(key); }

        public string GetDid() { return Get("DeviceID"); }
        public string GetUdid() { return Get("Udid"); }
        public string GetIid() { return Get("InstallID"); }
        public string GetSsid() { return Get("SsID"); }
        public string GetUserUniqueID() { return Get("UserUniqueID"); }
        public string GetClientUdid() { return Get("ClientUdid"); }
        public string GetOpenUdid() { return Get("OpenUdid"); }

        /// <summary>
        /// Throws while a failure is set, as the SDK does when it can't reach its server.
        /// </summary>
        public string GetAbConfig(string key, string defaultValue)
        {
            if (SdkStandIn.FailMessage != null)
            {
                throw new InvalidOperationException(SdkStandIn.FailMessage);
            }
            return AbConfigs.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public void OnEventV3(string label, string paramJson)
        {
            Pending.Add(new KeyValuePair<string, string>(label, paramJson));
        }

        public void Android_Flush()
        {
            Sent.AddRange(Pending);
            Pending.Clear();
        }
    }

    public class DevKitBaseService
    {
        private static readonly string[] sensitiveWords = { "赌博", "毒品", "fuck" };

        public Action<string> DeepLinkCallback { get; private set; }

        public void Android_RegisterDeepLinkInnerCallBack(Action<string> callback)
        {
            DeepLinkCallback = callback;
        }

        /// <summary>
        /// Answers at once; UNKNOW while a failure is set.
        /// </summary>
        public void VerifySensitiveWords(string text, Action<SensitiveWordsEnum> verifyResult)
        {
            if (SdkStandIn.FailMessage != null || text == null)
            {
                verifyResult(SensitiveWordsEnum.UNKNOW);
                return;
            }
            bool sensitive = sensitiveWords.Any(word => text.Contains(word, StringComparison.OrdinalIgnoreCase));
            verifyResult(sensitive ? SensitiveWordsEnum.SENSITIVE : SensitiveWordsEnum.PASS);
        }
    }

    public class RealNameService
    {
        public void CheckDeviceRealName(Action<bool, bool> success, Action<int, string> fail)
        {
            SdkStandIn.Answer(() => success(SdkStandIn.Verified, SdkStandIn.Adult), fail);
        }

        /// <summary>
        /// Verifies the device and answers through LGAbsRealName's global callbacks.
        /// </summary>
        public void RealNameAuth()
        {
            SdkStandIn.Answer(() =>
            {
                SdkStandIn.Verified = true;
                LGAbsRealName.GlobalRealNameSuccessCallback?.Invoke(SdkStandIn.Adult);
            }, (code, message) => LGAbsRealName.GlobalRealNameFailCallback?.Invoke(code, message));
        }
    }

    public class AccountService
    {
        private LGUser user;
        private bool visitor;

        public void NormalLogin()
        {
            Answer(LGLoginInvokeMode.Login, () =>
            {
                if (user == null)
                {
                    user = NewUser();
                    visitor = true;
                }
            });
        }

        public void SwitchAccount()
        {
            Answer(LGLoginInvokeMode.Switch, () =>
            {
                user = NewUser();
                visitor = false;
            });
        }

        public void VisitorBindAccount()
        {
            Answer(LGLoginInvokeMode.Bind, () => visitor = false);
        }

        public bool IsVisitor()
        {
            return user != null && visitor;
        }

        private static LGUser NewUser()
        {
            return new LGUser { OpenID = SdkStandIn.MadeUpId("open") };
        }

        /// <summary>
        /// Answers through LGAbsAccount's global callbacks; with no account signed in, it fails.
        /// </summary>
        private void Answer(LGLoginInvokeMode mode, Action change)
        {
            Action<int, string> fail = (code, message) => LGAbsAccount.GlobalLoginFailCallback?.Invoke(code, message, mode);
            SdkStandIn.Answer(() =>
            {
                change();
                if (user == null)
                {
                    fail(-1, "no account signed in");
                    return;
                }
                LGAbsAccount.GlobalLoginSuccessCallback?.Invoke(user, mode);
            }, fail);
        }
    }
}
