/*
 * Answers yes/no checks over state held by other managers: equipped goods and backpack, tasks,
 * mail, friend applications, per-city award lists, skills and the role level. The task, mail,
 * friend and award checks also store their outcome in public flags, so a caller can read which
 * category triggered after the call. Each of those checks clears its own flags before scanning, so
 * the flags reflect only the latest call. GetAllNotice sends a request to the server through
 * SendDataToServer from BaseManager.
 */
using System.Collections.Generic;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Chat;
using BrateLix.Scene.Friend;
using BrateLix.Scene.Mail;
using BrateLix.Scene.Map;
using BrateLix.Scene.Skill;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.Friend;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Common
{
	public class NoticeManager : BaseManager
	{
		private static readonly NoticeManager _instance = new NoticeManager();
		public static NoticeManager Instance { get { return _instance; } }
		/// <summary>
		/// Set by CheckTaskNotice: NOTICE1 for DIALY, NOTICE2 for CHALLENGE, NOTICE3 for
		/// ACHIEVEMENT tasks that are in TASK_FINISH state.
		/// </summary>
		public bool TASK_NOTICE1 = false;
		public bool TASK_NOTICE2 = false;
		public bool TASK_NOTICE3 = false;
		/// <summary>
		/// Set by CheckMailNotice: NOTICE1 for FRIEND mail, NOTICE2 for SYSTEM mail, in each case
		/// only when the mail's state is not AWARD.
		/// </summary>
		public bool MAIL_NOTICE1 = false;
		public bool MAIL_NOTICE2 = false;
		public bool FRIEND_NOTICE1 = false;
		public bool FUBEN_AWARD_NOTICE1 = false;

		public bool CheckWeaponPart()
		{
			// Returns true as soon as one equipped weapon has an empty slot among its first
			// hole_num holes and CheckParts finds a fitting backpack part.
			foreach (GoodsInfo goods in GoodsListManage.Instance.CurEquipGoodsList.Values)
			{
				EquipVO equip = EquipManager.Instance.GetEquipById(goods.id);
				if (equip.isWeapon())
				{
					for (int i = 0; i < equip.hole_num; i++)
					{
						// CheckParts ignores which hole is empty, so its answer is the same for
						// every empty hole of one weapon.
						if (equip.holes[i] == null && CheckParts(equip))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Collects backpack goods of type 3 whose subtype is not already fitted in any hole and
		/// whose goods_id appears in the weapon's basic.parts; true when at least one qualifies.
		/// Example: a hole holding subtype 2 rules out every backpack part of subtype 2, even one
		/// listed in basic.parts.
		/// </summary>
		private bool CheckParts(EquipVO weaponVo)
		{
			Dictionary<int, GoodsInfo> backGoods = GoodsListManage.Instance.BackPackGoodsList;
			List<GoodsInfo> canBeWearParts = new List<GoodsInfo>();
			foreach (GoodsInfo goods in backGoods.Values)
			{
				if (goods.type == 3)
				{
					bool flag = false;
					// Scans the whole holes array, not only the first hole_num entries, when
					// looking for a fitted part of the same subtype.
					for (int i = 0; i < weaponVo.holes.Length; i++)
					{
						GoodsInfo gInfo = weaponVo.holes[i];
						if (gInfo != null && gInfo.subtype == goods.subtype)
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						foreach (BralaVio.FightCorpse.VO.Goods.PartVO pv in weaponVo.basic.parts)
						{
							if (pv.goods_id == goods.goods_id)
							{
								canBeWearParts.Add(goods);
								break;
							}
						}
					}
				}
			}

			return canBeWearParts.Count > 0;
		}

		public bool CheckTaskNotice()
		{
			TASK_NOTICE1 = false;
			TASK_NOTICE2 = false;
			TASK_NOTICE3 = false;
			foreach (TaskVO task in TaskManager.Instance.playerTaskDic.Values)
			{
				// Only finished tasks count; a finished task of any other type sets no flag.
				if (task.state == TaskState.TASK_FINISH)
				{
					if (task.type == TaskType.DIALY)
					{
						TASK_NOTICE1 = true;
					}
					else if (task.type == TaskType.CHALLENGE)
					{
						TASK_NOTICE2 = true;
					}
					else if (task.type == TaskType.ACHIEVEMENT)
					{
						TASK_NOTICE3 = true;
					}
				}
			}
			return (TASK_NOTICE1 || TASK_NOTICE2 || TASK_NOTICE3);
		}

		public bool CheckMailNotice()
		{
			MAIL_NOTICE1 = false;
			MAIL_NOTICE2 = false;
			foreach (MailVO mail in MailManager.Instance.mailList.Values)
			{
				// Mail counts until its state becomes AWARD; types other than FRIEND and SYSTEM
				// set no flag.
				if (mail.state != MailState.AWARD)
				{
					if (mail.type == MailType.FRIEND)
					{
						MAIL_NOTICE1 = true;
					}
					else if (mail.type == MailType.SYSTEM)
					{
						MAIL_NOTICE2 = true;
					}
				}
			}
			return (MAIL_NOTICE1 || MAIL_NOTICE2);
		}

		public bool CheckFriendNotice()
		{
			FRIEND_NOTICE1 = false;
			foreach (FriendVO vo in FriendManager.Instance.applyList.Values)
			{
				// Any application with state 0 sets the flag; the loop keeps scanning but the
				// result cannot change back.
				if (vo.state == 0)
				{
					FRIEND_NOTICE1 = true;
				}
			}
			return FRIEND_NOTICE1;
		}

		public bool CheckFubenNotice(CityVO cityVO)
		{
			FUBEN_AWARD_NOTICE1 = false;


			List<FuBenAwardVO> list = MapManager.Instance.GetFuBenAwardList(cityVO.id);
			
			foreach (FuBenAwardVO award in list)
			{
				// An award qualifies when its status is not 2 and the city's curStar reaches its
				// star value; e.g. curStar 3 against star 3 qualifies, 2 against 3 does not. The
				// first match ends the scan.
				if (award.status != 2 && cityVO.curStar >= award.star)
				{
					FUBEN_AWARD_NOTICE1 = true;
					break;
				}

			}
			return FUBEN_AWARD_NOTICE1;
		}

		/// <summary>
		/// 获得所有消息
		/// </summary>
		public void GetAllNotice()
		{
			// The request carries a fixed type of 1 and the last message id held by ChatManager.
			var cmd = new CCMD15500();
			cmd.type = 1;
			cmd.id = ChatManager.Instance.lastMessageId;
			SendDataToServer(NetCommand.CMD_15500, cmd);
		}

		/// <summary>
		/// 判断装备是否有提升品质
		/// </summary>
		public bool CheckEquipUpGrade()
		{
			Dictionary<int, GoodsInfo> curEquipList = GoodsListManage.Instance.CurEquipGoodsList;
			int equipLevel = 0;
			foreach (GoodsInfo goods in curEquipList.Values)
			{
				// stren_num 0 is treated as 1, then one is added: stren_num 0 or 1 gives 2,
				// stren_num 8 gives 9. With role level 10, stren_num 8 gives 9 < 10, so true; any
				// one equipped item below the level is enough.
				equipLevel = goods.stren_num == 0 ? 1 : goods.stren_num;
				equipLevel += 1;
				if (equipLevel < RoleManager.Instance.roleBaseInfo.level)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 判断指定装备的强化等级是否低于角色等级
		/// </summary>
		public bool CheckEquipUpGrade(int gid)
		{
			// Compares the raw stren_num with the role level, without the adjustment used by the
			// parameterless overload; an unknown gid gives false.
			GoodsInfo goods = GoodsListManage.Instance.getGoodsInfo(gid);
			if (goods != null)
			{
				if (goods.stren_num < RoleManager.Instance.roleBaseInfo.level)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 判断战斗技能是否有提升
		/// </summary>
		public bool CheckSkillUpGrade()
		{
			// sid 0 means every skill is checked instead of one.
			return CheckSkillUpGrade(0);
		}

		/// <summary>
		/// 判断战斗技能是否有提升
		/// </summary>
		public bool CheckSkillUpGrade(int sid)
		{
			// With sid 0 any ZDSkillIds skill whose level is below the role level returns true;
			// otherwise only the skill whose id equals sid is compared.
			foreach (var id in SkillManager.Instance.ZDSkillIds)
			{
				var vo = SkillManager.Instance.GetPlayerSkillById(id);
				if (sid != 0)
				{
					if (vo.id == sid)
					{
						if (vo.level < RoleManager.Instance.roleBaseInfo.level)
						{
							return true;
						}

					}
				}
				else
				{
					if (vo.level < RoleManager.Instance.roleBaseInfo.level)
					{
						return true;
					}

				}

			}



			// Same test over BDSkillIds, reached only when no ZDSkillIds entry returned true; a
			// sid found in neither list gives false.
			foreach (var id in SkillManager.Instance.BDSkillIds)
			{
				var vo = SkillManager.Instance.GetPlayerSkillById(id);
				if (sid != 0)
				{
					if (vo.id == sid)
					{
						if (vo.level < RoleManager.Instance.roleBaseInfo.level)
						{
							return true;
						}

					}
				}
				else
				{
					if (vo.level < RoleManager.Instance.roleBaseInfo.level)
					{
						return true;
					}

				}

			}

			return false;


		}

		/// <summary>
		/// 判断角色是否有升级道具
		/// </summary>
		public bool CheckPlayerLevelUpNotice()
		{
			// True only when the backpack holds a positive count of goods of type 50098 and the
			// role level is below 100.
			var goodsInfo = GoodsListManage.Instance.getOneTypeGoods(50098);
			if (goodsInfo != null && goodsInfo.num > 0 && RoleManager.Instance.roleBaseInfo.level < 100)
			{
				return true;
			}
			return false;
		}

	}
}
