/*
 * Loads NPC definitions from npc.txt into a dictionary held by a lazily created shared instance
 * and returns them by type id. InitData must run before GetNPCVo can find anything, and an unknown
 * id returns null.
 */
using System.Collections.Generic;
using BrateLix.LocalData;
using BrateLix.Scene.VO.map;
using System.IO;
using BrateLix.Scene.VO;

namespace BrateLix.Scene.Monster
{
    public class NPCManager
    {
        static NPCManager _instance;
        Dictionary<int, NPCVo> nPCDict = new Dictionary<int, NPCVo>();

        public NPCManager()
        {
        }
        public static NPCManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NPCManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Replaces the dictionary wholesale, so calling it again discards the earlier entries.
        /// </summary>
        public void InitData()
        {
            Stream fs = LocalDataManager.Instance.LoadProtoBufFile("npc.txt");
            nPCDict = ProtoBuf.Serializer.Deserialize<Dictionary<int, NPCVo>>(fs);
            fs.Close();
            fs.Dispose();
        }


        public NPCVo GetNPCVo(int typeId)
        {
            if (nPCDict.ContainsKey(typeId))
            {
                return nPCDict[typeId];
            }
            return null;
        }
    }
}
