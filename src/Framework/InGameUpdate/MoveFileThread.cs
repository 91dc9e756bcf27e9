/*
 * Copies downloaded patch files from FileUtils.LocalTempResRootPath2 into
 * FileUtils.LocalResRootPath on a worker thread, while a coroutine on MainThreadRunner polls each
 * frame until that thread ends and then invokes the callback. For each file copied, it records the
 * path with VersionMgr and adds the file's info to the shared LocalDownloadManifestData. After the
 * loop it updates and saves the version data, saves the manifest and removes the temp folder. The
 * callback runs only after all of that work has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Framework;
using Framework.Download;
using Framework.HotUpdate;

namespace Framework.InGameUpdate
{
    /// <summary>
    /// 移动下载的补丁文件至缓存路径线程
    /// </summary>
    class MoveFileThread
    {
        private Thread _moveFileThread;
        private DownloadFileTransferInfo[] _allTransferedFiles;
        private LocalDownloadManifestData _localManifestData;
        public MoveFileThread(DownloadFileTransferInfo[] allTransferedFiles, LocalDownloadManifestData localManifestData)
        {
            _allTransferedFiles = allTransferedFiles;
            _localManifestData = localManifestData;
        }

        public void StartMoveFile(Action finishedCb)
        {
            SingletonSpawningMonoBehaviour<MainThreadRunner>.Instance.StartCoroutine(_StartMoveFileThread(finishedCb));
        }

        private IEnumerator _StartMoveFileThread(Action cb)
        {
            _moveFileThread = new Thread(new ThreadStart(_MoveFileThreadRun));
            _moveFileThread.Start();

            // Polling IsAlive once per frame keeps the main thread running while the copy happens,
            // and delays the callback until the worker ends.
            while(_moveFileThread.IsAlive)
            {
                yield return null;
            }
            _StopMoveFileThread();
            yield return null;

            cb.Invoke();
        }

        private void _StopMoveFileThread()
        {
            if(_moveFileThread != null && _moveFileThread.IsAlive)
            {
                _moveFileThread.Abort();
                _moveFileThread = null;
            }
        }

        private void _MoveFileThreadRun()
        {
            // 先全部移动文件
            string srcfile;
            string destfile;
            for (int i = 0; i < _allTransferedFiles.Length; i++)
            {
                srcfile = FileUtils.LocalTempResRootPath2 + _allTransferedFiles[i].path;
                destfile = FileUtils.LocalResRootPath + _allTransferedFiles[i].path;

                // Rejects a path whose resolved form leaves its root, such as one containing ..
                // segments; such a file is skipped and neither copied nor recorded.
                if (!_IsUnderDir(FileUtils.LocalTempResRootPath2, srcfile) || !_IsUnderDir(FileUtils.LocalResRootPath, destfile))
                {
                    CLogger.LogError("MoveFileThread::_MoveFileThreadRun() - invalid file path: " + _allTransferedFiles[i].path);
                    continue;
                }

                // File.Copy without the overwrite flag throws if the destination exists, so any
                // old copy is deleted first.
                if(File.Exists(destfile))
                {
                    File.Delete(destfile);
                }

                FileUtils.Instance.CheckDirExistsForFile(destfile);
                File.Copy(srcfile, destfile);

                // 更新至本地缓存版本文件
                VersionMgr.Instance.UpdateLocalCacheData(_allTransferedFiles[i].path);

                _localManifestData.AddDownloadItem(new DownloadFileInfo()
                {
                    path = _allTransferedFiles[i].path,
                    md5 = _allTransferedFiles[i].md5,
                    size = _allTransferedFiles[i].size,
                    ver = _allTransferedFiles[i].ver
                });
            }
            // 最后更新本地缓存版本文件，保持文件数据和版本信息一致性
            VersionMgr.Instance.UpdateLocalVersionData();
            VersionMgr.Instance.SaveLocalCacheVersionData();

            _localManifestData.Save();

            _ClearTempDir();
        }

        private static bool _IsUnderDir(string rootPath, string filePath)
        {
            // A null or empty root resolves to the current directory, and a trailing separator is
            // added so that, for example, root /a/res becomes /a/res/ and /a/res2/x does not
            // match.
            string root = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(filePath);
            // The length check rejects a path equal to the root itself, which is the folder rather
            // than a file under it.
            return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
        }

        private void _ClearTempDir()
        {
            string dirpath = FileUtils.LocalTempResRootPath2;
            if (Directory.Exists(dirpath))
            {
                // Top-level files are deleted one by one, then the recursive Directory.Delete
                // removes the folder and anything still inside it.
                string[] allfiles = Directory.GetFiles(dirpath);
                for (int j = 0; j < allfiles.Length; j++)
                {
                    File.Delete(allfiles[j]);
                }

                Directory.Delete(dirpath, true);
            }
        }
    }
}
