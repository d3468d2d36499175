/*
 * Opens a named data file as a Stream, looking first in the persistent data folder and then in the
 * streaming assets folder. GetPath picks the folder, and LoadFileToStream reads the chosen path.
 * Paths containing "://" are read through WWW and copied into memory; other paths are opened
 * directly as files. Any failure yields null instead of an exception.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MiniGame.FrameWork
{
    public class ConfigLoadManager
    {

        #region 单实例模式
        static readonly ConfigLoadManager _instance = new ConfigLoadManager();

        public static ConfigLoadManager Instance
        {
            get { return _instance; }
        }

        public ConfigLoadManager()
        {
        }

        #endregion

      


        /// <summary>
        /// Shared across calls, but each call creates and disposes its own instance before
        /// returning.
        /// </summary>
        WWW _www;

       
        /// <summary>
        /// 同步加载文件，加载错误返回null
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Stream LoadFileToStream(string filename)
        { 
            filename = GetPath(filename);
            // A URL-style path cannot be opened with FileInfo, so it is fetched through WWW
            // instead.
            if (filename.Contains("://"))
            {
                _www = new WWW(filename);
                // Busy-waits, blocking the calling thread until the request finishes.
                while (!_www.isDone) { }

                if (_www.error != null)
                {
                    _www.Dispose();
                    return null;
                }
                // Copies the bytes into memory so the WWW object can be disposed right away.
                Stream stream = new MemoryStream(_www.bytes);
                _www.Dispose();
                return stream;
            }
            else
            {
                FileInfo file = new FileInfo(filename);
                if (file.Exists == true)
                {
                    return file.OpenRead();
                }
            }
            // Also reached when a local file is missing. The caller owns any returned stream and
            // must dispose it.
            return null;
           
        }


        //从persistentDataPath或streamingAssetsPath中获取文件路径
        string GetPath(string filename)
        {
            string url = Path.Combine(Application.persistentDataPath, filename);
            FileInfo file = new FileInfo(url);
            // The streaming assets path is returned without checking that the file exists there.
            if (file.Exists == false)
            {
                url = Path.Combine(Application.streamingAssetsPath, filename);
            }
            return url;
        }
    }
}
