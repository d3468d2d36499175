/*
 * Drives the home screen HUD. Initialize finds named child buttons, tween groups and effect
 * objects under the window, routes each found button's clicks to one shared handler, and
 * subscribes to server data. SetOnClickInfo has two modes: with isOnClick false it sets localized
 * labels or adjusts layout, and with true it opens the matching window through the current
 * HomeScene. Role browsing calls HomeScene, and ShowRoleBuy then picks which of the buy, equip or
 * upgrade buttons to show; server replies for role changes and upgrades refresh those buttons.
 * OnClose removes the server subscription that Initialize adds.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.Scene.Shop;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Utils;
using BrateLix.Scene;
using SDK.Reference;
using SDK.TalkingData;
using SDK.UMeng;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class HomeInfoWnd : BaseWindow
    {
        #region 
        /// <summary>
        /// Initialize fills these with CheckNotice and PlayPosAnim only when they are unset, so
        /// other code can use them to refresh the red-dot notices or slide the panels in and out.
        /// </summary>
        [HideInInspector]
        public CheckNoticeEvent CheckNoticeEvent;
        public PlayPosAnimEnvet PlayPosAnimEnvet;
        #endregion

        /// <summary>
        /// The names in _findName are the child objects looked up in Initialize, and the matches go
        /// into _transforms; SetOnClickInfo and CheckNotice switch on those same names, so the two
        /// must stay in step.
        /// </summary>
        List<string> _findName;
        List<Transform> _transforms;
        HomeScene _homeScene;
        /// <summary>
        /// The tweens found under these names are all played together by PlayPosAnim.
        /// </summary>
        List<string> _posName;
        List<TweenPosition> _tweens;
        /// <summary>
        /// The effect objects found under these names get their render queue set in Initialize.
        /// </summary>
        List<string> _effectName;
        List<Transform> _effecTransforms;

        /// <summary>
        /// 按钮
        /// </summary>
        public GameObject btnBuy;
        public GameObject btnEquip;
        public GameObject btnUpgrade;
        public GameObject btnPrev;
        public GameObject btnNext;
        public GameObject btnHuoDong;

        public HomeInfoWnd()
        {

        }

        /// <summary>
        /// setDelayOpenWin stores this value, and delayOpenWin reads it after the Invoke delay.
        /// </summary>
        public int _openid;
        public override void Initialize()
        {
            // Each list is created only when it is null, so a repeated Initialize keeps the list
            // objects it already has.
            if (_findName == null)
                _findName = new List<string>() { "Task", "Friend", "Skill", "Weapon", "Map", "Vip", "Shop", "Dialy",
                    "Mail", "Challenge","Rank","Avatar","XinShou","TongGuan","ZhanDui","ZhiZun","ZuanShi","HuoDong" };

            if (_transforms == null)
                _transforms = new List<Transform>();

            if (_posName == null)
                _posName = new List<string>() { "Bottom_Left", "Left", "Right", "Botton_Right", "Bottom" };

            if (_tweens == null)
                _tweens = new List<TweenPosition>();

            if (_effectName == null)
                _effectName = new List<string>() { "vipuiEffect", "shangchengEffect" };

            if (_effecTransforms == null)
                _effecTransforms = new List<Transform>();

            // The current scene must be a HomeScene, or this cast throws.
            if (_homeScene == null)
                _homeScene = (HomeScene)(BrateLix.Scene.SceneManager.Instance.CurrentSence);

            GetModular.GetTransformInChild(transform, _findName, _transforms);
            GetModular.GetTweenPosInChild(transform, _posName, _tweens);
            GetModular.GetTransformInChild(transform, _effectName, _effecTransforms);

            // Each found button first gets its label and layout pass (isOnClick false); its click
            // then goes to OnAllClick, which runs SetOnClickInfo again with isOnClick true.
            if (_transforms.Any())
            {
                for (int i = 0; i < _transforms.Count; i++)
                {
                    SetOnClickInfo(_transforms[i]);
                    UIEventListener.Get(_transforms[i].gameObject).onClick = OnAllClick;
                }
            }

            if (CheckNoticeEvent == null)
                CheckNoticeEvent = new CheckNoticeEvent(CheckNotice);
            if (PlayPosAnimEnvet == null)
                PlayPosAnimEnvet = new PlayPosAnimEnvet(PlayPosAnim);

            if (_effecTransforms != null && _effecTransforms.Any())
            {
                for (int i = 0, cnt = _effecTransforms.Count; i < cnt; i++)
                {
                    SetEeffctRenderQueue(_effecTransforms[i].gameObject);
                }
            }

            // All three role action buttons start hidden until ShowRoleBuy decides which one
            // applies to the shown career.
            btnEquip.SetActive(false);
            btnUpgrade.SetActive(false);
            btnBuy.SetActive(false);

            btnBuy.AddComponent<UIEventListener>().onClick = BuyRole;
            btnEquip.AddComponent<UIEventListener>().onClick = EquipRole;
            btnUpgrade.AddComponent<UIEventListener>().onClick = UpGradeRole;
            btnPrev.AddComponent<UIEventListener>().onClick = ShowPrevRole;
            btnNext.AddComponent<UIEventListener>().onClick = ShowNextRole;

            // OnClose removes this subscription; without that removal the handler would keep
            // running after the window closes.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            // The HuoDong button is visible only when GiftManager.ShowAct returns true.
            btnHuoDong.SetActive(false);
            if(GiftManager.Instance.ShowAct())
	             btnHuoDong.SetActive(true);
        }

        /// <summary>
        /// Reruns the layout pass on every button. After the XinShou purchase flag is set, this
        /// hides the XinShou item and moves TongGuan and ZhanDui to their fixed x positions.
        /// </summary>
        public void OnBuyXinShouLiBao()
        {
            if (_transforms.Any())
            {
                for (int i = 0; i < _transforms.Count; i++)
                {
                    SetOnClickInfo(_transforms[i], false);
                }
            }
        }

        #region 切换角色
        private void ShowNextRole(GameObject btn)
        {
            // After the scene switches role, ShowRoleBuy(true) recomputes the buttons for the new
            // CurCareer.
            _homeScene.ShowNextRole();
            ShowRoleBuy(true);
        }

        private void ShowPrevRole(GameObject btn)
        {
            _homeScene.ShowPrevRole();
            ShowRoleBuy(true);
        }

        /// <summary>
        /// 购买角色
        /// </summary>
        /// <param name="btn"></param>
        private void BuyRole(GameObject btn)
        {
            // Logs an analytics event, then opens the purchase window preset to the career
            // currently shown in the scene.
            AnalysisManager.Instance.Event("showshop");
            var win = ShowWindow("BuyRoleWindow").GetComponent<BuyRoleWindow>();
            win.curRole = _homeScene.CurCareer;
        }

        /// <summary>
        /// 装备角色
        /// </summary>
        /// <param name="btn"></param>
        public void EquipRole(GameObject btn)
        {
            // Asks the server to equip the shown career; the SCMD30018 reply is handled in
            // OnReceiveServerData.
            CCMD30018 roleCCMD30018 = new CCMD30018();
            roleCCMD30018.career = _homeScene.CurCareer;

            SendDataToServer((ushort)CommandEnum.CCMD30018, roleCCMD30018);
        }

        /// <summary>
        /// 升级角色能力
        /// </summary>
        /// <param name="btn"></param>
        private void UpGradeRole(GameObject btn)
        {
            ShowWindow("UseDaoJuWin");
        }

        #endregion

        /// <summary>
        /// 切换角色 文本切换动画
        /// </summary>
        /// <param name="isFrom"></param>
        private void PlayPosAnim(bool isFrom)
        {
            // isFrom true plays every tween forward and false plays them in reverse; with no
            // tweens found, nothing happens.
            if (_tweens.Any() == false)
                return;
            for (int i = 0, cnt = _tweens.Count; i < cnt; i++)
            {
                if (isFrom)
                    _tweens[i].PlayForward();
                else
                    _tweens[i].PlayReverse();
            }
        }
        /// <summary>
        /// 红色提示检测
        /// </summary>
        private void CheckNotice()
        {
            //任务
            var taskTrans = _transforms.FirstOrDefault(a => a.name == "Task");
            // Each button that was found gets its red-dot flag from the matching NoticeManager
            // check. A missing button is skipped, but a found one must carry a NoticeItem
            // component.
            if (taskTrans != null)
                taskTrans.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckTaskNotice();
            //邮件
            var mailTrans = _transforms.FirstOrDefault(a => a.name == "Mail");
            if (mailTrans != null)
                mailTrans.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckMailNotice();
            //好友
            var friendTrans = _transforms.FirstOrDefault(a => a.name == "Friend");
            if (friendTrans != null)
                friendTrans.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckFriendNotice();
            //武器
            var strenTrans = _transforms.FirstOrDefault(a => a.name == "Weapon");
            if (strenTrans != null)
            {
                strenTrans.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckEquipUpGrade();
            }
            //技能
            var skillTrans = _transforms.FirstOrDefault(a => a.name == "Skill");
            if (skillTrans != null)
            {
                skillTrans.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckSkillUpGrade();
            }
        }

        /// <summary>
        /// 功能按钮全体监听
        /// </summary>
        /// <param name="go"></param>
        private void OnAllClick(GameObject go)
        {
            SetOnClickInfo(go.transform, true);
        }

        /// <summary>
        /// Invoke finds the method by its name string, so delayOpenWin must keep that name. The
        /// 0.01 second delay runs the open in a later frame.
        /// </summary>
        public void setDelayOpenWin(int id)
        {
            _openid = id;
            Invoke("delayOpenWin", 0.01f);
        }

        public void delayOpenWin()
        {
            // Ids 1 and 2 open the strengthen window and id 3 opens the skill window, each
            // followed by PlayPosition(true); any other id does nothing.
            switch (_openid)
            {
                case 1:
                case 2:
                    _homeScene.OnShowStrenWindow();
                    _homeScene.PlayPosition(true);
                    break;
                case 3:
                    _homeScene.OnShowSkillWindow();
                    _homeScene.PlayPosition(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="isOnClick"></param>
        private void SetOnClickInfo(Transform trans, bool isOnClick = false)
        {
            if (trans == null)
                return;

            // name stays empty for entries that set no text, and the IsNullOrEmpty check at the
            // end then leaves their label untouched.
            string name = string.Empty;

            switch (trans.name)
            {
                case "Task": //任务
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("LABLE_63");
                    else
                        _homeScene.OnShowTaskWin();
                    break;
                case "Friend": //好友
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("HOME_TILE_FRIEND");
                    else
                        _homeScene.OnShowFriendWin();
                    break;
                // Skill, Weapon, Map and HuoDong have no label pass and act only on clicks.
                case "Skill": //技能
                    if (!isOnClick)
                        break;
                    _homeScene.OnShowSkillWindow();
                    break;
                case "Weapon": //装备
                    if (!isOnClick)
                        break;
                    _homeScene.OnShowStrenWindow();
                    break;
                case "Map": //地图
                    if (!isOnClick)
                        break;

                    // With the shown career not bought, a tip appears and the buy window opens.
                    // The early return also skips PlayPosition at the end.
                    if (!GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer))
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_BUY_ROLE"));
                        BuyRole(null);
                        return;
                    }

                    _homeScene.OnShowWorldMap();//世界地图
                    break;
                case "Vip": //VIP
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("BTN_VIP");
                    else
                        _homeScene.OnShowVIPWin();
                    break;
                case "Shop": //商店
                    if (!isOnClick)
                    {
                        name = LanguageManager.Instance.GetValueByKey("LABLE_68");
                    }
                    else
                    {
                        _homeScene.OnShowShopWin();
                    }
                    break;
                case "Dialy": //签到
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("LABLE_65");
                    else
                        _homeScene.OnShowDialyCheckWin();
                    break;
                case "Mail": //邮箱
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("LABLE_64");
                    else
                        _homeScene.OnShowMailWin();
                    break;
                case "Challenge"://挑战
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("LABLE_67");
                    else
                    {
                        if (!GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer))
                        {
                            AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_BUY_ROLE"));
                            BuyRole(null);
                            return;
                        }
                        _homeScene.OnShowChallengeWin();
                    }
                    break;
                case "Rank":
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("RANK_BTN");
                    else
                        _homeScene.ShowFightRank();
                    break;
                case "Avatar":
                    if (!isOnClick)
                        name = LanguageManager.Instance.GetValueByKey("AVATAR_BTN");
                    else
                        _homeScene.OnShowAvatarWindow();
                    break;
                case "XinShou":
                    if (!isOnClick)
                    {
                        // In the layout pass the XinShou item is hidden once the purchase flag is
                        // set.
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            trans.gameObject.SetActive(false);
                        }
                    }
                    else
                        _homeScene.ShowXinShouWindow();
                    break;
                case "TongGuan":
                    if (!isOnClick)
                    {
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            // TongGuan moves to x -170 and ZhanDui to x -285 only when the XinShou
                            // purchase flag is set; otherwise they keep their scene positions.
                            Vector3 pos = trans.localPosition;
                            pos.x = -170;
                            trans.localPosition = pos;
                        }
                    }
                    else
                        _homeScene.ShowLBWindow(1);
                    break;
                case "ZhanDui":
                    if (!isOnClick)
                    {
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            Vector3 pos = trans.localPosition;
                            pos.x = -285;
                            trans.localPosition = pos;
                        }
                    }
                    else
                        _homeScene.ShowLBWindow(2);
                    break;
                case "ZhiZun":
                    if (!isOnClick)
                    {

                    }
                    else
                    {
                        _homeScene.ShowZhiZunWindow();
                    }
                    break;
                case "ZuanShi":
                    if (!isOnClick)
                    {

                    }
                    else
                    {
                        // Logs the shop analytics event, opens gift window 4 named "ZuanShiLiBao",
                        // and marks it as opened from home.
                        AnalysisManager.Instance.Event("showshop");
                        var win = ShopManager.Instance.ShowLiBaoWin(4,"ZuanShiLiBao");
                        win.isFromHome = true;
                    }
                    break;
                case "HuoDong":
                    if (!isOnClick)
                        break;
                    // Returns straight away, so a HuoDong click skips the PlayPosition call below.
                    GiftManager.Instance.GetGift();
                    return;
                default:
                    break;
            }

            // Each click that gets this far plays PlayPosition(true) and returns, so labels are
            // written only in the layout pass.
            if (isOnClick)
            {
                _homeScene.PlayPosition(true);
                return;
            }

            // The text is applied only when a child named "Label" exists and a name was set above.
            var lable = trans.FindChild("Label");
            if (lable != null && !string.IsNullOrEmpty(name))
                lable.GetComponent<UILabel>().text = name;
        }

        /// <summary>
        /// With false, only prev and next are hidden and the three action buttons keep their state.
        /// With true, a career not yet bought shows Buy; a bought career equal to
        /// roleBaseInfo.career shows Upgrade with its level-up notice; any other bought career
        /// shows Equip.
        /// </summary>
        public void ShowRoleBuy(bool isShow)
        { 
            btnPrev.SetActive(isShow);
            btnNext.SetActive(isShow);

            if (isShow)
            {
                if (GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer) == false)
                {//显示购买
                    btnBuy.SetActive(true);
                    btnEquip.SetActive(false);
                    btnUpgrade.SetActive(false);
                }
                else
                {
                    btnBuy.SetActive(false);

                    if (_homeScene.CurCareer == RoleManager.Instance.roleBaseInfo.career)
                    {//显示升级
                        btnEquip.SetActive(false);
                        btnUpgrade.SetActive(true);
                        btnUpgrade.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckPlayerLevelUpNotice();
                    }
                    else
                    {//显示装备
                        btnEquip.SetActive(true);
                        btnUpgrade.SetActive(false);
                    }
                }
            }
            
        }

        #region 接收服务器数据

        void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case (int)CommandEnum.SCMD30018://回复更换角色
                    AlertMessageTip(LanguageManager.Instance.GetValueByKey("CHANGE_ROLE_SUCCESS"));
                    // Passing btnPrev's active state refreshes the action buttons only while role
                    // browsing is shown; when it is hidden, ShowRoleBuy(false) keeps prev and next
                    // hidden.
                    ShowRoleBuy(btnPrev.activeInHierarchy);
                    AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139), gameObject);
                    break;
                case (int)CommandEnum.SCMD15019://返回角色升级
                case (int)CommandEnum.SCMD30014://返回角色等级提升元宝消耗
                    // Both the level-up reply and the cost reply refresh the upgrade notice, but
                    // only while the upgrade button is visible.
                    if (btnUpgrade.activeInHierarchy)
                    {
                        btnUpgrade.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckPlayerLevelUpNotice();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        public override void OnClose(GameObject button)
        {
            // Undoes the subscription made in Initialize before the base class closes the window.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
    }
}
