using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.DialyCheck;
using BrateLix.Scene.Map;
using BrateLix.Scene.Shop;
using BrateLix.Scene.Shop.Vo;
using BrateLix.Scene.Skill;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.VO.Player;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene.Flight;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Goods;
using BralaVio.FightCorpse.VO.Material;
using BralaVio.FightCorpse.VO.Player;

namespace BrateLix.Local
{
    /// <summary>
    /// The game's local server: it answers the client's commands from the player's saved state
    /// (LocalPlayerVO in persistentDataPath, saved after every change). The bag lives in
    /// GoodsListManage, where the client also uses up goods (BagPackManager), and is saved from there.
    /// </summary>
    public class LocalManager
    {
        private const string SAVE_FILE = "player.dat";

        /// <summary>
        /// 初始金币
        /// </summary>
        private const int START_GOLD = 1000;

        /// <summary>
        /// 物品类型: 银两, 金元宝 (diamonds) and 荣誉 are paid to the role instead of the bag
        /// </summary>
        private const int GOODS_GOLD = 102;
        private const int GOODS_CASH = 103;
        private const int GOODS_HONOUR = 104;

        /// <summary>
        /// 主武器位置
        /// </summary>
        private const int MAIN_WEAPON_LOCATION = 0;

        /// <summary>
        /// 新手礼包的掉落 (ShopManager.ShowLiBaoWin(1, "XinShowLiBao"))
        /// </summary>
        private const int XINSHOU_DROP_ID = 1;

        /// <summary>
        /// 经验药剂: using one raises the role a level (30014)
        /// </summary>
        private const int LEVEL_UP_GOODS_ID = 50098;

        /// <summary>
        /// 商店物品类型: its price is paid in gold (ShopItem, DaoJuListItem)
        /// </summary>
        private const int SHOP_GOLD_TYPE = 3;

        /// <summary>
        /// Task conditions, counted up to the task's total_num: monsters killed, stages cleared,
        /// "map|mapId" that stage cleared, check-ins, shop purchases, the role's level.
        /// </summary>
        private const string TASK_KILL = "kill";
        private const string TASK_FUBEN = "fuben";
        private const string TASK_MAP = "map";
        private const string TASK_CHECKIN = "checkin";
        private const string TASK_BUY = "buy";
        private const string TASK_LEVEL = "level";

        /// <summary>
        /// Task award types, "goods|goods_id|num" or "type|value" (TaskItem).
        /// </summary>
        private const string AWARD_GOODS = "goods";
        private const string AWARD_GOLD = "gold";
        private const string AWARD_CASH = "cash";
        private const string AWARD_HONOUR = "honour";
        private const string AWARD_EXP = "exp";

        /// <summary>
        /// 副本结束的掉落包 (DOverJinXi): two free rounds, then a priced one, each with the drop's
        /// first item and OVER_DROP_NUM others at random.
        /// </summary>
        private static readonly int[] OVER_DROP_IDS = { 10002, 10002, 10003 };
        private const int OVER_DROP_NUM = 2;

        private static readonly LocalManager _instance = new LocalManager();
        public static LocalManager Instance
        {
            get { return _instance; }
        }

        private LocalPlayerVO _player = new LocalPlayerVO();

        /// <summary>
        /// Set while a command is handled: the role or the tasks changed and go to the client.
        /// </summary>
        private bool _isRoleChanged;
        private bool _isTaskChanged;

        /// <summary>
        /// Pushes sent before the reply of the command being handled.
        /// </summary>
        private List<KeyValuePair<int, BaseCommand>> _pushList = new List<KeyValuePair<int, BaseCommand>>();

