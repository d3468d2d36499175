/*
 * Loads a protobuf-serialized string-to-string table from the local file lan.txt into one shared
 * instance and answers lookups by key. InitData must run before GetValueByKey.
 */
using System.Collections.Generic;
using ProtoBuf;
using BrateLix.LocalData;

namespace BralaVio.FightCorpse.Common
{
	public class LanguageManager
	{
		//单例模式
		private static readonly LanguageManager _instance = new LanguageManager();
		private Dictionary<string,string> _lan; 
		public void InitData()
		{
			using (var file = LocalDataManager.Instance.LoadProtoBufFile("lan.txt"))
			{
				_lan = Serializer.Deserialize<Dictionary<string,string>>(file);
				file.Close();
				file.Dispose();
			}
		}
        public static LanguageManager Instance
        {
            get
            {
                return _instance;
            }
        }

		public string GetValueByKey(string key)
		{
			// _lan is null until InitData has run, so a lookup before that throws; an unknown key
			// gives an empty string rather than null.
			if(_lan.ContainsKey(key))
			{
				return _lan[key];
			}
			return string.Empty;
		}
	}
}
