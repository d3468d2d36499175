/*
 * Reads passing.txt, a protobuf dictionary from int to PassingVo, inside the private constructor,
 * so the file is loaded once, on the first access to Instance. Both queries return null when the
 * table is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BrateLix.LocalData;
using ProtoBuf;
using System.Linq;
using BralaVio.FightCorpse.VO.Passing;


namespace BralaVio.FightCorpse.Configs
{
    public class PassingConfig
    {
        private PassingConfig()
        {
            using (var file = LocalDataManager.Instance.LoadProtoBufFile("passing.txt"))
			{
                _dicPassingVos = Serializer.Deserialize<Dictionary<int, PassingVo>>(file);
				file.Close();
				file.Dispose();
			}
        }

        private static PassingConfig _instance;

        public static PassingConfig Instance
        {
            get { return _instance ?? (_instance = new PassingConfig()); }
        }

        private Dictionary<int, PassingVo> _dicPassingVos;

        public PassingVo[] GetPassingVos
        {
            // Copies the values into a new array on each call, so changing the array does not
            // change the table.
            get { return (_dicPassingVos == null || !_dicPassingVos.Any()) ? null : _dicPassingVos.Values.ToArray(); }
        }


        public PassingVo GetByMapId(int mapId)
        {
            // Matches on each value's MapId, not on the dictionary key, and returns the first
            // match, or null when no value has that MapId.
            return (_dicPassingVos == null || !_dicPassingVos.Any()) ? null : _dicPassingVos.Values.FirstOrDefault(a => a.MapId == mapId);
        }
    }
}
