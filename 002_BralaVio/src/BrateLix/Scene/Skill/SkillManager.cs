/*
 * Lazily created singleton holding the full skill table keyed by skill type id, and the player's
 * own skills keyed by player skill id. InitData fills the table and the showcase id list from
 * protobuf files. UpdateSkill takes server skill records, builds player entries from Clone of the
 * matching table entries, and overwrites their id, level and status. It then re-sorts the player
 * dictionary and rebuilds the active and passive id lists from it. Lookups ending in TypeId search
 * by skill type, those ending in Id by player skill id.
 */
using System.Collections.Generic;
using System.IO;
using System;
using BrateLix.Scene.VO.Skill;
using UnityEngine;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Scene.Map;
using BrateLix.Scene.Task;

/// <summary>
/// Skill manager.管理所有玩家的技能 和伙伴技能
/// </summary>
namespace BrateLix.Scene.Skill
{
	public class SkillManager 
	{
		private static SkillManager _instance;
		/// <summary>
		/// Holds a skill type id: currentSkill resolves it through GetSkillVOByTypeId.
		/// </summary>
		private int _currentSkillId;//当前被选择的技能  
		
		private int _selectId;//当前选择Id
		
		private Dictionary<int, SkillVo> _skillDic;//技能总表
		
		/// <summary>
		/// Rebuilt on every GetZBSkillByRandom call.
		/// </summary>
		private List<int> _playerNotSkill;
		private List<int> _zbList;
		
		private SkillVo _skillVO;

        /// <summary>
		/// 初始化数据
		/// </summary>
		public void InitData()
		{
			// Must run before any lookup, because _skillDic and _zbList stay null until then.
			using (Stream memoryFile = LocalDataManager.Instance.LoadProtoBufFile("cSkill.txt"))
			{
				this._skillDic = Serializer.Deserialize<Dictionary<int, SkillVo>>(memoryFile);
				memoryFile.Close();
				memoryFile.Dispose();
			}

			//展示技能
			using (Stream memoryFile = LocalDataManager.Instance.LoadProtoBufFile("zbskill.txt"))
			{
				this._zbList = Serializer.Deserialize<List<int>>(memoryFile);
				memoryFile.Close();
				memoryFile.Dispose();
			}
		}
		//主动和被动技能列表
		private List<int> _player_ZD_List=new List<int>();    
		private List<int> _player_BD_List=new List<int>();
		//技能详细列表
		private Dictionary<int, SkillVo> _playerSkillList = new Dictionary<int, SkillVo>();
		/// <summary>
		/// 玩家技能列表
		/// </summary>
		/// <value>The player skill list.</value>
		public Dictionary<int, SkillVo> PlayerSkillList
		{
			get { return this._playerSkillList; }
		}

		/// <summary>
		/// 初始化随机抽取技能
		/// </summary>
		/// <returns>The Z B skill by random.</returns>
		public int  GetZBSkillByRandom()
		{
			// Collects showcase skill types the player does not yet own and picks one uniformly.
			// Example: _zbList {5, 7, 9} with 7 owned picks 5 or 9. Returns 0 when every showcase
			// skill is owned.
			this._playerNotSkill = new List<int>();
			
			foreach (var skillId in this._zbList)
			{
				if (this.GetPlayerSkillByTypeId(skillId) == null)
				{
					this._playerNotSkill.Add(skillId);
				}
			}
	
			if (this._playerNotSkill.Count > 0)
			{
				// The int overload of Random.Range excludes the upper bound, so the index stays
				// inside the list.
				int index = UnityEngine.Random.Range(0, this._playerNotSkill.Count);
				return this._playerNotSkill[index];
			}
			return 0;
		}

		/// <summary>
		/// 根据技能ID获取技能VO
		/// </summary>
		public SkillVo GetSkillVOByTypeId(int id)
		{
			// Returns the table entry itself, so changes made by callers affect later lookups.
			if (this._skillDic.ContainsKey(id))
			{
				return this._skillDic[id];
			}
			return null;
		}

		public LevelVo GetLevelVo(SkillVo vo, int level)
		{
			// Null when vo is null or has no entry for that level.
			if (vo != null && vo.levs.ContainsKey(level))
			{
				return vo.levs[level];
			}
			return null;
		}

		public LevelVo GetLevelVo(int typeid, int level)
		{
			return this.GetLevelVo(this.GetSkillVOByTypeId(typeid), level);
		}

