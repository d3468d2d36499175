/*
 * Holds the logged-in player's account, server and role data in one instance created on first use.
 * setRoleBaseInfo replaces the role data, takes its attribute block, applies defCloth and raises
 * OnMainRoleInfoUpdateDelegateEvent. attack and CloneMainProperties then sum base and attribute
 * stats.
 */
using BrateLix.Scene.VO.Player;
using BrateLix.Scene.VO;


namespace BrateLix.Scene.Characters
{
    public class RoleManager
    {
        public int serverID;
        public AccountVo AccountInfo;
        public ServerInfoVo currentServer;

        private PlayerBaseVo _roleBaseInfo;
        private PlayerAttributeVo _attributeVo;
        public int defCloth;
        private static RoleManager _instance;

        public OnMainRoleInfoUpdateDelegateEvent OnMainRoleInfoUpdateDelegateEvent;

        public RoleManager()
        {
            AccountInfo = new AccountVo();
            AccountInfo.accountkey = string.Empty;
            _roleBaseInfo = new PlayerBaseVo();
        }

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static RoleManager Instance
        {
            get { if (_instance == null) { _instance = new RoleManager(); } return _instance; }
        }

        public void setRoleBaseInfo(PlayerBaseVo info)
        {
            // A null argument is ignored and fires no event. defCloth must be set before this call
            // to be copied into the role data.
            if (info == null) { return; }
            _roleBaseInfo = info;
            _roleBaseInfo.LType = LiveThingType.Player;
            _attributeVo = _roleBaseInfo.attributeVo;
            _roleBaseInfo.defCloth = defCloth;
            if (OnMainRoleInfoUpdateDelegateEvent != null)
            {
                OnMainRoleInfoUpdateDelegateEvent();
            }
        }



        /// <summary>
        /// Never returns null; creates an empty vo when none is held.
        /// </summary>
        public PlayerBaseVo roleBaseInfo
        {
            get
            {
                if (_roleBaseInfo == null)
                {
                    _roleBaseInfo = new PlayerBaseVo();
                }

                return _roleBaseInfo;
            }
        }
        
        /// <summary>
        /// Never returns null; creates an empty attribute vo when none is held.
        /// </summary>
        public PlayerAttributeVo AttributeVo
        {
            get
            {
                if (_attributeVo == null)
                {
                    _attributeVo = new PlayerAttributeVo();
                }

                return _attributeVo;
            }
        }

        /// <summary>
        /// Reads the fields directly, so it needs setRoleBaseInfo to have supplied an attribute
        /// block.
        /// </summary>
        public int attack
        {
            get
            {
                return _attributeVo.attack + _roleBaseInfo.attack;
            }
            
        }

        public void ResetPlayerData()
        {
            // Refills hp to maxHp on the current role data only.
            _roleBaseInfo.hp = _roleBaseInfo.maxHp;
        }

        /// <summary>
        /// 克隆一个比较纯净的数据结构,供死亡后恢复时使用
        /// </summary>
        /// <returns></returns>
        public PlayerBaseVo CloneMainProperties()
        {
            // Each stat is base plus attribute. hp starts from maxHp, not current hp, and maxHp
            // copies it: maxHp 500 with attribute hp 50 gives both hp and maxHp 550.
            PlayerBaseVo infoBase = new PlayerBaseVo();
            infoBase.attack = _roleBaseInfo.attack + _attributeVo.attack;
            infoBase.hp = _roleBaseInfo.maxHp + _attributeVo.hp;// 新需求：加属性时，加的是基础上的数值，不会有等级的加成
            infoBase.maxHp = infoBase.hp;
            infoBase.def = _roleBaseInfo.def + _attributeVo.def;
            infoBase.hit = _roleBaseInfo.hit + _attributeVo.hit;
            infoBase.dodge = _roleBaseInfo.dodge + _attributeVo.dodge;
            infoBase.crit = _roleBaseInfo.crit + _attributeVo.crit;
            infoBase.bullet_num = _roleBaseInfo.bullet_num + _attributeVo.bullet_num;
            infoBase.crit_hurt = _roleBaseInfo.crit_hurt + _attributeVo.crit_hurt;
            infoBase.weapon_speed = _roleBaseInfo.weapon_speed + _attributeVo.weapon_speed;
            return infoBase;
        }

    }
}
