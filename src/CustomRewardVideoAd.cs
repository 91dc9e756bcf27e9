/*
 * Wraps one ByteDance Union reward video slot so a caller can ask for an ad at any time. Show
 * plays a cached ad, or starts a load and remembers the request so the ad plays once the video is
 * cached. A private load listener passes results back to this object, and each loaded ad gets an
 * interaction listener that reports completion and close. Init must run before Show or Load,
 * because Load uses the stored AdNative and AdSlot. Closing an ad fires CloseHandler and starts
 * loading the next ad.
 */
using System;
using UnityEngine;
using Framework;
using BU = ByteDance.Union;

public class CustomRewardVideoAd
{
    /// <summary>
    /// 广告关闭后回调
    /// </summary>
    public Action<CustomRewardVideoAd> CloseHandler;

    /// <summary>
    /// 观看广告视频是否完成
    /// </summary>
    public bool isComplete = false;

    /// <summary>
    /// 视频广告实例
    /// </summary>
    private BU.AdNative _adNative;
    private BU.AdSlot _adSlot;

    /// <summary>
    /// Set only by OnLoadComplete and reset by Clear; Show uses it to choose between playing now
    /// and loading first.
    /// </summary>
    private BU.RewardVideoAd _rewardAd = null;

    /// <summary>
    /// 视频广告状态
    /// </summary>
    private Status _status;

    /// <summary>
    /// 广告回调
    /// </summary>
    private RewardVideoAdListener _listener;

    /// <summary>
    /// 开始加载时间
    /// </summary>
    private float _loadTime;

    /// <summary>
    /// 待播放等待标记
    /// </summary>
    private bool _waitShow = false;
    
    /// <summary>
    /// 对广告视频进行初始化
    /// </summary>
    public void Init(ByteDance.Union.AdNative adNative, ByteDance.Union.AdSlot adSlot)
    {
        _adNative = adNative;
        _adSlot = adSlot;
    }

    /// <summary>
    /// 视频广告播放
    /// </summary>
    public void Show()
    {
        if (_rewardAd == null)
        {// 为空，先去加载广告视频
            // Set before loading, so OnLoadComplete plays the ad as soon as it is cached.
            _waitShow = true;
            if (_status == Status.NoLoad)
            {
                Load();
            }
            else if (_status == Status.Loading)
            {
                // A load still pending after 10 seconds is dropped and restarted; a younger load
                // is left to finish and still honours the wait flag.
                if (IsLoadOverTime)
                {
                    Clear();
                    Load();
                }
            }
        }
        else
        {// 可以直接播放
            _rewardAd.ShowRewardVideoAd();
        }
    }

    public void Load()
    {
        // Clear detaches the previous listener, so callbacks from an earlier request no longer
        // reach this object.
        Clear();
        _status = Status.Loading;
        _listener = new RewardVideoAdListener(this);
        _adNative.LoadRewardVideoAd(_adSlot, _listener);
        // Unscaled real time, so the timeout keeps counting while the game is paused or
        // time-scaled.
        _loadTime = Time.realtimeSinceStartup;
    }

    public void OnLoadComplete(BU.RewardVideoAd rewardAd)
    {
        _rewardAd = rewardAd;
        // Plays at once only if Show was called during loading; otherwise the ad waits for the
        // next Show.
        if (_waitShow)
        {
            _rewardAd.ShowRewardVideoAd();
            _waitShow = false;
        }
        _status = Status.Loaded;
    }

    public bool IsLoading
    {
        get
        {
            return _status == Status.Loading;
        }
    }

    public void OnLoadError(int code, string message)
    { // 加载广告视频错误
        CLogger.ForceLog("OnError........code=" + code + " message=" + message, "#00ff00");
        // Going back to NoLoad lets the next Show start a fresh load instead of waiting on the
        // failed one.
        Clear();
    }

    public void OnVideoError()
    {
        Clear();
    }

    public bool IsLoadOverTime
    {
        get
        {
            if (IsLoading)
            {
                // Example: a load started at 100.0 s counts as overtime at 110.5 s but not at
                // exactly 110.0 s, because the comparison is strict.
                if (Time.realtimeSinceStartup - _loadTime > 10)
                {
                    return true;
                }
            }
            return false;
        }
    }
    
    public void OnRewardVideoClose(bool isComplete)
    {
        this.isComplete = isComplete;
        if (CloseHandler != null)
        {
            CloseHandler(this);
        }
        // Reloads right after close so the next Show can play without waiting; Load also drops the
        // ad just shown.
        Load();
    }

    private void Clear()
    {
        _status = Status.NoLoad;
        if (_listener != null)
        {
            _listener.Clear();
            _listener = null;
        }
        if (_rewardAd != null)
        {
            _rewardAd = null;
        }

    }

    /// <summary>
    /// 视频加载结果和加载后数据回调接口。
    /// </summary>
    private sealed class RewardVideoAdListener : BU.IRewardVideoAdListener
    {
        private CustomRewardVideoAd _videoAgent;
        private BU.RewardVideoAd videoAd;
        public RewardVideoAdListener(CustomRewardVideoAd videoAgent)
        {
            _videoAgent = videoAgent;
        }

        public void OnError(int code, string message)
        {
            if (_videoAgent != null)
            {
                _videoAgent.OnLoadError(code, message);
            }
        }

        /// <summary>
        /// The ad is stored but not passed on yet; the agent gets it only in OnRewardVideoCached,
        /// once the video can play.
        /// </summary>
        public void OnRewardVideoAdLoad(BU.RewardVideoAd videoAd)
        {
            this.videoAd = videoAd;
            if (_videoAgent != null)
            {
                videoAd.SetRewardAdInteractionListener(
                    new RewardAdInteractionListener(_videoAgent)
                );
            }
        }

        public void OnExpressRewardVideoAdLoad(BU.ExpressRewardVideoAd ad)
        {
        }

        public void OnRewardVideoCached()
        {
            if (_videoAgent != null)
            {
                _videoAgent.OnLoadComplete(videoAd);
            }
        }

        public void Clear()
        {
            // Removing the back reference makes this listener ignore any later load callbacks.
            _videoAgent = null;
        }
    }
    /// <summary>
    /// 激励视频广告回调
    /// </summary>
    private sealed class RewardAdInteractionListener : BU.IRewardAdInteractionListener
    {
        private CustomRewardVideoAd videoAgent;
        /// <summary>
        /// A new listener is created for each loaded ad, so this starts false; a close without
        /// OnVideoComplete is reported as not finished.
        /// </summary>
        private bool isComplete = false;

        public RewardAdInteractionListener(CustomRewardVideoAd videoAgent)
        {
            this.videoAgent = videoAgent;
        }
        public void OnAdShow()
        {
            
        }

        public void OnAdVideoBarClick()
        {
        }

        public void OnAdClose()
        {
            videoAgent.OnRewardVideoClose(isComplete);
        }

        public void OnVideoComplete()
        {
            isComplete = true;
        }

        public void OnVideoError()
        {
            videoAgent.OnVideoError();
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
        }
    }

    private enum Status
    {
        NoLoad,   // 未加载
        Loading,  // 广告加载中
        Loaded,   // 加载完成，等待播放
        Clear,
    }
}
