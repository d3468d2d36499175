/*
 * One shop row read by protobuf-net, with tags 1 to 7. basic has no ProtoMember, so it is never
 * serialized; each read asks GoodsListManage for the GoodsBasic of goods_id.
 */
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using ProtoBuf;

namespace BrateLix.Scene.Shop.Vo
{
    [ProtoContract]
    public class ShopGoodsVo
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int type;
        [ProtoMember(3)]
        public int goods_id;
        [ProtoMember(4)]
        public int gold;
        [ProtoMember(5)]
        public int honour;
        [ProtoMember(6)]
        public int price;
        [ProtoMember(7)]
        public int isShow;

        public GoodsBasic basic
        {
            get { return GoodsListManage.Instance.getBasicGood(goods_id); }
        }
    }
}
