/*
 * Loads the protobuf sound table from local data into a dictionary keyed by sound id, and looks up
 * rows by id. InitData must run before lookups can find anything. Until then the dictionary is
 * empty, so every lookup returns null.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;

namespace BralaVio.FightCorpse.Audio
{
    /// <summary>
    /// The sound table (sounds.txt), keyed by sound id.
    /// </summary>
    public class SoundsManager
    {
        private static readonly SoundsManager _instance = new SoundsManager();
        public static SoundsManager Instance
        {
            get { return _instance; }
        }

        private Dictionary<int, AudioVo> _soundDic = new Dictionary<int, AudioVo>();

        public void InitData()
        {
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("sounds.txt"))
            {
                // Replaces the whole dictionary, so calling InitData again drops the earlier rows
                // instead of merging with them.
                _soundDic = Serializer.Deserialize<Dictionary<int, AudioVo>>(stream);
                stream.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the id has no entry.
        /// </summary>
        public AudioVo GetAudioVoById(int id)
        {
            if (_soundDic.ContainsKey(id))
            {
                return _soundDic[id];
            }
            return null;
        }
    }
}
