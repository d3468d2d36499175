/*
 * Loads monster templates from monster.txt and turns a template id plus a level into a fresh
 * MonsterVo. Each MonsterVo combines template fields with the stats and skill list stored for that
 * level. InitData must run first; before it, the dictionary is empty and every lookup returns
 * null. Lookups go through the lazily created Instance. The scratch fields mstXmlVo, levelVo,
 * skillIds and skillLvs are overwritten on each call, so they only hold the values from the last
 * call.
 */
using System.Collections.Generic;
using BrateLix.LocalData;
using BrateLix.Scene.VO.map;
using System.IO;
using BrateLix.Scene.VO;

namespace BrateLix.Scene.Monster
{
    public class MonsterManager
    {

        private static MonsterManager _instance;

        private Dictionary<int, MostXMlVO> monsterDict = new Dictionary<int, MostXMlVO>();

        /// <summary>
        /// Scratch state reused by GetMonsterVo; after a call it holds the last template looked up.
        /// </summary>
        private MostXMlVO mstXmlVo;

        private MostLevelVO levelVo;

        private string[] skillIds;

        private string[] skillLvs;

        public MonsterManager()
        {

        }

        public static MonsterManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MonsterManager();
                }
                return _instance;
            }
        }

        public void InitData()
        {
            Stream fs = LocalDataManager.Instance.LoadProtoBufFile("monster.txt");
            monsterDict = ProtoBuf.Serializer.Deserialize<Dictionary<int, MostXMlVO>>(fs);
            fs.Close();
            fs.Dispose();
        }

        public MonsterVo GetMonsterVo(int typeId)
        {
            // Defaults to level 1.
            return GetMonsterVo(typeId, 1);
        }

        public MonsterVo GetMonsterVo(int typeId, int level)
        {
            // An unknown type id, or a null dictionary from deserialization, gives null.
            if (monsterDict != null && monsterDict.ContainsKey(typeId))
            {
                mstXmlVo = monsterDict[typeId];
                // A new MonsterVo is built on every call, so changing one monster's top-level
                // fields does not affect others built from the same template.
                MonsterVo vo = new MonsterVo();
                vo.type = mstXmlVo.type;
                vo.mid = mstXmlVo.mid;
                vo.name = mstXmlVo.name;
                vo.modleId = mstXmlVo.modleId;
                vo.skinId = mstXmlVo.skinId;
                vo.lv = level;
                vo.att_area = mstXmlVo.att_area;
                vo.trace_area = mstXmlVo.trace_area;
                vo.speed = mstXmlVo.speed;
                vo.att_speed = mstXmlVo.att_speed;
                vo.retime = mstXmlVo.retime;
                vo.icon = mstXmlVo.icon;
                vo.dieHitId = mstXmlVo.dieHitId;
                vo.dieSound = mstXmlVo.dieSound;
                vo.critHitId = mstXmlVo.critHitId;
                vo.hitSound = mstXmlVo.hitsound;
                vo.effect = mstXmlVo.effect;
                vo.control = mstXmlVo.control;
                vo.relSpeed = mstXmlVo.relSpeed;
                vo.deathTime = mstXmlVo.deathTime;
                vo.effectType = mstXmlVo.effectType;
                vo.summon = mstXmlVo.summon;
                vo.brBlood = mstXmlVo.brBlood;
                vo.brNames = mstXmlVo.brNames;
                vo.height = mstXmlVo.height;
                vo.scale = mstXmlVo.scale;

                // If the template has no data for this level, the level-based stats, resistances
                // and skills stay at the MonsterVo defaults.
                levelVo = mstXmlVo.GetLevelVO(level);

                if (levelVo != null)
                {
                    vo.anti_1 = levelVo.anti_1;
                    vo.anti_2 = levelVo.anti_2;
                    vo.anti_3 = levelVo.anti_3;
                    vo.anti_4 = levelVo.anti_4;
                    vo.anti_5 = levelVo.anti_5;
                    vo.anti_6 = levelVo.anti_6;
                    // Skill ids and skill levels are parallel comma lists with empty items
                    // dropped; for example, "101,102" and "1,3" give skill 101 at level 1 and
                    // skill 102 at level 3. Lists of different lengths leave skillDic unset, and a
                    // repeated id makes Dictionary.Add throw.
                    skillIds = levelVo.skillid.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    skillLvs = levelVo.skilllv.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (skillIds.Length > 0 && skillIds.Length == skillLvs.Length)
                    {
                        vo.skillDic = new Dictionary<int, BrateLix.Scene.VO.MstSkillVO>();
                        BrateLix.Scene.VO.MstSkillVO skillVo = null;
                        for (int i = 0; i < skillIds.Length; i++)
                        {
                            skillVo = new BrateLix.Scene.VO.MstSkillVO();
                            skillVo.id = int.Parse(skillIds[i]);
                            skillVo.level = int.Parse(skillLvs[i]);
                            vo.skillDic.Add(skillVo.id, skillVo);
                        }
                    }
                    vo.hit = levelVo.hit;
                    vo.dodge = levelVo.dodge;
                    vo.crit = levelVo.crit;
                    vo.anti_crit = levelVo.anti_crit;
                    vo.hp = levelVo.hp;
                    // maxHp is set equal to hp so the monster starts at full health.
                    vo.maxHp = levelVo.hp;
                    vo.attack = levelVo.attack;
                    vo.def = levelVo.def;
                }

                return vo;
            }
            return null;
        }
    }
}
