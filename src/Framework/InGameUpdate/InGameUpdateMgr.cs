/*
 * Fetches a remote JSON manifest, compares each requested group's files against the local manifest
 * by md5, and hands the changed files to DownloadMgr one group at a time while later groups wait
 * in a queue. Each stage is broadcast through EventCenter, and this class's own listeners forward
 * it to the Lua handler registered for that event type. Stages that wait on Lua (manifest retry,
 * starting a download that still has bytes to fetch, retry after a failed file) store a
 * continuation in _nextAction, and nothing moves until Lua calls DoNext. When a group's files have
 * all arrived, a MoveFileThread receives them with the local manifest, then the group is reported
 * done and the next queued group starts. A successful RequestDownloadManifest must come before
 * GetAssetsDownloadState or StartDownload, since both read _remoteManifestData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Framework.Download;

namespace Framework.InGameUpdate
{
    public class InGameUpdateMgr : Framework.Singleton<InGameUpdateMgr>
    {
        private DownloadManifestData _remoteManifestData;
        private LocalDownloadManifestData _localManifestData;
        private DownloadMgr _downloadMgr;

        /// <summary>
        /// Selects packageUrl_backup instead of packageUrl in _Download; every
        /// RequestDownloadManifest call resets it to false, so SetDownloadFromSourceResServer only
        /// takes effect when called after the manifest request.
        /// </summary>
        private bool _isDownloadFromSourceResServer = false;

        /// <summary>
        /// Interval handed to the Scheduler between GroupDownloadProgress broadcasts while a group
        /// is transferring.
        /// </summary>
        private readonly float kDownloadProgressTickInterval = 0.03333f;
        string _ingameupdateManifestUrl;
        /// <summary>
        /// Group keys accepted by StartDownload, queued ones included, until GroupDownloadSuccess
        /// or a disk-space failure removes them; membership makes GetAssetsDownloadState report
        /// Downloading and makes a repeat StartDownload return false.
        /// </summary>
        List<String> _downloadingGroupList;
        /// <summary>
        /// Transfer list of the active group; _OnFileDownload compares the count of completed files
        /// against its Count.
        /// </summary>
        List<string> _downloadingList;

        /// <summary>
        /// Groups whose download list was computed while another group was busy; drained one at a
        /// time from _OnMoveFileFinished.
        /// </summary>
        Queue<DownloadGroup> _pendingQueue;
        bool _isDownloading = false;
        /// <summary>
        /// Number of files of the active group that completed, not a position in the list.
        /// </summary>
        int _currDownloadingIdx;
        string _currDownloadingGroup;

        MoveFileThread _moveFileThread;

        /// <summary>
        /// Holds one Lua handler per event type, filled by AddListener.
        /// </summary>
        Dictionary<InGameUpdateEventType, LuaHandlerEntry> _handlerMap;

        public InGameUpdateMgr()
        {
            _downloadingGroupList = new List<string>();

            _pendingQueue = new Queue<DownloadGroup>();

            // A single DownloadMgr serves every group, keeping its transfer state in the temp root
            // and the breakpoint info file.
            _downloadMgr = new DownloadMgr(FileUtils.LocalTempResRootPath2, InGameUpdateDefs.kBreakpointTransferInfoFile);

            _localManifestData = new LocalDownloadManifestData();
            _localManifestData.Init();

            _handlerMap = new Dictionary<InGameUpdateEventType, LuaHandlerEntry>();

            // Each listener's generic delegate type must match the argument types its Broadcast
            // call passes, e.g. StartDownloadNotify is sent with string, long, long and Action.
            EventCenter.AddListener<Action>((int)InGameUpdateEventType.RequestDownloadManifestFailed, _OnRequestDownloadManifestFailed);
            EventCenter.AddListener((int)InGameUpdateEventType.RequestDownloadManifestSuccess, _OnRequestDownloadManifestSuccess);
            EventCenter.AddListener<string, long, long, Action>((int)InGameUpdateEventType.StartDownloadNotify, _OnStartDownloadNotify);
            EventCenter.AddListener((int)InGameUpdateEventType.DiskSpaceInsufficient, _OnDiskSpaceInsufficient);
            EventCenter.AddListener<long, long>((int)InGameUpdateEventType.GroupDownloadProgress, _OnGroupDownloadProgress);
            EventCenter.AddListener<DownloadTask, Action>((int)InGameUpdateEventType.GroupDownloadFail, _OnGroupDownloadFail);
            EventCenter.AddListener<string>((int)InGameUpdateEventType.GroupDownloadSuccess, _OnGroupDownloadSuccess);
        }

        public void SetDownloadFromSourceResServer()
        {
            _isDownloadFromSourceResServer = true;
        }

        public void RequestDownloadManifest(string domain, string appCode, int platform, string channel)
        {
            this._isDownloadFromSourceResServer = false;
            // The built URL already has a query string, so _RequestDownloadManifest appends its
            // cache-busting parameter with "&".
            _ingameupdateManifestUrl = string.Format("http://{0}/manifest/{1}/ingameupdate.manifest?p={2}&c1={3}", domain, appCode, platform, channel);
            MainThreadRunner.Instance.StartCoroutine(_RequestDownloadManifest(() =>
            {
                EventCenter.Broadcast((int)InGameUpdateEventType.RequestDownloadManifestSuccess);
            },
                () =>
                {
                    EventCenter.Broadcast((int)InGameUpdateEventType.RequestDownloadManifestFailed,
                        new Action(() =>
                        {
                            // The retry goes through the URL overload with the URL already built,
                            // so it is not rebuilt from the domain and codes.
                            RequestDownloadManifest(_ingameupdateManifestUrl);
                        })
                        );
                }
            ));
        }

        public void RequestDownloadManifest(string manifestUrl)
        {
            this._isDownloadFromSourceResServer = false;
            _ingameupdateManifestUrl = manifestUrl;
            MainThreadRunner.Instance.StartCoroutine(_RequestDownloadManifest(() =>
            {
                EventCenter.Broadcast((int)InGameUpdateEventType.RequestDownloadManifestSuccess);
            },
                () =>
                {
                    EventCenter.Broadcast((int)InGameUpdateEventType.RequestDownloadManifestFailed,
                        new Action(() =>
                        {
                            RequestDownloadManifest(_ingameupdateManifestUrl);
                        })
                        );
                }
            ));
        }

        /// <summary>
        /// Returns Downloading for a known group, otherwise checks each file against the local and
        /// remote manifests; an empty fileList skips the loop and yields DidNotDownloaded.
        /// </summary>
        public AssetsDownloadState GetAssetsDownloadState(string groupKey, string[] fileList)
        {
            if (fileList == null || fileList.Length == 0)
            {
                CLogger.LogError("InGameUpdateMgr::GetAssetsDownloadState() - 参数不能为null！");
            }

            AssetsDownloadState state = AssetsDownloadState.DidNotDownloaded;
            if (_downloadingGroupList.Contains(groupKey))
            {
                state = AssetsDownloadState.Downloading;
                return state;
            }

            for (int i = 0; i < fileList.Length; i++)
            {
                var file = fileList[i];
                if (_localManifestData.IsLocal(file))
                {
                    var localfileinfo = _localManifestData.GetLocalFileInfo(file);
                    // Looked up by the local entry's path; a file missing from the remote manifest
                    // counts as up to date.
                    var foundremotefileinfo = _remoteManifestData.Find(localfileinfo.path);
                    if (foundremotefileinfo == null || foundremotefileinfo.md5 == localfileinfo.md5)
                    {
                        // Latest is only set when the last file passes, so every file must match;
                        // e.g. for ["a","b"] both local with equal md5 the result becomes Latest
                        // at i=1, while "b" not being local gives DidNotDownloaded.
                        if (i == fileList.Length - 1)
                        {
                            state = AssetsDownloadState.Latest;
                        }
                    }
                    else
                    {
                        state = AssetsDownloadState.HasNewUpdate;
                        break;
                    }
                }
                else
                {
                    state = AssetsDownloadState.DidNotDownloaded;
                    break;
                }
            }
            return state;
        }

        public bool StartDownload(string groupKey, string[] groupFiles)
        {
            if (groupFiles == null || groupFiles.Length == 0)
            {
                CLogger.LogError("InGameUpdateMgr::StartDownload() - 参数不能为null！");
            }

            if (_downloadingGroupList.Contains(groupKey))
            {
                CLogger.Log("分组 " + groupKey + " 已添加到下载队列！");

                return false;
            }

            // The group is marked before its list is built and stays marked even if nothing needs
            // fetching, until the success path removes it.
            _downloadingGroupList.Add(groupKey);

            // 计算出需要下载的文件
            List<DownloadFileInfo> _downloadList = new List<DownloadFileInfo>();
            for (int i = 0; i < groupFiles.Length; i++)
            {
                var filepath = groupFiles[i];
                // A local file is fetched only when the remote md5 differs; a local file absent
                // from the remote manifest is skipped without a log.
                if (_localManifestData.IsLocal(filepath))
                {

                    var localfileInfo = _localManifestData.GetLocalFileInfo(filepath);
                    var foundremotefileinfo = _remoteManifestData.Find(filepath);
                    if (foundremotefileinfo != null && foundremotefileinfo.md5 != localfileInfo.md5)
                    {
                        _downloadList.Add(foundremotefileinfo);
                    }
                }
                else
                {
                    var foundremotefileinfo = _remoteManifestData.Find(filepath);
                    if(foundremotefileinfo != null)
                    {
                        _downloadList.Add(foundremotefileinfo);
                    }
                    else
                    {
                        CLogger.LogError("InGameUpdateMgr::StartDownload() - _remoteManifestData doesn't contains file: " + filepath);
                    }
                    
                }
            }
            // Returns true even when _CheckDownload only queues the group behind a busy one.
            _CheckDownload(groupKey, _downloadList);
            return true;
        }

        private void _CheckDownload(string groupKey, List<DownloadFileInfo> downloadList)
        {
            if (!_isDownloading)
            {
                // Busy from here: a group started while this one waits for DoNext is queued.
                _isDownloading = true;
                _currDownloadingGroup = groupKey;

                // The totals read below are taken from _downloadMgr after this call, so they cover
                // this group's transfer, including bytes already received earlier.
                _downloadingList = _downloadMgr.StartContinueTransfer(downloadList);
                if (_downloadingList.Count > 0)
                {
                    _currDownloadingIdx = 0;

                    // When no bytes remain the download starts at once without asking Lua.
                    long diff = _downloadMgr.TotalBytesToReceive - _downloadMgr.TotalReceivedBytes;
                    if(diff > 0)
                    {
                        // The native call falls back to -1, which skips the disk check and goes
                        // straight to the notify.
                        var diskLeftSpace = NativeMgr.Instance.CallStaticLongDefault("com.nortevex.wrap.StorageWrap", "getAvailableInternalSize", "{}", -1);
                        if (diskLeftSpace != -1)
                        {
                            // 52428800 is 50 × 1024 × 1024, a 50 MB margin; e.g. with 200 MB still
                            // to receive, free space under 250 MB counts as insufficient.
                            if (diskLeftSpace < _downloadMgr.TotalBytesToReceive - _downloadMgr.TotalReceivedBytes + 52428800L)
                            {
                                CLogger.LogWarn("InGameUpdateMgr::_CheckDownload() - 磁盘空间必须至少是补丁包解压后大小+50MB, diskLeftSpace:" + diskLeftSpace + ", 补丁包大小:" + diff);
                                _isDownloading = false;
                                // Dropping the group lets a later StartDownload for it try again.
                                _downloadingGroupList.Remove(_currDownloadingGroup);
                                EventCenter.Broadcast((int)InGameUpdateEventType.DiskSpaceInsufficient);
                            }
                            else
                            {
                                // The transfer waits until Lua calls DoNext, which runs the stored
                                // continuation.
                                EventCenter.Broadcast((int)InGameUpdateEventType.StartDownloadNotify, _currDownloadingGroup, _downloadMgr.TotalReceivedBytes, _downloadMgr.TotalBytesToReceive, new Action(()=> {
                                    _Download(_downloadingList);
                                }));
                            }
                        }
                        else  
                        {
                            EventCenter.Broadcast((int)InGameUpdateEventType.StartDownloadNotify, _currDownloadingGroup, _downloadMgr.TotalReceivedBytes, _downloadMgr.TotalBytesToReceive, new Action(() => {
                                _Download(_downloadingList);
                            }));
                        }
                    }
                    else
                    {
                        _Download(_downloadingList);
                    }
                }
                else
                {
                    // With nothing to fetch the group goes straight to the move and success steps.
                    _OnAllDownloaded();
                }
            }
            else
            {
                // The list is already computed, so a queued group is not compared with the
                // manifests again when it starts.
                _pendingQueue.Enqueue(new DownloadGroup(groupKey, downloadList));
            }
        }

        private void _Download(List<string> downloadList)
        {
            _isDownloading = true;

            _downloadMgr.StartService();

            _StartDownloadProgressTick();

            // Every file of the list is fetched from the chosen package URL into the temp root,
            // and each finished task is reported to _OnFileDownload.
            _downloadMgr.AsyncDownloadList(downloadList, !_isDownloadFromSourceResServer ? _remoteManifestData.packageUrl : _remoteManifestData.packageUrl_backup, FileUtils.LocalTempResRootPath2, _OnFileDownload);
        }

        private void _OnFileDownload(DownloadTask task)
        {
            // Only complete tasks advance the count; the group finishes when the count equals the
            // size of _downloadingList.
            if (task.status == DownloadStatus.Complete)
            {
                _currDownloadingIdx++;

                if (_currDownloadingIdx == _downloadingList.Count)
                {
                    _OnAllDownloaded();
                }
            }
            else
            {
                string error = "InGameUpdateMgr::_OnFileDownload() - Failed:" + task.url + "#" + _currDownloadingIdx + "," + task.errorCode.ToString();
                CLogger.LogWarn(error);
                // The service is stopped and progress saved before Lua hears of the failure; the
                // retry continuation only restarts the service.
                _downloadMgr.StopService();
                _downloadMgr.SaveTransferProgress("SaveOnError:" + task.file);
                EventCenter.Broadcast((int)InGameUpdateEventType.GroupDownloadFail, task, new Action(()=> {
                    _downloadMgr.StartService();
                }));
            }
        }

        private void _OnAllDownloaded()
        {
            // Stops the transfer and the progress tick, saves transfer progress, then hands all
            // transferred files and the local manifest to a MoveFileThread whose callback
            // continues in _OnMoveFileFinished.
            _downloadingList.Clear();
            _downloadMgr.StopService();
            _downloadMgr.SaveTransferProgress("SaveOnAllDownloaded:");
            _CloseDownloadProgressTick();

            _moveFileThread = new MoveFileThread(_downloadMgr.AllTransferFiles, _localManifestData);
            _moveFileThread.StartMoveFile(() =>
            {
                _OnMoveFileFinished();
            });
        }

        private void _OnMoveFileFinished()
        {
            // Its listener removes the group from _downloadingGroupList and calls Lua before the
            // busy flag clears and the next group starts.
            EventCenter.Broadcast((int)InGameUpdateEventType.GroupDownloadSuccess, _currDownloadingGroup);

            _isDownloading = false;

            _downloadMgr.Dispose();

            _moveFileThread = null;

            // Only one queued group is started here; the rest wait for its own
            // _OnMoveFileFinished.
            if (_pendingQueue.Count > 0)
            {
                var downloadGroup = _pendingQueue.Dequeue();

                _CheckDownload(downloadGroup.groupKey, downloadGroup.downloadList);
            }
        }

        /// <summary>
        /// Called by the Scheduler at kDownloadProgressTickInterval between
        /// _StartDownloadProgressTick and _CloseDownloadProgressTick.
        /// </summary>
        private void _DownloadProgressTick()
        {
            EventCenter.Broadcast((int)InGameUpdateEventType.GroupDownloadProgress, _downloadMgr.TotalReceivedBytes, _downloadMgr.TotalBytesToReceive);
        }

        private void _StartDownloadProgressTick()
        {
            SingletonSpawningMonoBehaviour<Scheduler>.Instance.AddListener(_DownloadProgressTick, kDownloadProgressTickInterval);
        }

        private void _CloseDownloadProgressTick()
        {
            SingletonSpawningMonoBehaviour<Scheduler>.Instance.RemoveListener(_DownloadProgressTick);
        }

        IEnumerator _RequestDownloadManifest(Action successCb, Action failedCb)
        {
            string manifestUrl;
            // Appends a parameter holding the seconds since 1970 so each request has a distinct
            // URL, using "&" when a query string exists and "?" otherwise.
            if (_ingameupdateManifestUrl.Contains("?"))
            {
                manifestUrl = _ingameupdateManifestUrl + "&__cdn_asset_version__=" + (DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
            }
            else
            {
                manifestUrl = _ingameupdateManifestUrl + "?__cdn_asset_version__=" + (DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
            }

            WWW www = new WWW(manifestUrl);
            yield return www;

            // Each of the three failure paths (request error, parse exception, null manifest or
            // empty version) logs, disposes the request and calls failedCb.
            if (!string.IsNullOrEmpty(www.error))
            {
                CLogger.LogError("InGameUpdateMgr::_RequestDownloadManifest() - error:" + www.error);
                www.Dispose();

                failedCb?.Invoke();
                yield break;
            }

            try
            {
                _remoteManifestData = JsonUtility.FromJson<DownloadManifestData>(www.text);
            }
            catch (Exception e)
            {
                CLogger.LogError("InGameUpdateMgr::_RequestDownloadManifest() - parse ingameupdate.manifest exception:" + e.Message);
                www.Dispose();

                failedCb?.Invoke();
                yield break;
            }

            if (_remoteManifestData == null || string.IsNullOrEmpty(_remoteManifestData.version))
            {
                CLogger.LogError("InGameUpdateMgr::_RequestDownloadManifest() - failed: ingameupdate.manifest文件为空！");
                www.Dispose();

                failedCb?.Invoke();
                yield break;
            }
            // The local manifest is reloaded only after a valid remote manifest, before successCb
            // broadcasts success.
            _localManifestData.Load();

            successCb?.Invoke();

            www.Dispose();
            www = null;
        }

        /// <summary>
        /// 添加Lua事件响应
        /// </summary>
        public void AddListener(InGameUpdateEventType eventType, LuaFunction handler, LuaTable handlerTarget)
        {
            // Dictionary.Add throws ArgumentException on a second handler for the same event type.
            _handlerMap.Add(eventType, new LuaHandlerEntry(handler, handlerTarget));
        }

        /// <summary>
        /// Lua请求执行之前阻塞的流程
        /// </summary>
        public void DoNext()
        {
            // Runs the continuation stored by the latest event that waits on Lua; does nothing if
            // none was stored.
            _nextAction?.Invoke();
        }

        /// <summary>
        /// Written by the manifest-failure, start-notify and download-fail handlers; each new one
        /// overwrites the last.
        /// </summary>
        private Action _nextAction;

        private void _OnRequestDownloadManifestSuccess()
        {
            // Events with no registered Lua handler are ignored, though the waiting handlers still
            // store their continuation first.
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.RequestDownloadManifestSuccess);
            if (entry != null)
            {
                entry.Call();
            }
        }

        private void _OnRequestDownloadManifestFailed(Action requestAgain)
        {
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.RequestDownloadManifestFailed);
            _nextAction = requestAgain;
            if (entry != null)
            {
                entry.Call();
            }
        }

        private void _OnDiskSpaceInsufficient()
        {
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.DiskSpaceInsufficient);
            if (entry != null)
            {
                entry.Call();
            }
        }

        /// <summary>
        /// Lua receives the group, received and total bytes, and must call DoNext to begin the
        /// transfer.
        /// </summary>
        private void _OnStartDownloadNotify(string downloadGroup, long currReceivedBytes, long totalBytesToReceive, Action startDownload)
        {
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.StartDownloadNotify);
            _nextAction = startDownload;
            if (entry != null)
            {
                entry.Call(downloadGroup, currReceivedBytes, totalBytesToReceive);
            }
        }

        private void _OnGroupDownloadProgress(long currReceivedBytes, long totalBytesToReceive)
        {
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.GroupDownloadProgress);
            if (entry != null)
            {
                entry.Call(currReceivedBytes, totalBytesToReceive);
            }
        }

        private void _OnGroupDownloadFail(DownloadTask task, Action downloadAgain)
        {
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.GroupDownloadFail);
            _nextAction = downloadAgain;
            if (entry != null)
            {
                // Lua receives the failed task's URL and error code; calling DoNext restarts the
                // download service.
                entry.Call(task.url, task.errorCode);
            }
        }

        private void _OnGroupDownloadSuccess(string downloadGroup)
        {
            // Removed before the Lua call, so the handler already sees the group as no longer
            // downloading.
            _downloadingGroupList.Remove(downloadGroup);
            var entry = _handlerMap.GetValueOrDefault(InGameUpdateEventType.GroupDownloadSuccess);
            if (entry != null)
            {
                entry.Call(downloadGroup);
            }
        }
    }
}
