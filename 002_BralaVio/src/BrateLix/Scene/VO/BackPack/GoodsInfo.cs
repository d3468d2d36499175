using UnityEngine;

namespace BrateLix.Scene.VO.BackPack
{
	/// <summary>
	/// One owned item. goods_id points to its GoodsBasic prototype and id is the player's own item
	/// id. Types 1 to 3 are equipment and 6 to 8 their fragments, the set GoodsBasic.isEquip
	/// accepts. parts, holes, polishPro, randPro and newPolishPro are raw strings that nothing here
	/// parses. The class has no protobuf attributes.
	/// </summary>
	public class GoodsInfo
    {
		/// <summary>
		/// 物品放在哪个背包
		/// </summary>
		public int bagID ;
		/// <summary>
		/// 玩家物品ID
		/// </summary>
		public int id ;
		/// <summary>
		/// 名字
		/// </summary>
		public string name;
       
		/// <summary>
		/// 物品原型ID
		/// </summary>
		public int goods_id ;
		/// <summary>
		/// 类型   1武器     2衣服     3饰品  6－武器碎片  7-装备碎片  8－饰品碎片 102 银两  103—金元宝 108经验卡 109-消耗类物品
		/// </summary>
		public int type ;
		/// <summary>
		/// 整理时使用,在其它任何环境都不需要
		/// </summary>
		public int ordertype ;
		/// <summary>
		/// 子类
		/// </summary>
		public int subtype ;
		/// <summary>
		/// 物品位置 0,1 -武器 2,3-衣服 4,5-饰品6-武器碎片 
		/// </summary>
		public int location ;
		/// <summary>
		/// 数量
		/// </summary>
		public int num ;
		/// <summary>
		/// 部件集合
		/// </summary>
		public string parts;
		/// <summary>
		/// 品质
		/// </summary>
		public int quality ;
		/// <summary>
		/// 生命上限
		/// </summary>
		public int hp_lim ;
		/// <summary>
		/// 生命值
		/// </summary>
		public int hp ;
		/// <summary>
		/// 魔法值
		/// </summary>
		public int mp ;
		/// <summary>
		/// 等级
		/// </summary>
		public int level ;
		/// <summary>
		/// 防御
		/// </summary>
		public int def ;
		/// <summary>
		/// 命中率
		/// </summary>
		public int hit ;
		/// <summary>
		/// 闪避
		/// </summary>
		public int dodge ;
		/// <summary>
		/// 暴击
		/// </summary>
		public int crit ;
		/// <summary>
		/// 韧性
		/// </summary>
		public int ten ;

		/// <summary>
		/// 速度
		/// </summary>
		public int speed ;
		/// <summary>
		/// 攻击力
		/// </summary>
		public int attack ;
		/// <summary>
		/// 武器速度
		/// </summary>
		public int weapon_speed ;
		/// <summary>
		/// 远程攻击距离    0近战 1-远程
		/// </summary>
		public int att_distan ;
		/// <summary>
		/// 穿透
		/// </summary>
		public int penetration ;
		/// <summary>
		/// 穿透抗性
		/// </summary>
		public int ant_penetration ;
		/// <summary>
		/// 单次弹药数量
		/// </summary>
		public int bullet_num ;
		/// <summary>
		/// 装弹速度
		/// </summary>
		public int reload_speed ;
		/// <summary>
		/// 暴击伤害
		/// </summary>
		public int crit_hurt;
		/// <summary>
		/// 可提供经验
		/// </summary>
		public int exp_get ;
		/// <summary>
		/// 装备掉落概率
		/// </summary>
		public int euip_drop ;
		/// <summary>
		/// 可提供银两
		/// </summary>
		public int glod_get ;
		/// <summary>
		/// 技能冷却时间
		/// </summary>
		public int skill_cd ;
		/// <summary>
		/// 技能生效时间（延迟）
		/// </summary>
		public int skill_effct_delay ;
		/// <summary>
		/// 技能触发概率
		/// </summary>
		public int skill_tigger ;
		/// <summary>
		/// 技能效果抗性
		/// </summary>
		public int skill_effect_anti ;
		/// <summary>
		/// 唐钧补签抗性
		/// </summary>
		public int tjbq_anti ;
		/// <summary>
		/// 五雷轰气抗性
		/// </summary>
		public int wxcfq_anti ;
		/// <summary>
		/// 神盾抗性
		/// </summary>
		public int sdq_anti ;
		/// <summary>
		/// 避铠护甲抗性
		/// </summary>
		public int jjbq_anti ;
		/// <summary>
		/// 神钯抗性
		/// </summary>
		public int cfq_anti;
		/// <summary>
		/// 千军弩抗性
		/// </summary>
		public int qjq_anti ;
		/// <summary>
		/// 星级
		/// </summary>
		public int star;
        /// <summary>
        /// 装备是否已经升过星级
        /// </summary>
		public int isUpStar;
		/// <summary>
		/// 强化等级
		/// </summary>
		public int stren_level;
		/// <summary>
		/// 强化数
		/// </summary>
		public int stren_num;
		/// <summary>
		/// 洗炼值
		/// </summary>
		public int polish_num;
		/// <summary>
		/// 最新洗炼属性
		/// </summary>
		public string newPolishPro;
		/// <summary>
		/// 熟练度 目前伙伴专用
		/// </summary>
		public int exp;
		/// <summary>
		/// 最大熟练度 目前伙伴专用
		/// </summary>
		public int max_exp;
		/// <summary>
		/// 疲劳度
		/// </summary>
		public int tired;
		/// <summary>
		/// 精力值
		/// </summary>
		public int energy;
		/// <summary>
		/// 士气值
		/// </summary>
		public int motility;
		/// <summary>
		/// 孔信息
		/// </summary>
		public string holes;
		
		/// <summary>
		/// 洗炼属性
		/// </summary>
		public string polishPro = string.Empty;
		/// <summary>
		/// 基础属性
		/// </summary>
		public string randPro = string.Empty;
		/// <summary>
		/// 技能Id
		/// </summary>
		public int skillId;
    }
}
