using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;

namespace BrateLix.Scene.BackPack
{
    /// <summary>
    /// The goods table, and the player's goods keyed by player goods id: those in the bag and
    /// those worn. GoodsInfo.bagID says which of the two lists a goods is in.
    /// </summary>
    public class GoodsListManage
    {
        /// <summary>
        /// 背包
        /// </summary>
        public const int BACK_PACK = 0;
        /// <summary>
        /// 身上装备
        /// </summary>
        public const int EQUIP_PACK = 1;
        /// <summary>
        /// 主武器位置
        /// </summary>
        private const int MAIN_WEAPON_LOCATION = 0;

        private static readonly GoodsListManage _instance = new GoodsListManage();
        public static GoodsListManage Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 物品原型表
        /// </summary>
        private Dictionary<int, GoodsBasic> _goodsBasicDic = new Dictionary<int, GoodsBasic>();

        /// <summary>
        /// 背包物品
        /// </summary>
        public Dictionary<int, GoodsInfo> BackPackGoodsList = new Dictionary<int, GoodsInfo>();

        /// <summary>
        /// 当前装备物品
        /// </summary>
        public Dictionary<int, GoodsInfo> CurEquipGoodsList = new Dictionary<int, GoodsInfo>();

        public void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("goods.txt"))
            {
                _goodsBasicDic = Serializer.Deserialize<Dictionary<int, GoodsBasic>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        public GoodsBasic getBasicGood(int goodsId)
        {
            if (_goodsBasicDic.ContainsKey(goodsId))
            {
                return _goodsBasicDic[goodsId];
            }
            return null;
        }

        /// <summary>
        /// The player's goods gid, in the bag or worn; null when the player has none.
        /// </summary>
        public GoodsInfo getGoodsInfo(int gid)
        {
            if (BackPackGoodsList.ContainsKey(gid))
            {
                return BackPackGoodsList[gid];
            }
            if (CurEquipGoodsList.ContainsKey(gid))
            {
                return CurEquipGoodsList[gid];
            }
            return null;
        }

        /// <summary>
        /// The first goods of prototype goodsId, the bag searched before the worn goods.
        /// </summary>
        public GoodsInfo getOneTypeGoods(int goodsId)
        {
            foreach (GoodsInfo goods in BackPackGoodsList.Values)
            {
                if (goods.goods_id == goodsId)
                {
                    return goods;
                }
            }
            foreach (GoodsInfo goods in CurEquipGoodsList.Values)
            {
                if (goods.goods_id == goodsId)
                {
                    return goods;
                }
            }
            return null;
        }

        /// <summary>
        /// As getOneTypeGoods, but only a goods of that star counts.
        /// </summary>
        public GoodsInfo getOneTypeGoodsAndStar(int goodsId, int star)
        {
            foreach (GoodsInfo goods in BackPackGoodsList.Values)
            {
                if (goods.goods_id == goodsId && goods.star == star)
                {
                    return goods;
                }
            }
            foreach (GoodsInfo goods in CurEquipGoodsList.Values)
            {
                if (goods.goods_id == goodsId && goods.star == star)
                {
                    return goods;
                }
            }
            return null;
        }

        /// <summary>
        /// A goods of prototype goodsId that the player does not own: id and num are 0, the stats
        /// are the prototype's base values, and equipment has one star. It is not put in a list.
        /// </summary>
        public GoodsInfo MakeGoodsInfoByTypeId(int goodsId)
        {
            GoodsInfo goods = new GoodsInfo();
            goods.goods_id = goodsId;
            GoodsBasic basic = getBasicGood(goodsId);
            if (basic != null)
            {
                goods.name = basic.goods_name;
                goods.type = basic.type;
                goods.subtype = basic.subtype;
                goods.star = basic.isEquip() ? 1 : 0;
                goods.attack = basic.baseAttack;
                goods.hit = basic.baseDex;
                goods.crit = basic.crit;
                goods.att_distan = (int)basic.range;
                goods.weapon_speed = basic.baseRate;
                goods.bullet_num = basic.baseClip;
                goods.energy = basic.energy;
            }
            return goods;
        }

        /// <summary>
        /// The player's weapons, worn ones first.
        /// </summary>
        public List<GoodsInfo> getWeaponGoodsArr()
        {
            List<GoodsInfo> list = new List<GoodsInfo>();
            foreach (GoodsInfo goods in CurEquipGoodsList.Values)
            {
                if (EquipManager.Instance.isweapon(goods.subtype))
                {
                    list.Add(goods);
                }
            }
            foreach (GoodsInfo goods in BackPackGoodsList.Values)
            {
                if (EquipManager.Instance.isweapon(goods.subtype))
                {
                    list.Add(goods);
                }
            }
            return list;
        }

        /// <summary>
        /// The worn weapon in the main weapon place, or null.
        /// </summary>
        public GoodsInfo GetMainWeapon()
        {
            foreach (GoodsInfo goods in CurEquipGoodsList.Values)
            {
                if (goods.location == MAIN_WEAPON_LOCATION && EquipManager.Instance.isweapon(goods.subtype))
                {
                    return goods;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the goods in the list its bagID names, replacing a goods of the same id.
        /// </summary>
        public void AddGoods(GoodsInfo goods)
        {
            if (goods.bagID == EQUIP_PACK)
            {
                CurEquipGoodsList[goods.id] = goods;
            }
            else
            {
                BackPackGoodsList[goods.id] = goods;
            }
        }

        /// <summary>
        /// Takes the goods gid out of whichever list holds it.
        /// </summary>
        public void RemoveGoods(int gid)
        {
            BackPackGoodsList.Remove(gid);
            CurEquipGoodsList.Remove(gid);
        }
    }
}
