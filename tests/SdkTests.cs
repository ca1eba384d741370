using System;
using System.Collections.Generic;
using Ohayoo.SDK;
using Ohayoo.Unity3d.NewFast;
using UnityEngine;
using Xunit;

public class SdkTests : SceneTest
{
    [Fact]
    public void SdkStartInitialisesModulesThenFiresAndAFailedStartQuits()
    {
        var heard = new List<bool>();
        Action finished = () => heard.Add(OhayooSdkUtils.IsRewardVideoAvailable());
        OhayooSdkUtils.OnSdkInitFinished += finished;
        try
        {
            // The init event is not raised during load but on a later frame, by which time reward
            // video already reads available.
            root = Scene.Load();
            Assert.Empty(heard);
            Host.Wait(0.1f);
            Assert.Equal(new[] { true }, heard);
            Assert.True(OhayooSdkUtils.IsSdkInitFinished);
            Assert.Equal(0, Application.quitCalls);
            // A second Initialize does not raise the event again.
            OhayooSdkUtils.Initialize();
            Host.Wait(0.1f);
            Assert.Single(heard);
            Assert.True(OhayooSdkUtils.Instance.IsInitialized);

            EngineLoop.Clear();
            // A failing start quits the app, raises nothing and leaves ads unavailable.
            SdkStandIn.FailMessage = "offline";
            Load();
            Assert.Single(heard);
            Assert.True(Application.quitCalls > 0);
            Assert.False(OhayooSdkUtils.IsRewardVideoAvailable());
        }
        finally
        {
            // The SDK events are static, so each test removes its handler or it would still run in
            // later tests.
            OhayooSdkUtils.OnSdkInitFinished -= finished;
        }
    }

    [Fact]
    public void AntiAddictionRaisesTheBlockOrTheTipAndTheGameQuits()
    {
        Load();
        var raised = new List<string>();
        // Each entry is the type, plus " 30" when the tip mentions thirty minutes.
        Action<int, bool, string> record = (type, autoPopup, tip) => raised.Add(type + (tip.Contains("30分钟") ? " 30" : ""));
        OhayooSdkUtils.OnSdkAntiAddiction += record;
        try
        {
            string Push(int canPlayTime)
            {
                raised.Clear();
                SdkStandIn.PushAntiAddiction(canPlayTime, true);
                Host.Wait(0.1f);
                return string.Join(",", raised);
            }

            // No play time left raises type 1, and thirty minutes left raises type 5 with that
            // tip.
            Assert.Equal("1", Push(0));
            Assert.Equal("5 30", Push(30));
            int quits = Application.quitCalls;
            Assert.True(quits > 0);
            // The quit is requested again on the next frame.
            Host.Wait(0.1f);
            Assert.True(Application.quitCalls > quits);

            SdkStandIn.Adult = false;
            OhayooSdkUtils.RealNameVerified((success, adult) => { });
            Host.Wait(0.1f);
            Assert.Equal("1", Push(0));
            Assert.Equal("5 30", Push(30));
            SdkStandIn.Adult = true;
            // Only a verified adult is exempt. A minor, or an adult whose SDK call fails, still
            // gets both.
            Assert.Equal("", Push(0));

            SdkStandIn.FailMessage = "offline";
            Assert.Equal("1", Push(0));
            Assert.Equal("5 30", Push(30));
        }
        finally
        {
            OhayooSdkUtils.OnSdkAntiAddiction -= record;
        }
    }

