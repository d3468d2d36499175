/*
 * A protobuf-net record holding only a level integer under tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class UpPowerAndLevelVO
    {
        [ProtoMember(1)]
        public int level;
    }
}