        private string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, SAVE_FILE); }
        }

        private bool HasRole
        {
            get { return !string.IsNullOrEmpty(_player.name); }
        }

        /// <summary>
        /// Reads the saved player and hands it to the client: the role (none for a new player),
        /// the bag, the skills, the finished tutorial steps, the check-in days, the stages and the
        /// tasks. A new month or day starts the check-in days or the daily tasks again.
        /// </summary>
        public void Login()
        {
            _player = new LocalPlayerVO();
            if (File.Exists(SavePath))
            {
                using (Stream fs = File.OpenRead(SavePath))
                {
                    _player = Serializer.Deserialize<LocalPlayerVO>(fs);
                }
            }

            GoodsListManage.Instance.BackPackGoodsList.Clear();
            GoodsListManage.Instance.CurEquipGoodsList.Clear();
            foreach (string str in _player.goods)
            {
                GoodsListManage.Instance.AddGoods(ParseGoods(str));
            }
            NewStepManager.Instance.UpdateNewStep(_player.steps);
            SkillManager.Instance.UpdateSkill(MakeSkillList());
            CheckNewMonth();
            ResetDialyTask();
            HandToClient();
        }

        /// <summary>
        /// Creates and saves the new player's role, and hands it to the client: level 1, the
        /// career's start gun (roleCareer.txt) worn, its start stats, START_GOLD and the first
        /// stage open. The role's career counts as bought.
        /// </summary>
        public void CreateRole(BaseRoleVo role)
        {
            _player = new LocalPlayerVO();
            _player.name = role.Name;
            _player.career = role.Career;
            _player.sex = role.Sex;
            _player.level = 1;
            _player.gold = START_GOLD;
            CareerVO careerVO = MapManager.Instance.GetCareerInfo(role.Career);
            if (careerVO != null)
            {
                _player.gunBodyId = careerVO.gunBodyId;
                _player.hp = careerVO.hp;
                _player.attack = careerVO.attack;
                _player.def = careerVO.def;
                _player.hit = careerVO.hit;
                _player.dodge = careerVO.dodge;
                _player.crit = careerVO.crit;
                _player.crit_hurt = careerVO.crit_hurt;
            }

            GoodsListManage.Instance.BackPackGoodsList.Clear();
            GoodsListManage.Instance.CurEquipGoodsList.Clear();
            GoodsInfo gun = AddGoods(_player.gunBodyId, 1, 0, new BaseCommand());
            if (gun != null)
            {
                EquipWeapon(gun);
            }
            OpenNextMap(0);
            CheckNewMonth();
            ResetDialyTask();
            UpdateTaskNum(TASK_LEVEL, _player.level);
            GamePrefsManager.Instance.SaveBuyRole(role.Career);
            SaveData();
            HandToClient();
        }

        /// <summary>
        /// The role, the check-in days, the stages and the tasks, as the client managers take them.
        /// </summary>
        private void HandToClient()
        {
            if (HasRole)
            {
                RoleManager.Instance.setRoleBaseInfo(MakeRoleInfo());
            }
            DialyCheckManager.Instance.UpdateDialyCheck(DateTime.Now.Month, _player.checkDays, _player.checkDate == Today());
            MapManager.Instance.UpdateMapInfo(MakeMapList());
            TaskManager.Instance.playerTaskDic.Clear();
            TaskManager.Instance.UpdateTask(MakeTaskList());
        }

        public List<KeyValuePair<int, BaseCommand>> OnReceiveClientData(ushort cmd, BaseCommand data)
        {
            List<KeyValuePair<int, BaseCommand>> replies = new List<KeyValuePair<int, BaseCommand>>();
            _isRoleChanged = false;
            _isTaskChanged = false;
            _pushList.Clear();
            ResetDialyTask();

            BaseCommand reply = null;
            switch (cmd)
            {
                case NetCommand.CMD_15500:
                    // No other players and no operator post here, so no line is ever newer than
                    // the request's; an answer would only make HomeInfoWindow ask again.
                    break;
                case NetCommand.CMD_15607:
                    reply = OnGetAllTask();
                    break;
                case NetCommand.CMD_15608:
                    reply = OnGetTaskAward(data as CCMD15608);
                    break;
                case NetCommand.CMD_15609:
                    reply = OnReadTask(data as CCMD15609);
                    break;
                case NetCommand.CMD_15019:
                    reply = OnBuyShopGoods(data as CCMD15019);
                    break;
                case NetCommand.CMD_15305:
                    reply = OnSubmitFuben();
                    break;
                case NetCommand.CMD_30001:
                    reply = OnNewStep(data as CCMD30001);
                    break;
                case NetCommand.CMD_30005:
                    reply = OnGetDrop(data as CCMD30005);
                    break;
                case NetCommand.CMD_30011:
                    reply = OnGetTryWeapon(data as CCMD30011);
                    break;
                case NetCommand.CMD_30018:
                    reply = OnChangeCareer(data as CCMD30018);
                    break;
                case NetCommand.CMD_30014:
                    reply = OnUseLevelUpGoods();
                    break;
                case NetCommand.CMD_61000:
                    reply = OnDialyCheck(data as CCMD61000);
                    break;
            }

            // The state a reply changed goes first, so the reply's handlers see it.
            if (_isTaskChanged && cmd != NetCommand.CMD_15607)
            {
                replies.Add(new KeyValuePair<int, BaseCommand>(NetCommand.CMD_15607, OnGetAllTask()));
            }
            if (_isRoleChanged)
            {
                RoleManager.Instance.setRoleBaseInfo(MakeRoleInfo());
                replies.Add(new KeyValuePair<int, BaseCommand>(NetCommand.CMD_30000, new BaseCommand()));
            }
            replies.AddRange(_pushList);
            if (reply != null)
            {
                replies.Add(new KeyValuePair<int, BaseCommand>(cmd, reply));
            }
            if (replies.Count > 0)
            {
                SaveData();
            }
            return replies;
        }

        #region 命令
        /// <summary>
        /// 15607 任务列表
        /// </summary>
        private SCMD15607 OnGetAllTask()
        {
            SCMD15607 reply = new SCMD15607();
            reply.taskList = MakeTaskList();
            return reply;
        }

        /// <summary>
        /// 15608 领取任务奖励: only a finished task's award, once.
        /// </summary>
        private BaseCommand OnGetTaskAward(CCMD15608 cmd)
        {
            BaseCommand reply = new BaseCommand();
            TaskVO taskVO = cmd != null ? TaskManager.Instance.GetTaskVO(cmd.task_id) : null;
            if (taskVO == null || GetTaskState(taskVO.task_id) != TaskState.TASK_FINISH)
            {
                return reply;
            }
            _player.taskState[taskVO.task_id] = TaskState.TASK_AWARD;
            _isTaskChanged = true;
            foreach (string award in taskVO.award.Split(','))
            {
                string[] arr = award.Split('|');
                switch (arr[0])
                {
                    case AWARD_GOODS:
                        AddGoods(int.Parse(arr[1]), int.Parse(arr[2]), 0, reply);
                        break;
                    case AWARD_GOLD:
                        _player.gold += int.Parse(arr[1]);
                        break;
                    case AWARD_CASH:
                        _player.cash += int.Parse(arr[1]);
                        break;
                    case AWARD_HONOUR:
                        _player.honour += int.Parse(arr[1]);
                        break;
                    case AWARD_EXP:
                        AddExp(int.Parse(arr[1]));
                        break;
                }
            }
            _isRoleChanged = true;
            return reply;
        }

        /// <summary>
        /// 15609 任务已读
        /// </summary>
        private BaseCommand OnReadTask(CCMD15609 cmd)
        {
            if (cmd != null && cmd.task_ids != null)
            {
                foreach (int id in cmd.task_ids)
                {
                    if (TaskManager.Instance.GetTaskVO(id) != null && GetTaskState(id) == TaskState.TASK_NEW)
                    {
                        _player.taskState[id] = TaskState.TASK_READ;
                    }
                }
            }
            return new BaseCommand();
        }

        /// <summary>
        /// 15019 商城购买: the row's price in its currency, as ShopWindow's tabs list it (gold,
        /// honour, then diamonds; type 3 rows take their price in gold). Refused when short.
        /// </summary>
        private BaseCommand OnBuyShopGoods(CCMD15019 cmd)
        {
            BaseCommand reply = new BaseCommand();
            ShopGoodsVo shopGoodsVo = null;
            foreach (ShopGoodsVo vo in ShopManager.Instance.shopGoodsList)
            {
                if (cmd != null && vo.id == cmd.id && vo.type == cmd.type)
                {
                    shopGoodsVo = vo;
                }
            }
            if (shopGoodsVo == null || !HasRole)
            {
                return reply;
            }

            int gold = 0;
            int honour = 0;
            int cash = 0;
            if (shopGoodsVo.gold > 0)
            {
                gold = shopGoodsVo.gold;
            }
            else if (shopGoodsVo.honour > 0)
            {
                honour = shopGoodsVo.honour;
            }
            else if (shopGoodsVo.type == SHOP_GOLD_TYPE)
            {
                gold = shopGoodsVo.price;
            }
            else
            {
                cash = shopGoodsVo.price;
            }
            if (_player.gold < gold || _player.honour < honour || _player.cash < cash)
            {
                return reply;
            }
            _player.gold -= gold;
            _player.honour -= honour;
            _player.cash -= cash;
            _isRoleChanged = true;
            AddGoods(shopGoodsVo.goods_id, 1, 0, reply);
            UpdateTaskNum(TASK_BUY, 1);
            return reply;
        }

        /// <summary>
        /// 15305 副本结算, for the stage SceneManager is in: stars by the damage the player took
        /// against the role's hp (under a third 3, under two thirds 2, else 1), the gold picked up,
        /// and one exp a kill for each difficulty level. The stage is passed and the next one
        /// opened.
        /// </summary>
        private SCMD15305 OnSubmitFuben()
        {
            SCMD15305 reply = new SCMD15305();
            int cityId = SceneManager.Instance.CurCityId;
            int mapId = SceneManager.Instance.CurMapId;
            int level = SceneManager.Instance.CurFubenLevel;
            if (!HasRole || MapManager.Instance.GetMapVOById(cityId, mapId) == null)
            {
                return reply;
            }

            reply.star = 1;
            if (FightCalculate.beHurtNum * 3 < _player.hp * 2)
            {
                reply.star = 2;
            }
            if (FightCalculate.beHurtNum * 3 < _player.hp)
            {
                reply.star = 3;
            }
            foreach (ItemVO item in DropManager.Instance.DropList)
            {
                if (item.type == (int)YLGlobal.ResourcesType.GOLD)
                {
                    reply.gold += item.num;
                }
            }
            reply.exp = FightCalculate.killNum * level;
            _player.gold += reply.gold;
            AddExp(reply.exp);
            _isRoleChanged = true;

            OpenMapVO openMapVO = GetOpenMap(mapId);
            openMapVO.city_id = cityId;
            switch (level)
            {
                case FUBEN_LEVEL.NORMAL:
                    openMapVO.status_1 = 2;
                    openMapVO.star_1 = Math.Max(openMapVO.star_1, reply.star);
                    break;
                case FUBEN_LEVEL.MIDDLE:
                    openMapVO.status_2 = 2;
                    openMapVO.star_2 = Math.Max(openMapVO.star_2, reply.star);
                    break;
                case FUBEN_LEVEL.DIFFICULT:
                    openMapVO.status_3 = 2;
                    openMapVO.star_3 = Math.Max(openMapVO.star_3, reply.star);
                    break;
            }
            SaveOpenMap(openMapVO);
            OpenNextMap(mapId);
            MapManager.Instance.UpdateMapInfo(MakeMapList());
            UpdateTaskNum(TASK_KILL, FightCalculate.killNum);
            UpdateTaskNum(TASK_FUBEN, 1);
            UpdateTaskNum(TASK_MAP + "|" + mapId, 1);
            return reply;
        }

        /// <summary>
        /// 30001 新手引导步骤完成
        /// </summary>
        private BaseCommand OnNewStep(CCMD30001 cmd)
        {
            if (cmd != null && !string.IsNullOrEmpty(cmd.step) && !_player.steps.Contains(cmd.step))
            {
                _player.steps.Add(cmd.step);
            }
            return new BaseCommand();
        }

        /// <summary>
        /// 30005 领取掉落: the items of the drop registered under the code, once. isEquip wears the
        /// first item, a weapon, with the request's parts and skill; otherwise the request's skills
        /// are bought. The price was paid before the client sent it; the starter pack sets xslb
        /// (30007).
        /// </summary>
        private BaseCommand OnGetDrop(CCMD30005 cmd)
        {
            BaseCommand reply = new BaseCommand();
            int code;
            if (cmd == null || !int.TryParse(cmd.code, out code) || !_player.drops.ContainsKey(code) || !HasRole)
            {
                return reply;
            }
            string[] arr = _player.drops[code].Split('|');
            if (arr[2] == "1")
            {
                return reply;
            }
            _player.drops[code] = arr[0] + "|" + arr[1] + "|1";

            DropVO dropVO = DropManager.Instance.GetDropVOById(int.Parse(arr[0]));
            List<int> itemIds = ParseIds(arr[1]);
            for (int i = 0; i < itemIds.Count && dropVO != null; i++)
            {
                foreach (ItemVO item in dropVO.items)
                {
                    if (item.id != itemIds[i])
                    {
                        continue;
                    }
                    GoodsInfo goods = AddGoods(item.goods_id, item.num, item.star, reply);
                    if (i == 0 && cmd.isEquip && goods != null && EquipManager.Instance.isweapon(goods.subtype))
                    {
                        SetWeaponParts(goods, cmd.partList, cmd.skillIdList);
                        EquipWeapon(goods);
                    }
                    break;
                }
            }
            if (!cmd.isEquip && cmd.skillIdList != null)
            {
                foreach (int skillId in cmd.skillIdList)
                {
                    AddSkill(skillId);
                }
            }
            if (dropVO != null && dropVO.id == XINSHOU_DROP_ID && _player.xslb == 0)
            {
                _player.xslb = 1;
                _isRoleChanged = true;
                _pushList.Add(new KeyValuePair<int, BaseCommand>(NetCommand.CMD_30007, new BaseCommand()));
            }
            return reply;
        }

        /// <summary>
        /// 30011 试用武器礼包: the weapon with its parts and skills is lent for the next battle
        /// (GetTryWeapon), not put in the bag; once.
        /// </summary>
        private BaseCommand OnGetTryWeapon(CCMD30011 cmd)
        {
            if (cmd != null && HasRole && _player.sylb == 0)
            {
                _player.sylb = 1;
                _player.tryWeapon = cmd.goods_id + "|" + string.Join(",", cmd.partList) + "|" + string.Join(",", cmd.skillIdList);
            }
            return new BaseCommand();
        }

        /// <summary>
        /// 30018 更换角色: only to a bought career.
        /// </summary>
        private BaseCommand OnChangeCareer(CCMD30018 cmd)
        {
            if (cmd != null && HasRole && cmd.career != _player.career && GamePrefsManager.Instance.isBuyRole(cmd.career))
            {
                _player.career = cmd.career;
                _isRoleChanged = true;
            }
            return new BaseCommand();
        }

        /// <summary>
        /// 30014 角色升级: one level-up item used for a level, while a next level exists.
        /// </summary>
        private BaseCommand OnUseLevelUpGoods()
        {
            GoodsInfo goods = GoodsListManage.Instance.getOneTypeGoods(LEVEL_UP_GOODS_ID);
            if (goods != null && HasRole && EquipManager.Instance.GetMPlayerLevelAndExp(_player.level + 1) != null)
            {
                BagPackManager.Instance.UpdateGoodsNum(goods.id, 1);
                _player.level++;
                _isRoleChanged = true;
                UpdateTaskNum(TASK_LEVEL, _player.level);
            }
            return new BaseCommand();
        }

        /// <summary>
        /// 61000 每日签到: the month's next day, once a day, with that day's goods.
        /// </summary>
        private BaseCommand OnDialyCheck(CCMD61000 cmd)
        {
            BaseCommand reply = new BaseCommand();
            CheckNewMonth();
            List<DialyCheckVO> list = DialyCheckManager.Instance.dialyCheckList;
            if (cmd == null || !HasRole || _player.checkDate == Today() || _player.checkDays >= list.Count || list[_player.checkDays].id != cmd.id)
            {
                return reply;
            }
            DialyCheckVO dialyCheckVO = list[_player.checkDays];
            _player.checkDays++;
            _player.checkDate = Today();
            AddGoods(dialyCheckVO.goods, dialyCheckVO.num, 0, reply);
            UpdateTaskNum(TASK_CHECKIN, 1);
            return reply;
        }
        #endregion

        /// <summary>
        /// Registers a drop of the given items and returns the code that claims it (30005).
        /// Nothing is granted before the claim.
        /// </summary>
        public int MakeLocalDrop(int dropId, List<int> itemIds)
        {
            _player.lastDropCode++;
            _player.drops[_player.lastDropCode] = dropId + "|" + string.Join(",", itemIds) + "|0";
            SaveData();
            return _player.lastDropCode;
        }

        /// <summary>
        /// Puts the fight-end bundles in SceneManager.overDropList, each registered to be claimed.
        /// </summary>
        public void MakeOverDrop()
        {
            SceneManager.Instance.overDropList.Clear();
            foreach (int dropId in OVER_DROP_IDS)
            {
                List<int> itemIds = new List<int>();
                foreach (ItemVO item in DropUtils.GetDropVO(dropId, 100, OVER_DROP_NUM).items)
                {
                    itemIds.Add(item.id);
                }
                TDropVO vo = new TDropVO();
                vo.drop_id = dropId;
                vo.code = MakeLocalDrop(dropId, itemIds).ToString();
                vo.itemStr = string.Join("|", itemIds);
                SceneManager.Instance.overDropList.Add(vo);
            }
        }

        /// <summary>
        /// Takes amount from the player's gold when there is enough, and says whether it did.
        /// </summary>
        public bool MakeLocalCost(int amount)
        {
            if (!HasRole || _player.gold < amount)
            {
                return false;
            }
            _player.gold -= amount;
            SaveData();
            RoleManager.Instance.setRoleBaseInfo(MakeRoleInfo());
            return true;
        }

        /// <summary>
        /// Takes the equipment gid in the bag apart: it leaves the bag, and each material of its
        /// deComposeequip.txt row ("color_star", materials "goods_id|num,goods_id|num") comes in.
        /// Returns the materials that came, none for goods that can't be taken apart.
        /// </summary>
        public Dictionary<int, MaterialDeComposeVO> MakeLocalDeCompose(int gid)
        {
            Dictionary<int, MaterialDeComposeVO> dic = new Dictionary<int, MaterialDeComposeVO>();
            GoodsInfo goods = GoodsListManage.Instance.getGoodsInfo(gid);
            DeComposeEquipVO deComposeEquipVO = goods == null ? null
                : EquipManager.Instance.GetDeComposeEquipVO(GoodsListManage.Instance.getBasicGood(goods.goods_id).color + "_" + goods.star);
            if (deComposeEquipVO == null)
            {
                return dic;
            }
            GoodsListManage.Instance.RemoveGoods(gid);
            foreach (string str in deComposeEquipVO.materials.Split(','))
            {
                string[] arr = str.Split('|');
                MaterialDeComposeVO vo = new MaterialDeComposeVO();
                vo.goods_id = int.Parse(arr[0]);
                vo.num = int.Parse(arr[1]);
                AddGoods(vo.goods_id, vo.num, 0, new BaseCommand());
                dic.Add(vo.goods_id, vo);
            }
            SaveData();
            return dic;
        }

        /// <summary>
        /// The trial weapon goodsId with its parts (the goods table's parts) and the skills a weapon
        /// carries, as the server sends it.
        /// </summary>
        public SCMD30012 MakeTryWeapon(int goodsId)
        {
            SCMD30012 cmd = new SCMD30012();
            cmd.goods_id = goodsId;
            cmd.partList = new List<int>();
            cmd.skillIdList = new List<int>();
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsId);
            if (basic == null)
            {
                return cmd;
            }
            if (basic.parts != null)
            {
                foreach (PartVO part in basic.parts)
                {
                    cmd.partList.Add(part.goods_id);
                }
            }
            // The skills a weapon can carry: zbskill.txt.
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("zbskill.txt"))
            {
                cmd.skillIdList = Serializer.Deserialize<List<int>>(stream);
            }
            return cmd;
        }

        /// <summary>
        /// The weapon lent by the trial weapon gift (30011), null when none is.
        /// </summary>
        public SCMD30012 GetTryWeapon()
        {
            if (_player.tryWeapon == string.Empty)
            {
                return null;
            }
            string[] arr = _player.tryWeapon.Split('|');
            SCMD30012 cmd = new SCMD30012();
            cmd.goods_id = int.Parse(arr[0]);
            cmd.partList = ParseIds(arr[1]);
            cmd.skillIdList = ParseIds(arr[2]);
            return cmd;
        }

        /// <summary>
        /// The trial is over: the lent weapon is taken back.
        /// </summary>
        public void EndTryWeapon()
        {
            _player.tryWeapon = string.Empty;
            SaveData();
        }

        /// <summary>
        /// Records a claimed gift.
        /// </summary>
        public void SaveGetLiBao(int dropId)
        {
            if (!_player.liBaos.Contains(dropId))
            {
                _player.liBaos.Add(dropId);
                SaveData();
            }
        }

        public void SaveData()
        {
            _player.goods.Clear();
            foreach (GoodsInfo goods in GoodsListManage.Instance.BackPackGoodsList.Values)
            {
                _player.goods.Add(MakeGoodsStr(goods));
            }
            foreach (GoodsInfo goods in GoodsListManage.Instance.CurEquipGoodsList.Values)
            {
                _player.goods.Add(MakeGoodsStr(goods));
            }
            using (Stream fs = File.Create(SavePath))
            {
                Serializer.Serialize(fs, _player);
            }
        }

        #region 角色
        private PlayerBaseVo MakeRoleInfo()
        {
            PlayerBaseVo info = new PlayerBaseVo();
            info.name = _player.name;
            info.career = _player.career;
            info.level = _player.level;
            info.exp = _player.exp;
            MPlayerLevelAndExp levelVO = EquipManager.Instance.GetMPlayerLevelAndExp(_player.level);
            info.maxExp = levelVO != null ? levelVO.exp : 0;
            info.gold = _player.gold;
            info.cash = _player.cash;
            info.honour = _player.honour;
            info.vipLevel = _player.vipLevel;
            info.isVip = _player.vipLevel > 0;
            info.xslb = _player.xslb;
            info.Cloth = _player.cloth;
            info.gunBodyId = _player.gunBodyId;
            info.maxHp = _player.hp;
            info.hp = _player.hp;
            info.attack = _player.attack;
            info.def = _player.def;
            info.hit = _player.hit;
            info.dodge = _player.dodge;
            info.crit = _player.crit;
            info.crit_hurt = _player.crit_hurt;
            return info;
        }

        /// <summary>
        /// Each level takes its row's exp (palyerlevelexp.txt) to pass; the last row is the top.
        /// </summary>
        private void AddExp(int exp)
        {
            _player.exp += exp;
            MPlayerLevelAndExp levelVO = EquipManager.Instance.GetMPlayerLevelAndExp(_player.level);
            while (levelVO != null && levelVO.exp > 0 && _player.exp >= levelVO.exp
                && EquipManager.Instance.GetMPlayerLevelAndExp(_player.level + 1) != null)
            {
                _player.exp -= levelVO.exp;
                _player.level++;
                levelVO = EquipManager.Instance.GetMPlayerLevelAndExp(_player.level);
            }
            UpdateTaskNum(TASK_LEVEL, _player.level);
        }

        private List<SkillVo> MakeSkillList()
        {
            List<SkillVo> list = new List<SkillVo>();
            for (int i = 0; i < _player.skills.Count; i++)
            {
                SkillVo vo = new SkillVo();
                vo.id = i + 1;
                vo.skill_id = _player.skills[i];
                vo.level = 1;
                vo.status = 1;
                list.Add(vo);
            }
            return list;
        }

        /// <summary>
        /// A bought skill is owned at level 1 and equipped.
        /// </summary>
        private void AddSkill(int skillId)
        {
            if (SkillManager.Instance.GetSkillVOByTypeId(skillId) == null || _player.skills.Contains(skillId))
            {
                return;
            }
            _player.skills.Add(skillId);
            List<SkillVo> list = MakeSkillList();
            SkillManager.Instance.UpdateSkill(list.GetRange(list.Count - 1, 1));
        }
        #endregion

        #region 背包
        /// <summary>
        /// num of goodsId into the bag (equipment at star, or its first star), or paid to the role
        /// for gold and diamonds, and into the reply's gotGoodsDic. Goods other than equipment
        /// stack. Returns the goods, null for an unknown one.
        /// </summary>
        private GoodsInfo AddGoods(int goodsId, int num, int star, BaseCommand reply)
        {
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsId);
            if (basic == null || num <= 0)
            {
                return null;
            }
            GoodsInfo goods = basic.isEquip() ? null : GoodsListManage.Instance.getOneTypeGoods(goodsId);
            if (basic.type == GOODS_GOLD || basic.type == GOODS_CASH || basic.type == GOODS_HONOUR)
            {
                switch (basic.type)
                {
                    case GOODS_GOLD:
                        _player.gold += num;
                        break;
                    case GOODS_CASH:
                        _player.cash += num;
                        break;
                    case GOODS_HONOUR:
                        _player.honour += num;
                        break;
                }
                _isRoleChanged = true;
                goods = NewGoods(goodsId, star);
                goods.id = ++_player.lastGoodsId;
            }
            else if (goods != null)
            {
                goods.num += num;
            }
            else
            {
                goods = NewGoods(goodsId, star);
                goods.id = ++_player.lastGoodsId;
                goods.num = num;
                GoodsListManage.Instance.AddGoods(goods);
            }

            if (reply.gotGoodsDic.ContainsKey(goods.id))
            {
                reply.gotGoodsDic[goods.id].num += num;
            }
            else
            {
                GoodsInfo got = NewGoods(goodsId, goods.star);
                got.id = goods.id;
                got.num = num;
                reply.gotGoodsDic.Add(got.id, got);
            }
            return goods;
        }

        /// <summary>
        /// A goods of the prototype with its stats; equipment at star takes that star's stats.
        /// </summary>
        private GoodsInfo NewGoods(int goodsId, int star)
        {
            GoodsInfo goods = GoodsListManage.Instance.MakeGoodsInfoByTypeId(goodsId);
            if (goods.star > 0 && star > 0)
            {
                EquipVO equipVO = EquipUtils.CalculateEquipProperties(goodsId, star);
                goods.star = equipVO.star;
                goods.attack = equipVO.attack;
                goods.hit = equipVO.hit;
                goods.crit = equipVO.crit;
            }
            return goods;
        }

        private void SetWeaponParts(GoodsInfo weapon, List<int> partList, List<int> skillIdList)
        {
            if (partList != null)
            {
                weapon.parts = string.Join(",", partList);
            }
            if (skillIdList != null && skillIdList.Count > 0)
            {
                weapon.skillId = skillIdList[0];
            }
        }

        /// <summary>
        /// The weapon goes to the main weapon place, the one worn there back to the bag, and the
        /// role takes it as its gun.
        /// </summary>
        private void EquipWeapon(GoodsInfo weapon)
        {
            GoodsInfo oldWeapon = GoodsListManage.Instance.GetMainWeapon();
            if (oldWeapon != null)
            {
                GoodsListManage.Instance.RemoveGoods(oldWeapon.id);
                oldWeapon.bagID = GoodsListManage.BACK_PACK;
                GoodsListManage.Instance.AddGoods(oldWeapon);
            }
            GoodsListManage.Instance.RemoveGoods(weapon.id);
            weapon.bagID = GoodsListManage.EQUIP_PACK;
            weapon.location = MAIN_WEAPON_LOCATION;
            GoodsListManage.Instance.AddGoods(weapon);
            _player.gunBodyId = weapon.goods_id;
            _isRoleChanged = true;
        }

        private string MakeGoodsStr(GoodsInfo goods)
        {
            return goods.id + "|" + goods.goods_id + "|" + goods.num + "|" + goods.star + "|" + goods.bagID + "|"
                + goods.location + "|" + goods.skillId + "|" + goods.parts;
        }

        private GoodsInfo ParseGoods(string str)
        {
            string[] arr = str.Split('|');
            GoodsInfo goods = NewGoods(int.Parse(arr[1]), int.Parse(arr[3]));
            goods.id = int.Parse(arr[0]);
            goods.num = int.Parse(arr[2]);
            goods.bagID = int.Parse(arr[4]);
            goods.location = int.Parse(arr[5]);
            goods.skillId = int.Parse(arr[6]);
            goods.parts = arr[7];
            return goods;
        }

        private List<int> ParseIds(string str)
        {
            List<int> list = new List<int>();
            foreach (string id in str.Split(','))
            {
                if (id != string.Empty)
                {
                    list.Add(int.Parse(id));
                }
            }
            return list;
        }
        #endregion

        #region 任务
        /// <summary>
        /// The tasks the player holds: those without a previous task, or whose previous task's
        /// award is taken.
        /// </summary>
        private List<TaskVO> MakeTaskList()
        {
            List<TaskVO> list = new List<TaskVO>();
            foreach (TaskVO taskVO in TaskManager.Instance.TaskDic.Values)
            {
                if (taskVO.beforetask != 0 && GetTaskState(taskVO.beforetask) != TaskState.TASK_AWARD)
                {
                    continue;
                }
                TaskVO vo = new TaskVO();
                vo.id = taskVO.task_id;
                vo.task_id = taskVO.task_id;
                vo.type = taskVO.type;
                vo.title = taskVO.title;
                vo.desc = taskVO.desc;
                vo.award = taskVO.award;
                vo.beforetask = taskVO.beforetask;
                vo.condition = taskVO.condition;
                vo.num = _player.taskNum.ContainsKey(taskVO.task_id) ? _player.taskNum[taskVO.task_id] : 0;
                vo.total_num = taskVO.total_num;
                vo.state = GetTaskState(taskVO.task_id);
                list.Add(vo);
            }
            return list;
        }

        private int GetTaskState(int taskId)
        {
            return _player.taskState.ContainsKey(taskId) ? _player.taskState[taskId] : TaskState.TASK_NEW;
        }

        /// <summary>
        /// num more of the event (condition "map|mapId" as a whole) for each task held and not
        /// finished that waits for it; for "level" num is the level itself.
        /// </summary>
        private void UpdateTaskNum(string condition, int num)
        {
            foreach (TaskVO vo in MakeTaskList())
            {
                string name = vo.condition.Split('|')[0];
                if (vo.state > TaskState.TASK_READ || (name == TASK_MAP ? vo.condition : name) != condition)
                {
                    continue;
                }
                int value = name == TASK_LEVEL ? num : vo.num + num;
                if (value == vo.num)
                {
                    continue;
                }
                _player.taskNum[vo.task_id] = Math.Min(value, vo.total_num);
                if (value >= vo.total_num)
                {
                    _player.taskState[vo.task_id] = TaskState.TASK_FINISH;
                }
                _isTaskChanged = true;
            }
        }

        /// <summary>
        /// A new day starts the daily tasks again.
        /// </summary>
        private void ResetDialyTask()
        {
            if (_player.taskDate == Today())
            {
                return;
            }
            _player.taskDate = Today();
            foreach (TaskVO vo in TaskManager.Instance.TaskDic.Values)
            {
                if (vo.type == TaskType.DIALY)
                {
                    _player.taskNum.Remove(vo.task_id);
                    _player.taskState.Remove(vo.task_id);
                    _isTaskChanged = true;
                }
            }
        }
        #endregion

        #region 签到
        /// <summary>
        /// A new month starts the check-in days again.
        /// </summary>
        private void CheckNewMonth()
        {
            int month = Today() / 100;
            if (_player.checkMonth != month)
            {
                _player.checkMonth = month;
                _player.checkDays = 0;
            }
        }

        /// <summary>
        /// 今天 yyyyMMdd
        /// </summary>
        private int Today()
        {
            DateTime now = DateTime.Now;
            return now.Year * 10000 + now.Month * 100 + now.Day;
        }
        #endregion

        #region 关卡
        private OpenMapVO GetOpenMap(int mapId)
        {
            OpenMapVO vo = new OpenMapVO();
            vo.map_id = mapId;
            if (_player.maps.ContainsKey(mapId))
            {
                string[] arr = _player.maps[mapId].Split('|');
                vo.city_id = int.Parse(arr[0]);
                vo.status_1 = int.Parse(arr[1]);
                vo.status_2 = int.Parse(arr[2]);
                vo.status_3 = int.Parse(arr[3]);
                vo.star_1 = int.Parse(arr[4]);
                vo.star_2 = int.Parse(arr[5]);
                vo.star_3 = int.Parse(arr[6]);
            }
            return vo;
        }

        private void SaveOpenMap(OpenMapVO vo)
        {
            _player.maps[vo.map_id] = vo.city_id + "|" + vo.status_1 + "|" + vo.status_2 + "|" + vo.status_3 + "|"
                + vo.star_1 + "|" + vo.star_2 + "|" + vo.star_3;
        }

        /// <summary>
        /// Opens the stage after mapId in its chapter's order, the first one for 0. The last stage of
        /// a chapter opens none, so the tutorial's chapter (Map.txt) is never opened.
        /// </summary>
        private void OpenNextMap(int mapId)
        {
            bool isNext = mapId == 0;
            foreach (CityVO cityVO in MapManager.Instance.CityDic.Values)
            {
                foreach (MapVO mapVO in cityVO.maps)
                {
                    if (isNext)
                    {
                        OpenMapVO vo = GetOpenMap(mapVO.id);
                        vo.city_id = cityVO.id;
                        vo.status_1 = Math.Max(vo.status_1, 1);
                        SaveOpenMap(vo);
                        return;
                    }
                    isNext = mapVO.id == mapId;
                }
                if (isNext)
                {
                    return;
                }
            }
        }

        private List<OpenMapVO> MakeMapList()
        {
            List<OpenMapVO> list = new List<OpenMapVO>();
            foreach (int mapId in _player.maps.Keys)
            {
                list.Add(GetOpenMap(mapId));
            }
            return list;
        }
        #endregion
    }
}
