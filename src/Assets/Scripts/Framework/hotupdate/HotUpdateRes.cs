/*
 * Brings the local resource and config folders up to date with a server by comparing per-file
 * version lists. Init picks the local data root, creates the shared dictionaries and queues, and
 * starts two coroutine chains, one for Res and one for Cfg. Each chain reads the local version
 * file, then the server's, and queues every file whose entry is new or changed. It then downloads
 * that queue one file at a time, overwriting each local copy. Only when a queue drains is the
 * server list written over the local version file.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;


public class HotUpdateRes : MonoBehaviour
{

    /// <summary>
    /// Callback run by DownLoad once a request finishes; the WWW is disposed right after it
    /// returns, so text or bytes must be read inside it.
    /// </summary>
    public delegate void HandleFinishDownload(WWW www);
 
    Dictionary<string, string> LocalResVersion;//本地资源版本
    Dictionary<string, string> ServerResVersion;//服务器资源版本

    Dictionary<string, string> LocalCfgVersion;//本地配置版本
    Dictionary<string, string> ServerCfgVersion;//服务器配置版本


    List<string> NewResFiles;//需要下载的资源文件
    List<string> NewCfgFiles;//需要下载的Cfg

    string VERSION_FILE = "version";//version文件

    /// <summary>
    /// Local data root, set by Init with a trailing slash, so folder names and file keys are
    /// appended by plain concatenation.
    /// </summary>
    string path = string.Empty;

    string serverpathRes = string.Empty;//文件下载路径
    string sreverPathCfg = string.Empty;


    /// <summary>
    /// Must run before any other method, since every later step uses the dictionaries and queues
    /// created here; a second call replaces them and starts new chains.
    /// </summary>
    public void Init ()
    {

        if(RuntimePlatform.WindowsEditor == Application.platform ||
           RuntimePlatform.WindowsPlayer == Application.platform)//windows
        {
            path = Application.dataPath + "/AssetBundles/Data/";
        }else//android ios
        {
            path = Application.persistentDataPath + "/Data/";
        }

          

            LocalResVersion = new Dictionary<string, string>();
            ServerResVersion = new Dictionary<string, string>();

            LocalCfgVersion = new Dictionary<string, string>();
            ServerCfgVersion = new Dictionary<string, string>();

            NewResFiles = new List<string>();
            NewCfgFiles = new List<string>();
            HotUpdataResCfg();
	}

    void HotUpdataResCfg()
    {
        // If the local version file is missing, the request fails with empty text,
        // ParseVersionFile leaves LocalResVersion empty, and every server entry is then queued.
        StartCoroutine(DownLoad("file://" + path + "Res/" + VERSION_FILE, new HandleFinishDownload((localVersionRes) => {
            this.ParseVersionFile(localVersionRes.text, this.LocalResVersion);
                
            StartCoroutine(DownLoad(serverpathRes + VERSION_FILE, new HandleFinishDownload((serverVersionRes) => {
                if (!string.IsNullOrEmpty(serverVersionRes.error)) return;//服务器版本获取失败 本地版本文件不变
                ParseVersionFile(serverVersionRes.text, ServerResVersion);
                ContrastVersion(this.ServerResVersion, this.LocalResVersion, this.NewResFiles);
                    
                    
                DownLoadRes();//开始下载

            })));//下载文件                      
                
        })));// 本地版本信息


        //再检查 Cfg 文件
        StartCoroutine(DownLoad("file://" + path + "Cfg/" + VERSION_FILE, new HandleFinishDownload((localVersionCfg) => {
            // The Cfg chain starts without waiting for the Res chain, so the two run interleaved
            // and share only path.
            this.ParseVersionFile(localVersionCfg.text, this.LocalCfgVersion);
                
            StartCoroutine(DownLoad(sreverPathCfg + VERSION_FILE, new HandleFinishDownload((serverVersionCfg) => {
                if (!string.IsNullOrEmpty(serverVersionCfg.error)) return;//服务器版本获取失败 本地版本文件不变
                ParseVersionFile(serverVersionCfg.text, ServerCfgVersion);
                ContrastVersion(ServerCfgVersion, this.LocalCfgVersion, this.NewCfgFiles);
                    
                DownLoadCfg();//开始下载

            })));//下载文件                            

        })));// 本地版本信息            
    }

    /// <summary>
    /// Works through NewResFiles one file per pass: each successful download calls back into this
    /// method, so the next file is fetched only after the previous one is written.
    /// </summary>
    void DownLoadRes()
    {
        // An empty queue means every queued file was handled, so the server list becomes the local
        // one; with nothing queued this still rewrites the file.
        if(NewResFiles.Count == 0)
        {
            UpdateLocalVersionFile(path + "Res/" + VERSION_FILE, ServerResVersion);//更新本地版本文件
        }else
        {

            string file = NewResFiles[0];
            NewResFiles.RemoveAt(0);

            // A name that resolves outside the data root is logged and skipped, and the loop moves
            // on at once without a request.
            if (!IsInsideBase(path, file))
            {
                AlvaraLogger.LogError("invalid file name: " + file);
                DownLoadRes();
                return;
            }

            StartCoroutine(DownLoad(serverpathRes + file, new HandleFinishDownload((WWW www) =>
                {
                    if (!string.IsNullOrEmpty(www.error)) return;//下载失败 不覆盖本地文件 也不更新版本文件
                    ReplaceLocalResCfg(path + file, www.bytes);

                    DownLoadRes();//Notice 重复循环调用
                }))); 
        }
    }

    void DownLoadCfg()
    {
        if(NewCfgFiles.Count == 0)
        {
            UpdateLocalVersionFile(path+ "Cfg/" + VERSION_FILE, ServerCfgVersion);//更新本地版本文件

        }else{
            string file = NewCfgFiles[0];
            NewCfgFiles.RemoveAt(0);
            if (!IsInsideBase(path, file))
            {
                AlvaraLogger.LogError("invalid file name: " + file);
                DownLoadCfg();
                return;
            }
            StartCoroutine(DownLoad(sreverPathCfg + file , new HandleFinishDownload((WWW www) =>
                {
                    // A failed request returns without recursing, so the rest of the queue and the
                    // version file rewrite wait for a later run.
                    if (!string.IsNullOrEmpty(www.error)) return;//下载失败 不覆盖本地文件 也不更新版本文件
                    ReplaceLocalResCfg(path + file, www.bytes);
                    DownLoadCfg();//Notice 重复循环调用
                }))); 
        }
    }


    /// <summary>
    /// Returns true only when baseDir + file, normalized by Path.GetFullPath, still starts with the
    /// normalized root plus a separator. Example: root /d/Data/ and file ../x give /d/x, which
    /// fails; an empty name fails at once.
    /// </summary>
    private bool IsInsideBase(string baseDir, string file)
    {
        if (string.IsNullOrEmpty(file))
        {
            return false;
        }
        string root = Path.GetFullPath(baseDir);
        // The separator keeps a sibling such as /d/DataX from matching the prefix /d/Data.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
            !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(baseDir + file);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// FileMode.Create truncates an existing file or creates a new one; the containing directory
    /// must already exist.
    /// </summary>
    void ReplaceLocalResCfg(string localResCfgVersion, byte[] data)
    {
        FileStream fs = new FileStream(localResCfgVersion, FileMode.Create);
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();
    }


    /// <summary>
    /// Writes one key,value line per entry, each ending in a newline, the same format
    /// ParseVersionFile reads back.
    /// </summary>
    void UpdateLocalVersionFile(string path,Dictionary<string,string> serverVersion)
    {
        StringBuilder sb = new StringBuilder();
        foreach(KeyValuePair<string,string> kv in serverVersion)
        {
			sb.Append(kv.Key).Append(",").Append(kv.Value).Append("\n");
        }
        FileStream fs = new FileStream(path,FileMode.Create);
        byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
        fs.Write(data,0,data.Length);
        fs.Flush();
        fs.Close();

    }
   
	IEnumerator Show()
	{
		WWW assetfile = new WWW ("file://" + path + "cube.assetbundle");

		yield return assetfile;

		AssetBundle bundle = assetfile.assetBundle;

		bundle.Unload (false);
	}

    /// <summary>
    /// Appends every server key that is absent locally or whose value differs; keys found only
    /// locally are ignored, and newFile is not cleared first. Example: server {a:1, b:2} and local
    /// {a:1, b:3} queue only b.
    /// </summary>
    void ContrastVersion(Dictionary<string,string> serverResCfg,Dictionary<string,string> localResCfg,List<string> newFile)
    {
        foreach (KeyValuePair<string, string> kv in serverResCfg)//服务器版本字典
        {
            string fileKey = kv.Key;
            string fileValue = kv.Value;
            //本地没有该文件 增加到newFile中
            if (!localResCfg.ContainsKey(fileKey))
            {
                newFile.Add(fileKey);
            }
            else
            {
                string value;
                localResCfg.TryGetValue(fileKey, out value);
                if (!fileValue.Equals(value))
                {
                    newFile.Add(fileKey);
                }
            }

        }
        
    }


    /// <summary>
    /// Expects lines of the form name,value; a line without exactly one comma, including the empty
    /// piece after a final newline, is skipped. A repeated name makes Dictionary.Add throw, and a
    /// carriage return before the newline stays in the value.
    /// </summary>
    void ParseVersionFile(string version, Dictionary<string, string> dict)
    {
        if (version == null || version.Length == 0)
        {
            AlvaraLogger.LogError("当前获取的路径为null");
            return;
        }
        string[] fileValue = version.Split('\n');
        foreach (string sumMessage in fileValue)
        {
            string[] value = sumMessage.Split(',');
            if (value != null && value.Length == 2)
            {
                dict.Add(value[0], value[1]);
            }
        }
    }

    IEnumerator DownLoad(string path,HandleFinishDownload finishFun)
    {
        WWW www = new WWW(path);
        yield return www;
        if(finishFun != null)
        {
            finishFun(www);
        }
        www.Dispose();
    }

}
