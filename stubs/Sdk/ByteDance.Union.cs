// Stand-in for the ByteDance.Union ad SDK (rewarded video ads): the types and listener interfaces
// the game uses. Plain: there is no ad network here. Every load answers "no ad" (the listener's
// OnError) unless a test's own call sets AdNetworkStandIn.video; a loaded video, once shown, plays
// to the end (OnVideoComplete, then OnAdClose) only when that setting says so at play time, and is
// otherwise closed early (OnAdClose alone). As from the real SDK, the answers come later, on the
// next engine frame, never inside the call that asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// Not part of the SDK: what the stand-in's ad network does. Only a test sets it.
    /// </summary>
    public static class AdNetworkStandIn
    {
        public enum Video
        {
            None,
            PlayedToEnd,
            ClosedEarly,
        }

        public static Video video = Video.None;
    }

    public enum AdOrientation
    {
        Vertical,
    }

    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }
    }

    public sealed class AdSlot
    {
        private AdSlot()
        {
        }

        public sealed class Builder
        {
            public Builder SetCodeId(string codeId) { return this; }
            public Builder SetSupportDeepLink(bool support) { return this; }
            public Builder SetImageAcceptedSize(int width, int height) { return this; }
            public Builder SetRewardName(string name) { return this; }
            public Builder SetRewardAmount(int amount) { return this; }
            public Builder SetUserID(string userId) { return this; }
            public Builder SetMediaExtra(string extra) { return this; }
            public Builder SetOrientation(AdOrientation orientation) { return this; }

            public AdSlot Build()
            {
                return new AdSlot();
            }
        }
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public sealed class AdNative
    {
        internal AdNative()
        {
        }

        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            Callbacks.Post(() =>
            {
                if (AdNetworkStandIn.video == AdNetworkStandIn.Video.None)
                {
                    listener.OnError(20001, "no ad");
                    return;
                }
                listener.OnRewardVideoAdLoad(new RewardVideoAd());
                listener.OnRewardVideoCached();
            });
        }
    }

    public sealed class RewardVideoAd
    {
        private IRewardAdInteractionListener _listener;

        internal RewardVideoAd()
        {
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            _listener = listener;
        }

        public void ShowRewardVideoAd()
        {
            IRewardAdInteractionListener listener = _listener;
            Callbacks.Post(() =>
            {
                if (listener == null)
                {
                    return;
                }
                listener.OnAdShow();
                if (AdNetworkStandIn.video == AdNetworkStandIn.Video.PlayedToEnd)
                {
                    listener.OnVideoComplete();
                }
                listener.OnAdClose();
            });
        }
    }

    public sealed class ExpressRewardVideoAd
    {
        private ExpressRewardVideoAd()
        {
        }
    }

    /// <summary>
    /// Hands the SDK's answers to the game on the next frame, from a GameObject of its own.
    /// </summary>
    internal sealed class Callbacks : MonoBehaviour
    {
        private static Callbacks s_Instance;
        private List<Action> _pending = new List<Action>();

        internal static void Post(Action callback)
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("ByteDance.Union callbacks");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<Callbacks>();
            }
            s_Instance._pending.Add(callback);
        }

        void Update()
        {
            List<Action> due = _pending;
            _pending = new List<Action>();
            foreach (Action callback in due)
            {
                callback();
            }
        }
    }
}
