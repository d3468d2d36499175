/*
 * Holds one piece of goods as the equipment code reads it. Type data is copied from the goods
 * prototype, and count, star and combat stats are copied from a GoodsInfo. initProperties fills
 * it, either from the player's goods found by id or from a given GoodsInfo. basic is not stored:
 * it looks the prototype up again by basicId on each read.
 */
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.VO.Equip
{
    public class EquipVO
    {
        /** 玩家物品ID */
        public int id;
        /** 物品原型ID */
        public int basicId;
        public int type;
        public int subtype;
        public string name;
        public int num;
        /** 星级 */
        public int star;
        public string modelId;
        public int energy;
        public int hole_num;
        public GoodsInfo[] holes;

        public int attack;
        public int hit;
        public int crit;
        public int att_distan;
        public int weapon_speed;
        public int bullet_num;

        public int buttstockId;
        public int finderAdapterId;
        public int saggingId;
        public int cartridgeId;
        public int mufflerId;
        public int guardTimberId;

        public GoodsBasic basic
        {
            get { return GoodsListManage.Instance.getBasicGood(basicId); }
        }

        /// <summary>
        /// Looks up the player's goods by this object's id, so id must be set before this is
        /// called.
        /// </summary>
        public void initProperties()
        {
            initProperties(GoodsListManage.Instance.getGoodsInfo(id));
        }

        /// <summary>
        /// basicId must be assigned before basic is read, since basic looks the prototype up by it.
        /// holes starts as an array of empty slots sized by the prototype's maxHole.
        /// </summary>
        public void initProperties(GoodsInfo info)
        {
            basicId = info.goods_id;
            GoodsBasic goodsBasic = basic;
            type = goodsBasic.type;
            subtype = goodsBasic.subtype;
            modelId = goodsBasic.modelId;
            energy = goodsBasic.energy;
            hole_num = goodsBasic.maxHole;
            holes = new GoodsInfo[hole_num];
            num = info.num;
            star = info.star;
            attack = info.attack;
            hit = info.hit;
            crit = info.crit;
            att_distan = info.att_distan;
            weapon_speed = info.weapon_speed;
            bullet_num = info.bullet_num;
        }

        public bool isWeapon()
        {
            return EquipManager.Instance.isweapon(subtype);
        }

        public bool isEquip()
        {
            return EquipManager.Instance.isEquip(type);
        }

        public bool isMaterial()
        {
            return !EquipManager.Instance.isEquip(type);
        }
    }
}
