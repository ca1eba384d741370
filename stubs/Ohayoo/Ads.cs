// Stand-in for the publisher's SDK ad modules: no ad network, an ad is loaded once the SDK start
// gave the module OnInit and until OnDestroy, and showing one reports on a later frame.
using System;
using ByteDance.Union;

namespace Ohayoo.SDK
{
    public interface IOhayooSDKListener
    {
        void OnInit();

        void OnDestroy();
    }

    public class AdsBase : IOhayooSDKListener
    {
        private bool loaded;

        public AdsBase(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public void OnInit()
        {
            loaded = true;
        }

        public void OnDestroy()
        {
            loaded = false;
        }

        public bool IsAvailable()
        {
            return loaded;
        }

        /// <summary>
        /// Reports (watched to the end, jumped to the store): a loaded ad is watched, no store jump.
        /// </summary>
        public void ShowAd(Action<bool, bool> callback)
        {
            bool watched = loaded;
            UnityDispatcher.PostTask(() => callback(watched, false));
        }
    }

    public class RewardVideoAdManager : AdsBase
    {
        public RewardVideoAdManager(string name) : base(name)
        {
        }
    }

    public class FullScreenAdManager : AdsBase
    {
        public FullScreenAdManager(string name) : base(name)
        {
        }
    }
}
