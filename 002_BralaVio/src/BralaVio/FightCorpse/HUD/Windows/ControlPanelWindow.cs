/*
 * Drives the in-battle HUD. Initialize sets the exit, auto-combat and counter widgets by scene
 * type and subscribes AddDropArr to DropManager's drop event, which OnClose removes again. Each
 * drop recounts gold and treasure from the manager's whole drop list and flies a pop item toward
 * the matching icon. UPdateTaskTip rewrites the task label with a countdown and progress, and ends
 * the task on timeout or arrival. The player reference is fetched lazily from the current scene,
 * and the trial-weapon purchase path shares curTryWeapon.
 */
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;
using SDK.Reference;
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 控制面板
    /// </summary>
    public class ControlPanelWindow : BaseWindow
    {
        /// <summary>
        /// 副本按钮
        /// </summary>
        public UIButton btnFuBen;

        /// <summary>
        /// 自动战斗按钮
        /// </summary>
        public UIButton btnAutoAttack;

        /// <summary>
        /// 角色信息
        /// </summary>
        public PlayerInfoBar playerInfoBar;

        /// <summary>
        /// Boss血条
        /// </summary>
        public BossInfoBar bossInfoBar1;

        /// <summary>
        /// 玩家角色
        /// </summary>
        private PlayerCharacter player;

        /// <summary>
        /// 倒计时
        /// </summary>
        public UILabel labTimer;

        /// <summary>
        /// 金币数
        /// </summary>
        public UILabel labGold;

        /// <summary>
        /// 宝物数
        /// </summary>
        public UILabel labGoodsNum;

        /// <summary>
        /// 金币图标
        /// </summary>
        public GameObject goldIcon;

        /// <summary>
        /// 宝物图标
        /// </summary>
        public GameObject boxIcon;

        /// <summary>
        /// Background for the treasure counter; Initialize hides it in elite scenes, where
        /// goldIconBg is shown instead.
        /// </summary>
        public GameObject iconBg;
        /// <summary>
        /// Gold-only background, shown only in elite scenes.
        /// </summary>
        public GameObject goldIconBg;

        /// <summary>
        /// 飘字特效点
        /// </summary>
        public GameObject effectAnchor;

        /// <summary>
        /// 试玩武器按钮
        /// </summary>
        public UIButton btnTryWeapon;

        /// <summary>
        /// 是否自动战斗
        /// </summary>
        [HideInInspector]
        public bool isAutoFlight;

        /// <summary>
        /// 任务提示
        /// </summary>
        public TweenScale taskTip;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            playerInfoBar.playerVo = RoleManager.Instance.roleBaseInfo;

            // Only scenes other than the city and team copy get a working exit button; in those
            // two types both the exit and auto-combat buttons are hidden.
            if (SceneManager.Instance.CurSceneInfoVo.type != (int) SceneVO.SceneType.CittySence &&
                SceneManager.Instance.CurSceneInfoVo.type != (int) SceneVO.SceneType.TeamCopy)
            {
                //退出按钮
                btnFuBen.gameObject.AddComponent<UIEventListener>().onClick = OnShowExitWin;
            }
            else
            {
                btnFuBen.gameObject.SetActive(false);
                btnAutoAttack.gameObject.SetActive(false);
            }

            // The click listener is attached even when the button was just hidden, so reactivating
            // it later makes it clickable.
            btnAutoAttack.gameObject.AddComponent<UIEventListener>().onClick = OnAutoAttack;
            // The button starts in manual mode: the "menual" child is visible and "auto" is
            // hidden, matching SetAutoFlight(false).
            btnAutoAttack.transform.FindChild("menual").gameObject.SetActive(true);
            btnAutoAttack.transform.FindChild("auto").gameObject.SetActive(false);

            labGold.text = "0";
            labGoodsNum.text = "0";

            // This subscription must be removed in OnClose, or the drop manager would keep calling
            // into a closed window.
            DropManager.Instance.OnDropDelegateEvent += AddDropArr;

            // Elite scenes count only gold, so the treasure background, icon and number are
            // hidden.
            if (SceneManager.Instance.CurSceneInfoVo.type == (int) SceneVO.SceneType.EliteSence)
            {
                iconBg.SetActive(false);
                boxIcon.SetActive(false);
                labGoodsNum.gameObject.SetActive(false);
                goldIconBg.SetActive(true);
            }
            else
            {
                goldIconBg.SetActive(false);
            }

            // Stays hidden until ShowTryTempWeapon reveals it.
            btnTryWeapon.gameObject.SetActive(false);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            //任务提示
            if (SceneManager.Instance.CurrentSence.mapCompleteTypeVO != null &&
                SceneManager.Instance.CurrentSence.mapCompleteTypeVO.tip.Trim() == string.Empty)
            {
                taskTip.gameObject.SetActive(false);
            }
            else
            {
                taskTip.gameObject.SetActive(true);
                // Puts the tween at rest, with scale one, so the tip starts without a pulse.
                StopUpdateTaskTipEffect();
            }

            //组队副本不显示
            if (SceneManager.Instance.CurrentSence.SceneType == (int) SceneVO.SceneType.TeamCopy)
            {
                taskTip.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 重设CharacterPanle
        /// </summary>
        public void ResetPlayerInfoBar()
        {
            playerInfoBar.playerVo = RoleManager.Instance.roleBaseInfo;
        }

        /// <summary>
        /// 显示退出UI
        /// </summary>
        /// <param name="go"></param>
        private void OnShowExitWin(GameObject go)
        {
            // The game is paused before the exit window opens, so play stops behind it.
            MainManager.Instance.PauseGame();

            ShowWindow("ExitWindow");
        }

        /// <summary>
        /// Toggles auto-combat if the scene allows it. Normal and home maps allow it only when the
        /// map's status for the current difficulty is above 1, for example easy with status_1 = 2;
        /// status_1 = 1, or a level matching none of the three cases, leaves flag false. City and
        /// elite scenes always allow it, and any other scene shows the "AUTO_FILGHT_OPEN" message.
        /// </summary>
        private void OnAutoAttack(GameObject go)
        {
            bool flag = false;
            if (SceneManager.Instance.CurSceneInfoVo.type == (int) SceneVO.SceneType.NormalSence ||
                SceneManager.Instance.CurSceneInfoVo.type == (int) SceneVO.SceneType.HomeMap)
            {
                CityVO cvo = MapManager.Instance.GetCityVOById(SceneManager.Instance.CurCityId);
                MapVO mvo = cvo.GetMapVo(SceneManager.Instance.CurMapId);
                switch (SceneManager.Instance.CurFubenLevel)
                {
                    case SceneVO.FUBEN_LEVEL_EASY:
                        if (mvo.status_1 > 1)
                            flag = true;
                        break;
                    case SceneVO.FUBEN_LEVEL_NORMAL:
                        if (mvo.status_2 > 1)
                            flag = true;
                        break;
                    case SceneVO.FUBEN_LEVEL_HARD:
                        if (mvo.status_3 > 1)
                            flag = true;
                        break;
                }
            }

            if (flag || SceneManager.Instance.CurSceneInfoVo.type == (int) SceneVO.SceneType.CittySence ||
                SceneManager.Instance.CurSceneInfoVo.type == (int) SceneVO.SceneType.EliteSence)
            {
                if (player == null)
                {
                    player = SceneManager.Instance.CurrentSence.Player as PlayerCharacter;
                }

                // The new state is the inverse of the player's own flag, not of this window's
                // isAutoFlight copy.
                SetAutoFlight(!player.isAutoFlight);
            }
            else
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("AUTO_FILGHT_OPEN"));
            }
        }

        /// <summary>
        /// Applies an auto-combat state to the player and to the button's look, and mirrors it in
        /// isAutoFlight.
        /// </summary>
        public void SetAutoFlight(bool isAuto)
        {
            // The player is fetched again when the cached reference is null or its transform is
            // gone, for example after the character was recreated.
            if (player == null || player.transform == null)
            {
                player = SceneManager.Instance.CurrentSence.Player as PlayerCharacter;
            }

            player.SetAutoFlight(isAuto);

            UIButton btn = btnAutoAttack.GetComponent<UIButton>();

            if (isAuto)
            {
                btnAutoAttack.transform.FindChild("menual").gameObject.SetActive(false);
                btnAutoAttack.transform.FindChild("auto").gameObject.SetActive(true);
                // The button's tween target follows the visible child, so press and hover effects
                // play on the icon actually shown.
                btn.tweenTarget = btnAutoAttack.transform.FindChild("auto").gameObject;
            }
            else
            {
                btnAutoAttack.transform.FindChild("menual").gameObject.SetActive(true);
                btnAutoAttack.transform.FindChild("auto").gameObject.SetActive(false);
                btn.tweenTarget = btnAutoAttack.transform.FindChild("menual").gameObject;
            }

            isAutoFlight = isAuto;
        }

        /// <summary>
        /// 玩家角色显示
        /// </summary>
        public void PlayerShow()
        {
            //得到玩家角色
            player = SceneManager.Instance.CurrentSence.Player as PlayerCharacter;

            // A newly shown player always starts in manual mode, and the button is reset to match.
            SetAutoFlight(false);
        }

        /// <summary>
        /// 显示Boss血条
        /// </summary>
        public void ShowBossBlood(MonsterVo monsterVo)
        {
            bossInfoBar1.Show(monsterVo);
        }

        /// <summary>
        /// 当玩家死亡时
        /// </summary>
        public void OnPlayerDeath()
        {
            // Invoke finds the method by name, so renaming ShowReLiveWin would silently stop the
            // revive panel from opening 1.5 seconds after death.
            Invoke("ShowReLiveWin", 1.5f);
        }

        /// <summary>
        /// 显示ReLiveWin
        /// </summary>
        public void ShowReLiveWin()
        {
            ShowWindow("ReLifePanel");
        }

        /// <summary>
        /// 固定更新
        /// </summary>
        private void FixedUpdate()
        {
        }


        /// <summary>
        /// Rebuilds the totals from the full drop list instead of adding the new item, so the
        /// labels always match the manager's list. For example, gold 10, gold 5 and one drop of 1
        /// give labels "15" and "1". Other types are ignored, and a null list shows "0" for both.
        /// The vo argument only chooses the pick-up effect.
        /// </summary>
        private void AddDropArr(ItemVO vo)
        {
            List<ItemVO> dropList = DropManager.Instance.DropList;
            int gNum = 0;
            int bNum = 0;
            if (dropList != null)
            {
                int num = 0;
                foreach (ItemVO d in dropList)
                {
                    num = d.num;
                    switch (d.type)
                    {
                        case (int) YLGlobal.ResourcesType.GOLD:
                            gNum += num;
                            break;
                        case (int) YLGlobal.ResourcesType.DROP:
                            bNum += num;
                            break;
                    }
                }
            }

            labGold.text = gNum.ToString();
            labGoodsNum.text = bNum.ToString();

            // Only gold and treasure drops get a flying effect; its target is the icon's world
            // position, and the ValueItem is taken from the icon's parent.
            if (vo.type == (int) YLGlobal.ResourcesType.GOLD || vo.type == (int) YLGlobal.ResourcesType.DROP)
            {
                Vector3 pos = Vector3.zero;
                ValueItem valueItem = null;
                switch (vo.type)
                {
                    case (int) YLGlobal.ResourcesType.GOLD:
                        pos = goldIcon.transform.position;

                        valueItem = goldIcon.transform.parent.GetComponent<ValueItem>();
                        break;
                    case (int) YLGlobal.ResourcesType.DROP:
                        pos = boxIcon.transform.position;
                        valueItem = boxIcon.transform.parent.GetComponent<ValueItem>();
                        break;
                }

                ShowPickUpEffect(pos, vo.type, valueItem, vo.num);
            }
        }

        
        /// <summary>
        /// The pop item is parented to effectAnchor and moved to its layer, children included, so
        /// the HUD camera draws it. Local position and scale are reset so it starts exactly at the
        /// anchor, and SetData passes the destination, type, counter item and amount.
        /// </summary>
        private void ShowPickUpEffect(Vector3 pos, int type, ValueItem item, int value)
        {
            PopGoodsItem g = InstantiateHUDObject("PopGoodsItem").GetComponent<PopGoodsItem>();
            g.transform.parent = effectAnchor.transform;
            NGUITools.SetLayer(g.gameObject, effectAnchor.layer);
            NGUITools.SetChildLayer(g.transform, effectAnchor.layer);
            g.transform.localPosition = Vector3.zero;
            g.transform.localScale = Vector3.one;
            g.SetData(pos, type, item, value);
        }

        /// <summary>
        /// 显示试玩武器
        /// </summary>
        /// <param name="weaponDropVO"></param>
        public void ShowTryTempWeapon(WeaponDropVO weaponDropVO)
        {
            // The weapon is kept so the purchase window and OnBuyTryWeaponSuccess can use its drop
            // item and scene object.
            curTryWeapon = weaponDropVO;
            btnTryWeapon.gameObject.SetActive(true);
            btnTryWeapon.gameObject.AddComponent<UIEventListener>().onClick = OnShowWeaponTryWindow;
        }

        /// <summary>
        /// 显示购买试玩武器界面
        /// </summary>
        /// <param name="go"></param>
        public void OnShowWeaponTryWindow(GameObject go)
        {
            // The purchase window opens only when GiftManager.IsDropGift returns true; otherwise
            // the click does nothing.
            if (GiftManager.Instance.IsDropGift())
            {
                DOverZJ windowCls = ShowWindow("BuyTryWeapon").GetComponent<DOverZJ>();
                windowCls.DropItem = curTryWeapon.DropItem;

                //添加事件
                windowCls.OnOKEvent = OnBuyTryWeaponSuccess;
            }
        }

        /// <summary>
        /// 购买武器试用物品后
        /// </summary>
        private void OnBuyTryWeaponSuccess()
        {
            //添加玩家装上试用物品
            SceneManager.Instance.CurrentSence.AddMainPlayer(SceneManager.Instance.CurrentSence.Player.transform.position);

            // The weapon shown on the ground is destroyed and the reference cleared, so the button
            // cannot offer it again.
            GameObject.Destroy(curTryWeapon.weaponTr.gameObject);

            btnTryWeapon.gameObject.SetActive(false);
            curTryWeapon = null;
        }

        /// <summary>
        /// Boss出现
        /// </summary>
        public void BossAppear(bool b)
        {
            if (curTryWeapon != null)
            {
            }
        }

        public override void OnClose(GameObject button)
        {
            // Unsubscribes before the base close runs, matching the subscription made in
            // Initialize.
            DropManager.Instance.OnDropDelegateEvent -= AddDropArr;
            base.OnClose(button);
        }

        /// <summary>
        /// 任务失败时候
        /// </summary>
        public void TaskFailed()
        {
            ShowWindow("FighFailPanel");
        }

        /// <summary>
        /// 开启任务提示动画
        /// </summary>
        public void StartUpdateTaskTipEffect()
        {
            // Cancelling the pending stop first lets repeated triggers restart a full 0.6-second
            // pulse, instead of an earlier stop cutting the new one short.
            CancelInvoke("StopUpdateTaskTipEffect");
            taskTip.ResetToBeginning();
            taskTip.enabled = true;
            Invoke("StopUpdateTaskTipEffect", 0.6f);
        }

        /// <summary>
        /// Disables the tween and forces scale one, so an interrupted pulse never leaves the tip
        /// enlarged.
        /// </summary>
        private void StopUpdateTaskTipEffect()
        {
            taskTip.ResetToBeginning();
            taskTip.enabled = false;
            taskTip.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 显示波消息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowWave(string msg)
        {
            // Writes to the same label that UPdateTaskTip overwrites on its next call.
            labTimer.text = msg;
        }

        /// <summary>
        /// 更新任务提示
        /// </summary>
        public void UPdateTaskTip()
        {
            // Elite scenes leave the label to other code.
            if (SceneManager.Instance.CurrentSence.SceneType == (int) SceneVO.SceneType.EliteSence)
            {
                return;
            }

            MapCompleteTypeVO cvo = SceneManager.Instance.CurrentSence.mapCompleteTypeVO;


            if (cvo == null)
            {
                taskTip.gameObject.SetActive(false);
                return;
            }
            string tip = cvo.tip;

            if (cvo.time > 0)
            {
                // Remaining seconds are the task's lTime minus time since level load, for example
                // 120 - 45 = 75. The OnFinishTask or OnGameTimeEnd call below repeats on every
                // call while the value stays at or below zero.
                float time = cvo.lTime - Time.timeSinceLevelLoad;

                if (time <= 0)
                {
                    //超时了
                    if (cvo.type == 8)
                    {
                        SceneManager.Instance.CurrentSence.OnFinishTask();
                    }
                    else
                    {
                        SceneManager.Instance.CurrentSence.OnGameTimeEnd();
                    }
                }

                if (time >= 0)
                {
                    // "#1" becomes the rounded-up remaining time inside an NGUI red colour tag;
                    // exactly zero is formatted here too, while any negative value shows "00:00".
                    tip = tip.Replace("#1",
                        " [ff0000]" + TimerUtils.Convert(Mathf.CeilToInt(time), false, false, true, true) + "[-]");
                }
                else
                {
                    tip = tip.Replace("#1", "[ff0000]" + "00:00" + "[-]");
                }
            }


            switch (cvo.type)
            {
                case SceneVO.MAP_COMPLETE_TIP_TYPE:

                    // For this type the target count comes from objId, not objNum.
                    tip = tip.Replace("#2", " [33ff00]" + cvo.curNum + "/" +
                                            cvo.objId + "[-] ");

                    break;
                case SceneVO.MONSTER_TIP_TYPE:

                    tip = tip.Replace("#2", " [33ff00]" + cvo.curNum + "/" +
                                            cvo.objNum + "[-] ");


                    break;
                case SceneVO.MAP_END_TIP_TYPE:
                {
                    if (SceneManager.Instance.CurrentSence.Player.transform != null)
                    {
                        // objId and objNum are read as the target's x and z with y fixed at 0, and
                        // the task completes within 0.3 units of that point.
                        float distance =
                            Vector3.Distance(SceneManager.Instance.CurrentSence.Player.transform.position,
                                new Vector3(cvo.objId, 0, cvo.objNum));
                        if (distance < 0.3)
                        {
                            SceneManager.Instance.CurrentSence.OnFinishTask();
                        }
                    }
                }
                    break;
                case SceneVO.MAP_END_STORY_TIP_TYPE:
                {
                    if (SceneManager.Instance.CurrentSence.Player.transform != null)
                    {
                        float distance =
                            Vector3.Distance(SceneManager.Instance.CurrentSence.Player.transform.position,
                                new Vector3(cvo.objId, 0, cvo.objNum));

                        // The story variant also needs curNum above zero before arrival counts.
                        if (distance < 0.3f && cvo.curNum > 0)
                        {
                            SceneManager.Instance.CurrentSence.OnFinishTask();
                        }
                        
                    }
                }
                    break;
                case SceneVO.MONSTER_NUM_CONDITION_TIP_TYPE:
                {
                    tip = tip.Replace("#2", " [33ff00]" + cvo.curNum + "/" +
                                            cvo.objNum + "[-] ");
                }
                    break;
            }

            labTimer.text = tip;

            // prevNum only rises, so the tip pulses once each time progress goes up, for example
            // from 2 to 3, and not when the count stays the same.
            if (prevNum < cvo.curNum)
            {
                prevNum = cvo.curNum;

                StartUpdateTaskTipEffect();
            }
        }


        /// <summary>
        /// Trial weapon currently offered; null when none is offered or after it was bought.
        /// </summary>
        private WeaponDropVO curTryWeapon;

        /// <summary>
        /// Highest curNum seen so far, starting at 0; it decides when the tip pulses.
        /// </summary>
        private int prevNum;
    }
}
