/*
 * Extends LiveThingVo with a player's stats, career, gun body, cloth, currencies, VIP state and
 * the xslb flag.
 */
namespace BrateLix.Scene.VO.Player
{
    public class PlayerBaseVo : LiveThingVo
    {
        /// <summary>
        /// A separate object from the same-named int fields below; nothing in this class copies
        /// values between them.
        /// </summary>
        public PlayerAttributeVo attributeVo = new PlayerAttributeVo();

        public int attack;
        public int def;
        public int hit;
        public int dodge;
        public int crit;
        public int bullet_num;
        public int crit_hurt;
        public int weapon_speed;

        /** 职业 */
        public int career;
        /** 枪身 */
        public int gunBodyId;
        /** 默认服装 */
        public int defCloth;
        private int _cloth;

        /** 金币 */
        public int gold;
        /** 钻石 */
        public int cash;
        /** 荣誉 */
        public int honour;

        public bool isVip;
        public int vipLevel;
        /** 新手礼包 */
        public int xslb;

        /// <summary>
        /// The cloth worn, or defCloth while none is set.
        /// </summary>
        public int Cloth
        {
            // Any _cloth of 0 or less counts as unset. With defCloth 5, setting Cloth = 0 reads
            // back 5, and setting Cloth = 7 reads back 7.
            get { return _cloth > 0 ? _cloth : defCloth; }
            set { _cloth = value; }
        }
    }
}
