/*
 * A chapter read by protobuf-net as its id and MapVO list, plus progress fields outside the data.
 * GetMapVo returns the first map with the given id, or null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    /** 章节 */
    [ProtoContract]
    public class CityVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public List<MapVO> maps;

        public bool isOpened;
        public int curStar;
        public int totalStar;
        public int passLevel;
        public int passStar;

        public MapVO GetMapVo(int mapId)
        {
            // maps is not null-checked, so it must be set before GetMapVo runs.
            foreach (MapVO vo in maps)
            {
                if (vo.id == mapId)
                {
                    return vo;
                }
            }
            return null;
        }
    }
}
