/*
 * A table row read by protobuf-net, with fields tagged 1 to 26. Its level rows are kept in levs,
 * and GetLevelVO picks one of those rows by its id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Scene.VO
{
    [ProtoContract]
    public class MostXMlVO
    {
        [ProtoMember(1)]
        public int type;
        [ProtoMember(2)]
        public int mid;
        /// <summary>
        /// The string fields start as string.Empty, so a row whose data leaves them out reads as
        /// empty rather than null.
        /// </summary>
        [ProtoMember(3)]
        public string name = string.Empty;
        [ProtoMember(4)]
        public string modleId = string.Empty;
        [ProtoMember(5)]
        public string skinId = string.Empty;
        [ProtoMember(6)]
        public float att_area;
        [ProtoMember(7)]
        public float trace_area;
        [ProtoMember(8)]
        public float speed;
        [ProtoMember(9)]
        public float att_speed;
        [ProtoMember(10)]
        public float retime;
        [ProtoMember(11)]
        public string icon = string.Empty;
        [ProtoMember(12)]
        public int dieHitId;
        [ProtoMember(13)]
        public int dieSound;
        [ProtoMember(14)]
        public int critHitId;
        [ProtoMember(15)]
        public int hitsound;
        [ProtoMember(16)]
        public string effect = string.Empty;
        [ProtoMember(17)]
        public string control = string.Empty;
        [ProtoMember(18)]
        public float relSpeed;
        [ProtoMember(19)]
        public float deathTime;
        [ProtoMember(20)]
        public int effectType;
        [ProtoMember(21)]
        public int summon;
        /// <summary>
        /// brBlood, brNames and levs have no initializer, so each stays null unless the data or
        /// other code sets it.
        /// </summary>
        [ProtoMember(22)]
        public List<float> brBlood;
        [ProtoMember(23)]
        public List<string> brNames;
        [ProtoMember(24)]
        public float height;
        [ProtoMember(25)]
        public float scale;
        [ProtoMember(26)]
        public List<MostLevelVO> levs;

        /// <summary>
        /// The row whose id is this level, or null.
        /// </summary>
        public MostLevelVO GetLevelVO(int level)
        {
            // When levs is null, the method returns null, as it does when no row has that id. The
            // loop returns the first match, so with rows of ids 1, 2 and 3, GetLevelVO(2) gives
            // the second row and GetLevelVO(4) gives null.
            if (levs != null)
            {
                foreach (MostLevelVO vo in levs)
                {
                    if (vo.id == level)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }
    }
}
