using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.DialyCheck;
using BrateLix.Scene.Map;
using BrateLix.Scene.Shop;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BralaVio.FightCorpse.VO.Funciton;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Scene
{
    /// <summary>
    /// 主城. The level's room comes from the prefab Scene/&lt;level&gt;: the feature props, each
    /// with a title over it, the camera and "RolePos", where the career on show stands with the
    /// player's gun in its "weapon" hand. The top bar (MainInfoWindow) and the home HUD
    /// (HomeInfoWindow, holding HomeInfoWnd) open over it, and the feature windows open from them.
    /// Features reached by a level-up play their unlock effect here.
    /// </summary>
    public class HomeScene : GameScene
    {
        private const string SCENE_PATH = "Scene/";
        private const string WEAPON_PATH = "Weapons/";
        private const string TITLE_PREFAB = "HomeObjectTitle";

        /// <summary>
        /// 背包, opened by its prop
        /// </summary>
        private const string BAG_WINDOW = "BagWindow";

        /// <summary>
        /// Careers 1 to 3 take turns on the role stand.
        /// </summary>
        private const int ROLE_COUNT = 3;

        /// <summary>
        /// Seconds the camera takes to turn to a prop and back.
        /// </summary>
        private const float MOVE_TIME = 0.5f;

        /// <summary>
        /// The feature props: the title's language key, the prop and the feature it belongs to.
        /// </summary>
        private static readonly string[] TITLE_KEYS = { "HOME_TILE_WEAPON_PART", "HOME_TILE_EQUIP_POLISH", "HOME_TILE_MAP", "HOME_TILE_BET", "HOME_TILE_SKILL", "HOME_TILE_UPPOWER", "HOME_TILE_MATERIAL", "HOME_TILE_BACKPACK", "HOME_TILE_STREN" };
        private static readonly string[] TITLE_OBJECTS = { "wangge01", "zuozi01", "ditu01", "zuozi02", "qiangba", "shadai01", "jiazi01", "shubao01", "daojuxiangzi" };
        private static readonly int[] TITLE_FUNCTIONS = { FUNCTIONID.WEAPON_PART, FUNCTIONID.EQUIP_POLISH, FUNCTIONID.WORLD_MAP, FUNCTIONID.BET_MARKET, FUNCTIONID.SKILL, FUNCTIONID.UPPOWER, FUNCTIONID.MATERIAL, FUNCTIONID.BAG, FUNCTIONID.STREN };

        /// <summary>
        /// ShowLBWindow(1) 通关礼包 and (2) 战队礼包: their pack types and windows.
        /// </summary>
        private static readonly int[] LB_PACK_TYPES = { 6, 7 };
        private static readonly string[] LB_WINDOWS = { "TongGuanLiBao", "ZhanDuiLiBao" };

        /// <summary>
        /// 场景物件标题, keyed by the title's language key
        /// </summary>
        public Dictionary<string, HomeObjectTitle> titleList = new Dictionary<string, HomeObjectTitle>();

        private List<GameObject> _homeObjects = new List<GameObject>();

        private Camera _camera;

        /// <summary>
        /// The camera's rotation when the home opened, which it turns back to.
        /// </summary>
        private Quaternion _homeRotation;

        private MainInfoWindow _mainInfoWindow;

        private HomeInfoWindow _homeInfoWindow;

        private HomeInfoWnd _homeInfoWnd;

        private GameObject _rolePos;

        private RehandlingPlayer _rolePlayer;

        private GameObject _weapon;

        private int _weaponGoodsId;

        private int _curCareer;

        /// <summary>
        /// Set when a window closes with unlocks waiting: they play on the next update, once the
        /// window is gone.
        /// </summary>
        private bool _isShowFunctionOpenEffect;

        public HomeScene()
            : base()
        {
        }

        /// <summary>
        /// 当前展示的职业
        /// </summary>
        public int CurCareer
        {
            get { return _curCareer; }
        }

        public override void Initialize()
        {
            base.Initialize();
            AddSenceItem(SCENE_PATH + SceneManager.Instance.buildScence, Vector3.zero, Vector3.zero, Vector3.one);
            _camera = Camera.main;
            if (_camera != null)
            {
                _homeRotation = _camera.transform.localRotation;
            }

            // Kept under its name, by which SetWinModel lifts the top bar.
            _mainInfoWindow = ShowWindow("MainInfoWindow").GetComponent<MainInfoWindow>();

            GameObject win = ShowWindow("HomeInfoWindow");
            _homeInfoWindow = win.GetComponent<HomeInfoWindow>();
            _homeInfoWindow.ShowChatWinDelegate = OnShowChatWin;
            _homeInfoWindow.ShowShopWinDelegate = OnShowShopWin;
            _homeInfoWindow.ShowChongZhiWinDelegate = OnShowChongZhiWin;
            _homeInfoWindow.ShowArenaWinDelegate = OnShowArenaWin;
            _homeInfoWindow.ShowTaskWinDelegate = OnShowTaskWin;
            _homeInfoWindow.ShowChallengeWinDelegate = OnShowChallengeWin;
            _homeInfoWindow.ShowMailWinDelegate = OnShowMailWin;
            _homeInfoWindow.ShowDialyCheckDelegate = OnShowDialyCheckWin;
            _homeInfoWindow.ShowFriendDelegate = OnShowFriendWin;
            _homeInfoWnd = win.GetComponentInChildren<HomeInfoWnd>();

            CreateTitles();

            _curCareer = Mathf.Clamp(RoleManager.Instance.roleBaseInfo.career, 1, ROLE_COUNT);
            _weaponGoodsId = RoleManager.Instance.roleBaseInfo.gunBodyId;
            _rolePos = GetSenceObjectByName("RolePos");
            _rolePlayer = _rolePos.AddComponent<RehandlingPlayer>();
            ShowRole();

            _homeInfoWnd.ShowRoleBuy(true);
            _homeInfoWnd.CheckNoticeEvent();

            OpenFunctionManager.Instance.CheckNewFunctionOpen();
            RefreshFunctionLock();
            OpenFunctionManager.Instance.ShowFunctionOpenEffect();
        }

        /// <summary>
        /// A title for each feature prop, under the UI root, following its prop on screen.
        /// </summary>
        private void CreateTitles()
        {
            GameObject prefab = ResourcesManager.Instance.LoadGameObject(ResourcesManager.HUD_Prefab_Path + "/" + TITLE_PREFAB);
            for (int i = 0; i < TITLE_OBJECTS.Length; i++)
            {
                GameObject homeObject = GetSenceObjectByName(TITLE_OBJECTS[i]);
                _homeObjects.Add(homeObject);
                UIEventListener.Get(homeObject).onClick = OnClickHomeObject;

                GameObject title = NGUITools.AddChild(HUDManager.mRoot.gameObject, prefab);
                UIFollowTarget follow = title.GetComponent<UIFollowTarget>();
                follow.target = homeObject.transform;
                follow.gameCamera = _camera;
                titleList.Add(TITLE_KEYS[i], title.GetComponent<HomeObjectTitle>());
            }
        }

        /// <summary>
        /// A touched prop opens its feature, as the HUD buttons do; a locked one tells the level
        /// that opens it, and the map wants the role on show bought. Props whose feature has no
        /// window do nothing.
        /// </summary>
        private void OnClickHomeObject(GameObject homeObject)
        {
            int index = System.Array.IndexOf(TITLE_OBJECTS, homeObject.name);
            FuncitonLockVO funcitonLockVO = OpenFunctionManager.Instance.GetFuncitonLockVO(TITLE_FUNCTIONS[index]);
            if (funcitonLockVO != null && !funcitonLockVO.isOpen)
            {
                AlertMessageTip(titleList[TITLE_KEYS[index]].txtTitle.text);
                return;
            }
            switch (TITLE_FUNCTIONS[index])
            {
                case FUNCTIONID.WORLD_MAP:
                    if (GamePrefsManager.Instance.isBuyRole(_curCareer))
                    {
                        OnShowWorldMap();
                    }
                    else
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_BUY_ROLE"));
                    }
                    return;
                case FUNCTIONID.SKILL:
                    OnShowSkillWindow();
                    break;
                case FUNCTIONID.STREN:
                    OnShowStrenWindow();
                    break;
                case FUNCTIONID.BAG:
                    ShowHomeWindow(BAG_WINDOW);
                    break;
                default:
                    return;
            }
            PlayPosition(true);
        }

        /// <summary>
        /// The HUD buttons and the prop titles follow which features are open; a locked prop's
        /// title tells the level that opens it (OPEN_LEVEL).
        /// </summary>
        private void RefreshFunctionLock()
        {
            foreach (FuncitonLockVO funcitonLockVO in OpenFunctionManager.Instance.FuncitonLockVODic.Values)
            {
                _homeInfoWindow.CheckFunctionLock(funcitonLockVO, funcitonLockVO.level);
            }
            _homeInfoWindow.ResetPosition();

            string openLevel = LanguageManager.Instance.GetValueByKey("OPEN_LEVEL");
            for (int i = 0; i < TITLE_KEYS.Length; i++)
            {
                FuncitonLockVO funcitonLockVO = OpenFunctionManager.Instance.GetFuncitonLockVO(TITLE_FUNCTIONS[i]);
                if (funcitonLockVO == null || funcitonLockVO.isOpen)
                {
                    titleList[TITLE_KEYS[i]].txtTitle.text = LanguageManager.Instance.GetValueByKey(TITLE_KEYS[i]);
                }
                else
                {
                    titleList[TITLE_KEYS[i]].txtTitle.text = openLevel.Replace("#", funcitonLockVO.level.ToString());
                }
            }
        }

        /// <summary>
        /// Turns the camera to the named prop and returns the prop (null when the room has none).
        /// </summary>
        public GameObject MoveTo(string name)
        {
            GameObject homeObject = GetSenceObjectByName(name);
            if (homeObject != null && _camera != null)
            {
                Quaternion rotation = Quaternion.LookRotation(homeObject.transform.position - _camera.transform.position);
                TweenRotation.Begin(_camera.gameObject, MOVE_TIME, rotation);
            }
            return homeObject;
        }

        #region 角色展示
        public void ShowNextRole()
        {
            _curCareer = _curCareer % ROLE_COUNT + 1;
            ShowRole();
        }

        public void ShowPrevRole()
        {
            _curCareer = (_curCareer + ROLE_COUNT - 2) % ROLE_COUNT + 1;
            ShowRole();
        }

        private void ShowRole()
        {
            RoleVO roleVO = new RoleVO();
            roleVO.job = _curCareer;
            _rolePlayer.ShowPlayer(roleVO);
            // The old gun went with the old model.
            _weapon = null;
            ShowWeapon();
        }

        /// <summary>
        /// 更换展示的武器
        /// </summary>
        public void ChangePlayerWeapon(int goodsId)
        {
            _weaponGoodsId = goodsId;
            ShowWeapon();
        }

        /// <summary>
        /// Puts the gun's model (Weapons/&lt;modelId&gt;) in the hand of the model on show. Without a
        /// gun, or a hand, it stays empty.
        /// </summary>
        private void ShowWeapon()
        {
            if (_weapon != null)
            {
                _weapon.transform.parent = null;
                GameObject.Destroy(_weapon);
                _weapon = null;
            }
            GameObject hand = GetChildrenObject(_rolePos.transform, "weapon");
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(_weaponGoodsId);
            if (hand != null && basic != null)
            {
                _weapon = NGUITools.AddChild(hand, ResourcesManager.Instance.LoadGameObject(WEAPON_PATH + basic.modelId));
            }
        }
        #endregion

        /// <summary>
        /// Slides the home HUD away while a window is open (true) and back when it closes (false).
        /// The role arrows go with it, and the red dots are checked again on the way back.
        /// </summary>
        public void PlayPosition(bool isFrom)
        {
            _homeInfoWnd.PlayPosAnimEnvet(isFrom);
            _homeInfoWnd.ShowRoleBuy(!isFrom);
            if (!isFrom)
            {
                _homeInfoWnd.CheckNoticeEvent();
                _isShowFunctionOpenEffect = OpenFunctionManager.Instance.newOpenFunciton.Count > 0;
            }
        }

        public override void Update()
        {
            base.Update();
            if (_isShowFunctionOpenEffect)
            {
                _isShowFunctionOpenEffect = false;
                OpenFunctionManager.Instance.ShowFunctionOpenEffect();
            }
        }

        /// <summary>
        /// Called when the unlock effects are over (or put off): the HUD and the titles show the
        /// features now open and the camera turns back.
        /// </summary>
        public void OnFunctionOpenEffectEnd()
        {
            RefreshFunctionLock();
            if (_camera != null)
            {
                TweenRotation.Begin(_camera.gameObject, MOVE_TIME, _homeRotation);
            }
        }

        /// <summary>
        /// The feature props take no touches while a modal window is open.
        /// </summary>
        public override void LockHomeObjectButton(bool isLock)
        {
            foreach (GameObject homeObject in _homeObjects)
            {
                Collider collider = homeObject.GetComponent<Collider>();
                if (collider != null)
                {
                    collider.enabled = !isLock;
                }
            }
        }

        /// <summary>
        /// Features the new level opens are queued and their effects played.
        /// </summary>
        public override void OnPlayerLevelUp(int oldLevel, int newLevel)
        {
            OpenFunctionManager.Instance.CheckNewFunctionOpen();
            OpenFunctionManager.Instance.ShowFunctionOpenEffect();
        }

        /// <summary>
        /// 30007: the starter pack is bought; the device remembers it and its home button goes.
        /// </summary>
        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_30007:
                    GamePrefsManager.Instance.SaveXinShou();
                    _homeInfoWnd.OnBuyXinShouLiBao();
                    break;
            }
        }

        /// <summary>
        /// 显示限时礼包: the VIP offer to a player who is not VIP (isShowVip), or else the daily
        /// check-in when a day is waiting (isShowDialyCheck).
        /// </summary>
        public override void OnShowLiBao(bool isShowVip, bool isShowDialyCheck)
        {
            if (isShowVip && !RoleManager.Instance.roleBaseInfo.isVip)
            {
                OnShowVIPWin();
                return;
            }
            if (isShowDialyCheck)
            {
                foreach (DialyCheckVO dialyCheckVO in DialyCheckManager.Instance.dialyCheckList)
                {
                    if (dialyCheckVO.status == 1)
                    {
                        OnShowDialyCheckWin();
                        return;
                    }
                }
            }
        }

        #region 打开窗口
        /// <summary>
        /// The home's own feature windows bring the home HUD back when they close.
        /// </summary>
        private void ShowHomeWindow(string name)
        {
            ShowWindow(name).GetComponent<BaseWindow>().OnCloseEvent = OnHomeWindowClose;
        }

        private void OnHomeWindowClose()
        {
            PlayPosition(false);
        }

        private void OnShowChatWin()
        {
            ShowHomeWindow("ChatWindow");
        }

        private void OnShowArenaWin()
        {
            ShowHomeWindow("ArenaWindow");
        }

        public void OnShowVIPWin()
        {
            ShowHomeWindow("VIPWindow");
        }

        /// <summary>
        /// 充值, as the top bar's add-cash button does
        /// </summary>
        public void OnShowChongZhiWin()
        {
            _mainInfoWindow.OnClickAddCash(null);
        }

        /// <summary>
        /// 战力排行
        /// </summary>
        public void ShowFightRank()
        {
            ShowHomeWindow("FightRankWindow");
        }

        /// <summary>
        /// 强化
        /// </summary>
        public void OnShowStrenWindow()
        {
            ShowHomeWindow("StrenWindow");
        }

        public void OnShowSkillWindow()
        {
            ShowHomeWindow("SkillWindow");
        }

        public void OnShowTaskWin()
        {
            ShowWindow("TaskWindow");
        }

        public void OnShowFriendWin()
        {
            ShowHomeWindow("FriendWindow");
        }

        /// <summary>
        /// 商城
        /// </summary>
        public void OnShowShopWin()
        {
            ShowWindow("ShopWindow");
        }

        public void OnShowDialyCheckWin()
        {
            ShowWindow("DialyCheckWindow");
        }

        public void OnShowMailWin()
        {
            ShowHomeWindow("MailWindow");
        }

        public void OnShowChallengeWin()
        {
            ShowHomeWindow("ChallengeWindow");
        }

        /// <summary>
        /// 换装
        /// </summary>
        public void OnShowAvatarWindow()
        {
            ShowHomeWindow("AvatarWindow");
        }

        /// <summary>
        /// 新手礼包
        /// </summary>
        public void ShowXinShouWindow()
        {
            ShopManager.Instance.ShowLiBaoWin(1, "XinShowLiBao").isFromHome = true;
        }

        /// <summary>
        /// 1 通关礼包, 2 战队礼包
        /// </summary>
        public void ShowLBWindow(int type)
        {
            ShopManager.Instance.ShowLiBaoWin(LB_PACK_TYPES[type - 1], LB_WINDOWS[type - 1]).isFromHome = true;
        }

        /// <summary>
        /// 至尊礼包
        /// </summary>
        public void ShowZhiZunWindow()
        {
            ShopManager.Instance.ShowLiBaoWin(3, "ZhiZunLiBao").isFromHome = true;
        }
        #endregion

        /// <summary>
        /// 世界地图: goes into the furthest stage open, on the easy level; before any stage is
        /// open, the first one. The stage's level is named by its map id.
        /// </summary>
        public void OnShowWorldMap()
        {
            CityVO city = null;
            MapVO map = null;
            foreach (CityVO cityVO in MapManager.Instance.CityDic.Values)
            {
                foreach (MapVO mapVO in cityVO.maps)
                {
                    if (map == null || mapVO.isOpened)
                    {
                        city = cityVO;
                        map = mapVO;
                    }
                }
            }
            SceneManager.Instance.CurCityId = city.id;
            SceneManager.Instance.CurMapId = map.id;
            SceneManager.Instance.CurFubenLevel = SceneVO.FUBEN_LEVEL_EASY;
            SceneManager.Instance.EnterScene(new NGameSence(), map.id.ToString(), (int)SceneVO.SceneType.NormalSence);
        }

        /// <summary>
        /// The titles live under the UI root, which outlasts the level, so they go with the scene
        /// here; HomeInfoWnd sits inside HomeInfoWindow and is closed first.
        /// </summary>
        public override void Dispose()
        {
            if (_homeInfoWnd != null)
            {
                _homeInfoWnd.Close(true);
            }
            foreach (HomeObjectTitle title in titleList.Values)
            {
                GameObject.Destroy(title.gameObject);
            }
            titleList.Clear();
            base.Dispose();
        }
    }
}
