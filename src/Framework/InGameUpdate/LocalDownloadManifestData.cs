/*
 * Keeps an in-memory map from asset path to DownloadFileInfo for files already downloaded, and
 * persists it as JSON in a file under FileUtils.LocalResRootPath. Init must run first, since it
 * sets the file path and creates the map that every other method uses. Load then replaces the map
 * from disk if the file exists, AddDownloadItem adds or overwrites entries, and Save writes the
 * version and all entries back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Framework.Download;
using UnityEngine;

namespace Framework.InGameUpdate
{
    /// <summary>
    /// 已下载文件数据
    /// </summary>
    public class LocalDownloadManifestData
    {
        private string kLocalDownloadManifestDataFilePath;
        
        private string _version;
        // assets name:downloadfileinfo
        private Dictionary<string, DownloadFileInfo> _assets = null;
        public LocalDownloadManifestData()
        { }
        public void Init()
        {
            kLocalDownloadManifestDataFilePath = FileUtils.LocalResRootPath + InGameUpdateDefs.kLocalDownloadManifestDataFile;

            _version = string.Empty;
            _assets = new Dictionary<string, DownloadFileInfo>();
        }

        public bool IsLocal(string file)
        {
            return _assets.ContainsKey(file);
        }
        public DownloadFileInfo GetLocalFileInfo(string file)
        {
            // Throws KeyNotFoundException when the file has no entry, so check IsLocal first.
            return _assets[file];
        }
        public void Load()
        {
            if(File.Exists(kLocalDownloadManifestDataFilePath))
            {
                var downloadmanifesttext = File.ReadAllText(kLocalDownloadManifestDataFilePath);
                var manifestdata = JsonUtility.FromJson<DownloadManifestData>(downloadmanifesttext);

                _version = manifestdata.version;
                // Clearing first makes Load a full replace, and a duplicate path inside the JSON
                // would make Add throw.
                _assets.Clear();
                for (int i = 0; i < manifestdata.assets.Length; i++)
                {
                    _assets.Add(manifestdata.assets[i].path, manifestdata.assets[i]);
                }

                CLogger.Log("LocalDownloadManifestDataMgr:Load() - path: " + kLocalDownloadManifestDataFilePath);
            }
            
        }

        public void Save()
        {
            var writejson = JsonUtility.ToJson(new DownloadManifestData()
            {
                version = _version,
                assets = _assets.Values.ToArray()
            });
            
            FileUtils.Instance.CheckDirExistsForFile(kLocalDownloadManifestDataFilePath);
            FileUtils.Instance.WriteFile(writejson, kLocalDownloadManifestDataFilePath);

            CLogger.Log("LocalDownloadManifestDataMgr:Save() - path: " + kLocalDownloadManifestDataFilePath);
        }

        public void AddDownloadItem(DownloadFileInfo item)
        {
            // Indexer assignment means a repeated path overwrites the earlier entry instead of
            // throwing.
            _assets[item.path] = item;
        }
    }
}
