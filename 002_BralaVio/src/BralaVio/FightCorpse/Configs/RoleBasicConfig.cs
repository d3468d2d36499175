using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Configs
{
    /// <summary>
    /// 角色基础配置: the careers offered when a role is created (rolebasic.txt), keyed by their
    /// place in the list, 1 to 3.
    /// </summary>
    public class RoleBasicConfig
    {
        private static readonly RoleBasicConfig _instance = new RoleBasicConfig();
        public static RoleBasicConfig Instance
        {
            get { return _instance; }
        }

        private Dictionary<int, RoleVO> dict = new Dictionary<int, RoleVO>();

        public void InitData()
        {
            using (Stream file = LocalDataManager.Instance.LoadProtoBufFile("rolebasic.txt"))
            {
                dict = Serializer.Deserialize<Dictionary<int, RoleVO>>(file);
                file.Close();
                file.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the id has no entry.
        /// </summary>
        public RoleVO GetBasicRoleById(int id)
        {
            if (dict.ContainsKey(id))
            {
                return dict[id];
            }
            return null;
        }
    }
}