    [Fact]
    public void AnalyticsReachTheSdkAndNullsAreSkipped()
    {
        Load();
        var log = LGSDKCore.AppLogService;
        // An empty event name is dropped, and an event without parameters goes out as "{}".
        OhayooSdkUtils.Report("");
        OhayooSdkUtils.Report("level_start");
        OhayooSdkUtils.OnEventV3("level_end", "{\"level\":1}");
        Assert.Equal(new[] { "level_start {}", "level_end {\"level\":1}" }, log.Pending.ConvertAll(e => e.Key + " " + e.Value));
        // Events stay pending until the flush sends them.
        OhayooSdkUtils.Android_Flush();
        Assert.Empty(log.Pending);
        Assert.Equal(2, log.Sent.Count);

        var setters = new Dictionary<string, Action<string>>
        {
            ["UserUniqueID"] = OhayooSdkUtils.SetUserUniqueID,
            ["Channel"] = OhayooSdkUtils.SetChannel,
            ["ZoneID"] = OhayooSdkUtils.SetZoneID,
            ["ServerID"] = OhayooSdkUtils.SetServerID,
            ["SdkOpenId"] = OhayooSdkUtils.SetSdkOpenId,
            ["UserType"] = OhayooSdkUtils.SetUserType,
            ["RoleID"] = OhayooSdkUtils.SetRoleID,
            ["UserLevel"] = OhayooSdkUtils.SetUserLevel,
        };
        foreach (var setter in setters)
        {
            setter.Value("old");
            // A null value is ignored and the previous one kept.
            setter.Value(null);
            Assert.Equal("old", log.Values[setter.Key]);
            setter.Value("new");
            Assert.Equal("new", log.Values[setter.Key]);
        }
        Assert.Equal("new", OhayooSdkUtils.GetUserUniqueID());
        Assert.Equal(log.Values["DeviceID"], OhayooSdkUtils.GetDid());
        Assert.Equal(log.Values["InstallID"], OhayooSdkUtils.GetIid());
        Assert.Equal(log.Values["SsID"], OhayooSdkUtils.GetSsid());
        Assert.All(new[] { OhayooSdkUtils.GetDid(), OhayooSdkUtils.GetUdid(), OhayooSdkUtils.GetClientUdid(), OhayooSdkUtils.GetOpenUdid() }, Assert.NotNull);

        OhayooSdkUtils.SetCommonHeader("ab", "1");
        // Null header values, a null key to remove, null header info and a null tag key are all
        // skipped.
        OhayooSdkUtils.SetCommonHeader("ab", null);
        Assert.Equal("1", log.CommonHeaders["ab"]);
        OhayooSdkUtils.RemoveCommonHeader(null);
        OhayooSdkUtils.RemoveCommonHeader("ab");
        Assert.Empty(log.CommonHeaders);
        var header = new Dictionary<string, object> { ["vip"] = 1 };
        OhayooSdkUtils.SetHeaderInfo(header);
        OhayooSdkUtils.SetHeaderInfo(null);
        // The dictionary passed in is kept as the same instance.
        Assert.Same(header, log.HeaderInfo);
        OhayooSdkUtils.AddApmTags("scene", "one");
        OhayooSdkUtils.AddApmTags(null, "two");
        Assert.Equal("one", Assert.Single(LGSDKDevKit.ApmTags).Value);

        // The default comes back when no value is set or when the SDK call fails.
        Assert.Equal("red", OhayooSdkUtils.GetAbConfig("color", "red"));
        log.AbConfigs["color"] = "blue";
        Assert.Equal("blue", OhayooSdkUtils.GetAbConfig("color", "red"));
        SdkStandIn.FailMessage = "offline";
        Assert.Equal("red", OhayooSdkUtils.GetAbConfig("color", "red"));
    }

    [Fact]
    public void RealNameVerifiesAndChecksTheDevice()
    {
        Load();
        var answers = new List<string>();
        Action<bool, object> verified = (success, result) => answers.Add(success + " " + result);
        Action<bool, object, object> checkedDevice = (success, a, b) => answers.Add(success + " " + a + " " + b);
        OhayooSdkUtils.RealNameCheck(checkedDevice);
        Host.Wait(0.1f);
        SdkStandIn.Adult = false;
        OhayooSdkUtils.RealNameVerified(verified);
        Host.Wait(0.1f);
        OhayooSdkUtils.RealNameCheck(checkedDevice);
        Host.Wait(0.1f);
        SdkStandIn.FailCode = 7;
        SdkStandIn.FailMessage = "offline";
        OhayooSdkUtils.RealNameVerified(verified);
        Host.Wait(0.1f);
        OhayooSdkUtils.RealNameCheck(checkedDevice);
        Host.Wait(0.1f);
        // The device check answers both before and after verification. A failed verify reports
        // code and message as one text, and a failed check reports them as two arguments.
        Assert.Equal(new[] { "True False True", "True False", "True True False", "False RealNameVerified OnFail:7,errMsg:offline", "False 7 offline" }, answers);
    }

