/*
 * Holds default role values and, once init is called, sets Name to a random entry from the
 * protobuf name table loaded from randname.txt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BralaVio.FightCorpse.VO.Role;
using System.IO;
using BrateLix.LocalData;

namespace BrateLix.Scene.VO
{
    public class BaseRoleVo
    {
        public string Name;
        public int Realm = 100;
        public int Career = 1;
        public int hair;
        public int face;
        public int Sex = 2;

        private List<RandNameVo> allRolesName;


        public BaseRoleVo()
        {
        }

        public void init()
        {
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("randname.txt"))
            {
                allRolesName = ProtoBuf.Serializer.Deserialize<List<RandNameVo>>(stream);
                stream.Close();
                stream.Dispose();
            }

            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count-1. The table must hold at least one entry, or the indexing throws.
            Name = allRolesName[UnityEngine.Random.Range(0, allRolesName.Count)].name;
        }
    }
}
