/*
 * Holds tuning values read from coefficient.txt as a map from name to float. The dictionary starts
 * null and GetCfct loads it on first use, so InitData need not be called first.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;

namespace BralaVio.FightCorpse.Global
{
    /// <summary>
    /// 战斗调节系数表 (coefficient.txt): tuning constants by name.
    /// </summary>
    public class Coefficient
    {
        private static readonly Coefficient _instance = new Coefficient();
        public static Coefficient Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Stays null until the first load; GetCfct treats null as not yet loaded.
        /// </summary>
        private Dictionary<string, float> _cfctDic;

        public void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("coefficient.txt"))
            {
                // Once a map is stored, even an empty one, GetCfct no longer reloads. Calling
                // InitData again replaces every value.
                _cfctDic = Serializer.Deserialize<Dictionary<string, float>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The table is read on first use. An unknown key gives 0.
        /// </summary>
        public float GetCfct(string key)
        {
            if (_cfctDic == null)
            {
                InitData();
            }
            if (_cfctDic.ContainsKey(key))
            {
                return _cfctDic[key];
            }
            return 0;
        }
    }
}