    [Fact]
    public void AccountsAnswerTheLatestCallerWithTheUserAlreadyKept()
    {
        Load();
        var heard = new List<string>();
        void Call(Action<Action<LGUser, LGLoginInvokeMode>, Action<int, string, LGLoginInvokeMode>> account, string caller)
        {
            // Each success also checks that GetUser already returns the answered user.
            account((user, mode) => heard.Add(caller + " " + mode + " " + (user == OhayooSdkUtils.GetUser())), (code, message, mode) => heard.Add(caller + " failed " + code));
        }

        Call(OhayooSdkUtils.AccountLogin, "login");
        Host.Wait(0.1f);
        var visitor = OhayooSdkUtils.GetUser().OpenID;
        Assert.True(OhayooSdkUtils.IsVisitor());
        // Binding keeps the visitor's OpenID but ends visitor status.
        Call(OhayooSdkUtils.AccountBind, "bind");
        Host.Wait(0.1f);
        Assert.False(OhayooSdkUtils.IsVisitor());
        Assert.Equal(visitor, OhayooSdkUtils.GetUser().OpenID);
        Call(OhayooSdkUtils.AccountLogin, "stale");
        // A login still waiting when a switch is called is answered to the switch's caller, in
        // mode Login, before the switch's own answer.
        Call(OhayooSdkUtils.AccountSwitch, "switch");
        Host.Wait(0.1f);
        Assert.NotEqual(visitor, OhayooSdkUtils.GetUser().OpenID);
        SdkStandIn.FailCode = 5;
        SdkStandIn.FailMessage = "offline";
        Call(OhayooSdkUtils.AccountLogin, "offline");
        Host.Wait(0.1f);
        Assert.Equal(new[] { "login Login True", "bind Bind True", "switch Login True", "switch Switch True", "offline failed 5" }, heard);
    }

    [Fact]
    public void AdsShowOnlyOnceTheSdkStartedUnlessNoAdsTest()
    {
        root = Scene.Load();
        // Ads read unavailable until the SDK start finishes a frame later.
        Assert.False(OhayooSdkUtils.IsRewardVideoAvailable());
        Assert.False(OhayooSdkUtils.IsShowFullScreenAdAvailable());
        Host.Wait(0.1f);
        Assert.True(OhayooSdkUtils.IsRewardVideoAvailable());
        Assert.True(OhayooSdkUtils.IsShowFullScreenAdAvailable());
        var shown = new List<string>();
        OhayooSdkUtils.ShowRewardVideo((watched, jumped) => shown.Add("reward " + watched + " " + jumped));
        OhayooSdkUtils.ShowFullScreenAd(jumped => shown.Add("full " + jumped));
        Host.Wait(0.1f);
        // The reward video reports watched and jumped false. The full-screen ad reports jumped
        // false.
        Assert.Equal(new[] { "reward True False", "full False" }, shown);

        EngineLoop.Clear();
        // With NoAdsTest, reward video reads available and answers within the call, while
        // full-screen ads read unavailable.
        OhayooSdkUtils.NoAdsTest = true;
        try
        {
            Assert.True(OhayooSdkUtils.IsRewardVideoAvailable());
            Assert.False(OhayooSdkUtils.IsShowFullScreenAdAvailable());
            OhayooSdkUtils.ShowRewardVideo((watched, jumped) => shown.Add("test " + watched + " " + jumped));
            Assert.Equal("test True False", shown[2]);
        }
        finally
        {
            // The flag is static and is reset so that later tests see ads normally.
            OhayooSdkUtils.NoAdsTest = false;
        }
    }

    [Fact]
    public void SensitiveWordsOsAndAudio()
    {
        // Spaces around an iPad model still give android-pad.
        SystemInfo.deviceModel = " iPad7,5 ";
        Load();
        Assert.Equal("android-pad", OhayooSdkUtils.OS);
        EngineLoop.Clear();
        SystemInfo.deviceModel = "Pixel 7";
        Load();
        Assert.Equal("android", OhayooSdkUtils.OS);

        Assert.Equal(SensitiveWordsEnum.PASS, OhayooSdkUtils.VerifySensitiveWords("你好"));
        var heard = SensitiveWordsEnum.UNKNOW;
        // The callback overload answers before it returns.
        OhayooSdkUtils.VerifySensitiveWords("不要赌博", result => heard = result);
        Assert.Equal(SensitiveWordsEnum.SENSITIVE, heard);

        bool? audio = null;
        OhayooSdkUtils.enableAudio = enable => audio = enable;
        OhayooSdkUtils.SetAudio(false);
        // With no handler set, SetAudio does nothing and does not throw.
        OhayooSdkUtils.enableAudio = null;
        OhayooSdkUtils.SetAudio(true);
        Assert.False(audio);
    }
}