		public LevelVo GetLevelVo(int id)
		{
			// Takes a player skill id, resolves the level through that skill's own current level,
			// and also overwrites the _skillVO field.
			this. _skillVO = this.GetPlayerSkillById(id);
			if (this._skillVO != null)
			{
                return this._skillVO.getLevelVo(this._skillVO.level);
			}
			return null;
		}
		//技能主动ids
		public List<int>  ZDSkillIds{
			get { 
				return this._player_ZD_List;
			}
		}
		//技能被动ids
		public List<int>  BDSkillIds{
			get { 
				return this._player_BD_List;
			}
		}
		//被动技能skillvos
		public List<SkillVo> bdSkills()
		{
			// Returns null rather than an empty list when no passive skill is equipped.
			if (this._player_BD_List != null && this._player_BD_List.Count > 0)
			{
				List<SkillVo> list = new List<SkillVo>();
				foreach(int id in this._player_BD_List)
				{
					list.Add(this.GetPlayerSkillById(id));
				}
				return list;
			}
			return null;
		}
		//当前技能Id   
		public int currentSkillId
		{
			get { return this._currentSkillId; }
			set { this._currentSkillId = value; }
		}
		//当前技能
		public SkillVo currentSkill
		{
			get
			{
				return this.GetSkillVOByTypeId(this._currentSkillId);
			}
		}
		//选中的id
		public int selectId
		{
			get { return this._selectId; }
			set { this._selectId = value; }
		}
		//重置技能
		public void reset(int skillId)
		{
			// Only currentSkillId is cleared; the lookup result is not used.
			SkillVo skillVo = this.GetSkillVOByTypeId(skillId);
			if(skillVo != null)
			{
				
			}
			this.currentSkillId = 0;
		}
		//解析场景中玩家传过来的技能参数
		public object parseStr(string str)
		{
			return null;
		}

		public static SkillManager Instance
		{
			get
			{
				if (_instance == null)
				{
					// Created on first access; InitData must still be called before table lookups.
					_instance = new SkillManager();
				}
				return _instance;
			}
		}
		
		/// <summary>
		/// 技能VO列表
		/// </summary>
		/// <value>The skill dic.</value>
		public Dictionary<int, SkillVo> SkillDic
		{
			get { return _skillDic; }
		}

		public void UpdateSkill(List<SkillVo> skillList)
		{
			if (skillList == null)
				return;
			
			foreach(SkillVo vo in skillList)
			{
				// Server records whose skill_id is missing from the table are skipped.
				if (this._skillDic.ContainsKey(vo.skill_id)) 
				{
					SkillVo temp=this._skillDic[vo.skill_id].Clone();
					// The level must exist in the template's levs, otherwise the record is dropped
					// and any older entry stays as it was.
					if (temp.levs.ContainsKey(vo.level)) 
					{
						temp.id = vo.id;
						temp.level = vo.level;
						temp.status = vo.status;
						// Replaces or adds by player skill id; player skills absent from skillList
						// are kept.
						if (this._playerSkillList.ContainsKey(temp.id))
						{
							this._playerSkillList[temp.id] = temp;
						}
						else 
						{
							this._playerSkillList.Add(temp.id, temp);
						}
					}
				}
			}
			
			// Sorting comes before GetEquipSkill, which walks the re-added values to fill the
			// active and passive lists.
			this.ReSetSkillOrder(this._playerSkillList);
			this.GetEquipSkill();	
		}
		
		/// <summary>
		/// Clears the dictionary and re-adds the entries in SortCompare order.
		/// </summary>
		private void ReSetSkillOrder(Dictionary<int, SkillVo> dic)
		{
			List<SkillVo> list = new List<SkillVo>();
			foreach(var item in dic.Values)
			{
				list.Add(item);
			}
			
			list.Sort(SortCompare);
			
			dic.Clear();
			foreach(var item in list)
			{
				dic.Add(item.id,item);
			}
		}

		private static int SortCompare(SkillVo skillInfo1, SkillVo skillInfo2)
		{
			// Higher status comes first. On equal status, higher acttype wins, then on equal acttype
			// higher level. Equal pairs give 0. Example: status 1 against 0 gives -1.
			int result = 1;
			//激活的放到前面
			if (skillInfo1.status > skillInfo2.status) {
				result = -1;
			}
			else if(skillInfo1.status == skillInfo2.status){
				if(skillInfo1.acttype > skillInfo2.acttype){
					result = -1;
				}
				else if(skillInfo1.acttype == skillInfo2.acttype && skillInfo1.level > skillInfo2.level){
					result = -1;
				}
				else if(skillInfo1.acttype == skillInfo2.acttype && skillInfo1.level == skillInfo2.level){
					result = 0;
				}
			}
			return result;
		}
		
		public void GetEquipSkill()
		{
			// Both lists are cleared first, so each call reflects only the current player skills.
			this._player_ZD_List.Clear();
			this._player_BD_List.Clear();
			foreach (var vo in this._playerSkillList.Values)
			{
				if (vo.status == 1)
				{
					// acttype 1 goes to the active list; any other acttype counts as passive.
					if (vo.acttype == 1)//主动技能
					{
						this._player_ZD_List.Add(vo.id);
					}
					else
					{
						this._player_BD_List.Add(vo.id);
					}
				}
			}
		}
		
		/// <summary>
		/// 根据玩家技能ID获取玩家技能
		/// </summary>
		/// <returns>The player skill by identifier.</returns>
		/// <param name="id">Identifier.</param>
		public SkillVo GetPlayerSkillById(int id)
		{
			if (this._playerSkillList.ContainsKey(id))
			{
				return this._playerSkillList[id];
			}
			return null;
		}
		
		/// <summary>
		/// 根据玩家技能typeId获取玩家技能
		/// </summary>
		/// <returns>The player skill by type identifier.</returns>
		/// <param name="skill_id">Skill identifier.</param>
		public SkillVo GetPlayerSkillByTypeId(int skill_id)
		{
			// Linear scan returning the first player skill with that type id, or null.
			foreach(SkillVo vo in this._playerSkillList.Values)
			{
				if(skill_id == vo.skill_id)
				{
					return vo;
				}
			}
			
			return null;
		}
    }
}
