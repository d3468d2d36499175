/*
 * Exposes Unity's persistent data folder as a static path, read on first access and cached for
 * later calls.
 */
using UnityEngine;

namespace TorlaNix.Core
{
    /// <summary>
    /// 应用程序文件路径
    /// </summary>
    public class ApplicationPath 
    {

        static string _dataPath = string.Empty;
        /// <summary>
        /// 数据存储路径
        /// </summary>
        public static string dataPath
        {
            get
            {
                // An empty string marks the path as not yet fetched.
                if (_dataPath == string.Empty)
                {
                    _dataPath = Application.persistentDataPath;
                }
                return _dataPath;
            }
        }

    }
}
