/*
 * Two stores sit apart from the saved player here. Table streams come through ConfigLoadManager,
 * and the first-draw flag is an int in PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using MiniGame.FrameWork;

namespace BrateLix.LocalData
{
    /// <summary>
    /// Opens the protobuf tables: the player's copy in persistentDataPath first, else the shipped one.
    /// </summary>
    public class LocalDataManager
    {
        //首次抽奖
        private const string FIRST_BET_KEY = "FIRST_BET_KEY";

        /// <summary>
        /// Created eagerly when the type is first used, so Instance never returns null.
        /// </summary>
        private static readonly LocalDataManager _instance = new LocalDataManager();
        public static LocalDataManager Instance
        {
            get { return _instance; }
        }

        public Stream LoadProtoBufFile(string fileName)
        {
            return ConfigLoadManager.Instance.LoadFileToStream(fileName);
        }

        public int GetFirstBet()
        {
            // Returns 0 until SaveFirstBet has stored a value under this key.
            return PlayerPrefs.GetInt(FIRST_BET_KEY, 0);
        }

        public void SaveFirstBet(int value)
        {
            PlayerPrefs.SetInt(FIRST_BET_KEY, value);
            // Writes PlayerPrefs to disk at once, so the flag is kept even if the app stops before
            // a normal quit.
            PlayerPrefs.Save();
        }
    }
}
