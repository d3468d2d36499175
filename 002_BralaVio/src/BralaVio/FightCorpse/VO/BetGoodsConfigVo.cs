/*
 * A protobuf-net record holding one integer, type, as field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO
{
    [ProtoContract]
    public class BetGoodsConfigVo
    {
        [ProtoMember(1)]
        public int type;
    }
}
