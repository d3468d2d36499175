/*
 * Runs the battle HUD controls. It shows a floating movement stick wherever the move area is
 * pressed. It fills skill buttons from the player's equipped skills. Item buttons spend a counted
 * stock or open a purchase window, and a clip bar pulses when ammo runs low. Initialize builds the
 * buttons and registers ClipReset and ClipReduce on the JoyDelegate singleton, and OnClose removes
 * them, so gameplay code can push clip changes without holding this window. Skill presses leave
 * through DoAttackActionDelegateEvent, item presses act on the scene's player directly, and trial
 * skills queue in showSkillList to be animated into a free slot one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Global;
using BralaVio.FightCorpse.Scene.Flight;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Scene.NewStep;
using BrateLix.Scene;
using BrateLix.Scene.Shop;
using BrateLix.HUD.Windows;
namespace BralaVio.FightCorpse.HUD.Windows
{
    public class Joystick : BaseWindow
    {
        /// <summary>
        /// Queue of trial skill ids waiting for their fly-in effect; ShowEffect always takes index
        /// 0, so ids appear in the order TryTempSkill received them.
        /// </summary>
        private List<int> showSkillList = new List<int>();
        public GameObject joystickLeft;
        public JoystickThumb joystickMove;
        public JoystickThumb joystickAttack;
        public UIButton[] btnSkills;
        public UIButton[] btnDaoJu;
        public UIButton btnReset;
        public UISprite clipPro;
        public UISlider proUnLockHug = null;
        public UILabel lblBulletNum;
        public UIButton btnTry;
        public GameObject moveAera;
        private bool mPressed = false;
        private bool locked = false;
        /// <summary>
        /// Receives the SkillButton whenever a skill press gets past OnUserSkill's trial check.
        /// </summary>
        public DoAttackActionDelegateEvent DoAttackActionDelegateEvent;
        public ButtonPressDelegateEvent DoJinZhanAction;
        public DelegateEvent ResetClipDelegateEvent;
        /// <summary>
        /// Set by ResetSkill from SkillManager's ZDSkillIds; ShowSkillBtn checks its count after a
        /// trial button appears.
        /// </summary>
        public List<int> skill;
        /// <summary>
        /// Objects that Hide slides back to local zero or down off screen.
        /// </summary>
        public List<GameObject> offseList;
        public UITable daoJuContent;
        private Vector3 rootScale;

        /// <summary>
        /// World position of joystickLeft captured in Start; HidenJoystickLeft returns the stick
        /// base here whenever a press ends.
        /// </summary>
        private Vector3 oldJoystickLeftPos;//舞台用

        private PlayerCharacter mPlayerCharacter;
        public TweenColor[] bulTweenColorList;
        public TweenScale[] bulTweenScaleList;
        private GameObject tempButton;//临时用于技能效果显示
        /// <summary>
        /// The real slot button hidden by ShowEffect, which ShowSkillBtn reactivates once the
        /// animated clone is destroyed.
        /// </summary>
        private GameObject skillbtn;
        public override void Initialize()
        {
            base.Initialize();
            FightCalculate.Start();
            // Pressing the move area, not the stick itself, is what places and activates the
            // floating joystick through OnPressHandler.
            moveAera.AddComponent<UIEventListener>().onPress = OnPressHandler;
            btnReset.gameObject.AddComponent<UIEventListener>().onClick = OnResetClip;
            btnTry.gameObject.SetActive(false);
            ResetSkill();
            // Starts with the low-ammo warning tweens rewound and disabled.
            NoticeBul(false);
            // The singleton keeps these handlers and invokes them on every clip change until
            // OnClose removes them again.
            JoyDelegate.Instance.AddCRDelegate(ClipReset);
            JoyDelegate.Instance.AddCRDDelegate(ClipReduce);
        }
        /// <summary>
        /// Records the stick's resting position and parks it there so it stays put until the first
        /// press.
        /// </summary>
        public void Start()
        {
            oldJoystickLeftPos = joystickLeft.transform.position;//舞台用
            HidenJoystickLeft();//舞台用
        }
        /// <summary>
        /// Rebuilds every button from current data. All skill buttons, item buttons and btnTry are
        /// hidden first. The n-th equipped skill then goes into btnSkills[n], with a SkillButton
        /// added if missing. Item buttons are filled from the fight item list up to
        /// btnDaoJu.Length, and extra items are skipped. Because isTrySkill is reset to 0, this
        /// also turns any former trial slot back into an owned skill slot; it runs on Initialize
        /// and after a skill purchase.
        /// </summary>
        public void ResetSkill()
        {
            int i;
            for (i = 0; i < btnSkills.Length; i++)
            {
                btnSkills[i].gameObject.SetActive(false);
            }
            btnTry.gameObject.SetActive(false);
            SkillManager.Instance.GetEquipSkill();
            skill = SkillManager.Instance.ZDSkillIds;
            SkillVo skillVo = null;
            for (int index = 0; index < skill.Count; index++)
            {
                skillVo = SkillManager.Instance.GetPlayerSkillById(skill[index]);
                btnSkills[index].gameObject.SetActive(true);
                SkillButton skillBtn = btnSkills[index].gameObject.GetComponent<SkillButton>();
                if (skillBtn == null)
                {
                    skillBtn = btnSkills[index].gameObject.AddComponent<SkillButton>();
                }
                skillBtn.isTrySkill = 0;
                skillBtn.SkillId = skillVo.skill_id;
                skillBtn.level = skillVo.level;
                skillBtn.skillLevelVo = SkillManager.Instance.GetLevelVo(skillVo.skill_id, skillVo.level);
                skillBtn.onClick = OnUserSkill;
                // Each skill button needs a child named "icon" holding a UITexture.
                btnSkills[index].transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadSkillIcon(skillVo.icon);
            }
            for (int i2 = 0; i2 < btnDaoJu.Length; i2++)
            {
                btnDaoJu[i2].gameObject.SetActive(false);
            }
            if (SceneManager.Instance.CurSceneInfoVo.type != 5)//冲关模式屏蔽道具
            {
                SkillButton skillObj = null;
                EquipVO item = null;
                var skillId = 0;
                List<EquipVO> list = EquipManager.Instance.GetFightDaoJu();
                for (int i3 = 0; i3 < list.Count; i3++)
                {
                    item = list[i3];
                    if (i3 < btnDaoJu.Length)
                    {
                        // The background sprite name is built from the subtype, e.g. subtype 3
                        // gives "daoju_3".
                        btnDaoJu[i3].transform.FindChild("Background").GetComponent<UISprite>().spriteName = ("daoju_" + item.basic.subtype);
                        btnDaoJu[i3].transform.FindChild("labNum").GetComponent<UILabel>().text = item.num.ToString();
                        btnDaoJu[i3].gameObject.SetActive(true);
                        skillId = Type2SkillIdManager.Instance.GetSkillIdByType(item.basic.subtype);
                        skillObj = btnDaoJu[i3].gameObject.GetComponent<SkillButton>();
                        if (skillObj == null)
                        {
                            skillObj = btnDaoJu[i3].gameObject.AddComponent<SkillButton>();
                        }
                        skillObj.isTrySkill = 0;
                        skillObj.gid = item.id;
                        skillObj.goods_id = item.basicId;
                        skillObj.daojuType = item.basic.subtype;
                        skillObj.onClick = OnUserDaoJu;
                        // Subtype 15 gets no skill data here; OnUserDaoJu uses it as a bullet
                        // refill instead of casting a skill.
                        if (skillObj.daojuType != 15)
                        {
                            skillVo = SkillManager.Instance.GetSkillVOByTypeId(skillId);
                            skillObj.SkillId = skillVo.skill_id;
                            skillObj.level = 1;
                            skillObj.skillLevelVo = SkillManager.Instance.GetLevelVo(skillVo.skill_id, skillVo.level);
                        }
                    }
                }
                // Makes the UITable lay out its children again after their visibility changed.
                daoJuContent.repositionNow = true;
            }
        }

        /// <summary>
        /// isShow true tweens every offseList object back to local zero; false moves them down by
        /// the screen height. Both take 0.5 s.
        /// </summary>
        public void Hide(bool isShow)
        {
            if (isShow)
            {
                foreach (var go in offseList)
                {
                    TweenPosition.Begin(go, 0.5f, Vector3.zero);
                }
            }
            else
            {
                Vector3 newPos = Vector3.zero;
                newPos = new Vector3(0, -Screen.currentResolution.height, 0);
                foreach (var go in offseList)
                {
                    TweenPosition.Begin(go, 0.5f, newPos);
                }
            }
        }

        /// <summary>
        /// Buttons without a SkillButton component are skipped.
        /// </summary>
        public void HideCD()
        {
            foreach (UIButton button in btnSkills)
            {
                SkillButton skill = button.gameObject.GetComponent<SkillButton>();
                if (skill != null)
                    skill.HideCD();
            }
        }
        /// <summary>
        /// Starts the cooldown display on each skill button whose SkillId matches; item buttons are
        /// not searched.
        /// </summary>
        public void ShowSkillCD(int skillId)
        {
            SkillButton skillbtn = null;
            foreach (UIButton button in btnSkills)
            {
                skillbtn = button.gameObject.GetComponent<SkillButton>();
                if (skillbtn != null && skillbtn.SkillId == skillId)
                    skillbtn.ShowCD();
            }
        }

        public void UpdateBulletInfo(string text)
        {
            lblBulletNum.text = text;
        }
        /// <summary>
        /// isTrySkill is 0 for owned skills, 1 for a trial slot not yet used, and 2 after its first
        /// use. The first press of a trial skill passes through to the attack event and marks it 2.
        /// Later presses open BuySkillWindow instead of attacking, and a purchase calls OnBuySkill
        /// to rebuild all buttons.
        /// </summary>
        private void OnUserSkill(SkillButton btn)
        {
            if (btn.isTrySkill != 0)
            {
                if (btn.isTrySkill == 2)
                {
                    var win = ShowWindow("BuySkillWindow").GetComponent<BuySkillWindow>();
                    win.skillVo = SkillManager.Instance.GetSkillVOByTypeId(btn.SkillId);
                    win.OnOKEvent = OnBuySkill;
                    return;
                }
                btn.isTrySkill = 2;
            }
            if (DoAttackActionDelegateEvent != null)
            {
                DoAttackActionDelegateEvent(btn);
            }
        }
        /// <summary>
        /// The remaining count is read back from the button's labNum label. With stock left, the
        /// item is used and the label decremented. With none, a shop window opens for three goods
        /// ids; any other id does nothing.
        /// </summary>
        private void OnUserDaoJu(SkillButton btn)
        {
            // The player is cached and fetched again from the current scene when the reference is
            // missing or its object is destroyed.
            if (mPlayerCharacter == null || mPlayerCharacter.transform == null)
            {
                mPlayerCharacter = (PlayerCharacter)SceneManager.Instance.CurrentSence.Player;
            }
            int num = int.Parse(btn.transform.FindChild("labNum").GetComponent<UILabel>().text);
            if (num > 0)
            {
                if (btn.daojuType == 15)
                {
                    EquipVO evo = EquipManager.Instance.GetEquipById(btn.gid);
                    // The equip's energy is added to the current weapon's bullets. The bullet
                    // label then pops to double size and shrinks back over 0.5 s.
                    SceneManager.Instance.CurrentSence.Player.CurrentWeapon.CurBullet += evo.energy;
                    mPlayerCharacter.ShowBulletNum();
                    lblBulletNum.transform.localScale = Vector3.one * 2;
                    TweenScale.Begin(lblBulletNum.gameObject, 0.5f, Vector3.one);
                }
                else
                {
                    // isInFire is cleared before the item's skill is cast at the button's level.
                    mPlayerCharacter.isInFire = false;
                    mPlayerCharacter.UserSkill(btn.SkillId, btn.level);
                    btn.ShowCD();
                }
                // Reports one unit used, then decrements the label locally, e.g. "3" becomes "2",
                // rather than re-reading the stock.
                BagPackManager.Instance.UpdateGoodsNum(btn.gid, 1);
                num--;
                btn.transform.FindChild("labNum").GetComponent<UILabel>().text = num.ToString();
            }
            else
            {
                // Remembered so OnBuySuccessEvent can use the bought item straight away.
                curBuyGoodsId = btn.goods_id;
                if (curBuyGoodsId == 50095)
                {
                    ShopManager.Instance.ShowLiBaoWin(11, ("BuyDaoJuWin")).OnBuySuccessEvent = OnBuySuccessEvent;
                }
                else if (curBuyGoodsId == 50096)
                {
                    ShopManager.Instance.ShowLiBaoWin(12, ("BuyDaoJuWin")).OnBuySuccessEvent = OnBuySuccessEvent;
                }
                else if (curBuyGoodsId == 50097)
                {
                    ShopManager.Instance.ShowLiBaoWin(13, ("BuyDaoJuWin")).OnBuySuccessEvent = OnBuySuccessEvent;
                }
            }
        }
        private int curBuyGoodsId = -1;
        /// <summary>
        /// After a purchase, refreshes counts and gids on the item buttons in list order. It then
        /// calls OnUserDaoJu on the button whose goods_id matches curBuyGoodsId and clears it to
        /// -1. This expects the list order to match the buttons ResetSkill filled.
        /// </summary>
        private void OnBuySuccessEvent()
        {
            List<EquipVO> list = EquipManager.Instance.GetFightDaoJu();
            for (int i = 0; i < list.Count; i++)
            {
                EquipVO item = list[i];
                if (i < btnDaoJu.Length)
                {
                    btnDaoJu[i].transform.FindChild("labNum").GetComponent<UILabel>().text = item.num.ToString();
                    SkillButton btn = btnDaoJu[i].gameObject.GetComponent<SkillButton>();
                    btn.gid = item.id;
                    if (btn.goods_id == curBuyGoodsId)
                    {
                        OnUserDaoJu(btn);
                    }
                }
            }
            curBuyGoodsId = -1;
        }

        /// <summary>
        /// The thumb is released first so JoystickThumb snaps back and zeroes its position before
        /// the base returns to its resting spot.
        /// </summary>
        private void HidenJoystickLeft()
        {
            joystickMove.OnPress(false);
            joystickLeft.transform.position = oldJoystickLeftPos;
        }

        /// <summary>
        /// On press, the touch point is cast through the UI camera, z is flattened to 0, and the
        /// base is moved there and faded in over 0.3 s. The thumb is centred before OnPress(true)
        /// so JoystickThumb stores that zero local position as its centre.
        /// </summary>
        private void OnPressHandler(GameObject go, bool state)
        {
            if (state)
            {
                Ray ray1 = UICamera.currentCamera.ScreenPointToRay(UICamera.GetTouch(UICamera.currentTouchID).pos);
                Vector3 pos = ray1.GetPoint(0f);
                pos.z = 0f;
                // 显示摇杆
                joystickLeft.transform.position = pos;
                TweenAlpha.Begin(joystickLeft, 0.3f, 1);
                TweenAlpha.Begin(joystickMove.gameObject, 0.3f, 1);
                joystickMove.transform.localPosition = Vector3.zero;
                joystickMove.OnPress(true);
            }
            else
            {
                HidenJoystickLeft();
            }
        }

        /// <summary>
        /// The clip reset goes to whoever listens on the event, and the low-ammo warning is cleared
        /// either way.
        /// </summary>
        private void OnResetClip(GameObject go)
        {
            if (ResetClipDelegateEvent != null)
            {
                ResetClipDelegateEvent.Invoke();
            }
            NoticeBul(false);
        }
        #region //换弹子弹不够提醒
        /// <summary>
        /// true lets the warning tweens run. false rewinds them and restores white colour and unit
        /// scale, so the sprites do not stay frozen mid-tween.
        /// </summary>
        private void NoticeBul(bool flag)
        {
            if (flag)
            {
                foreach(var item in bulTweenColorList){
                    item.enabled=true;
                }
                foreach (var item in bulTweenScaleList)
                {
                    item.enabled = true;
                }
            }
            else
            {
                foreach(var item in bulTweenColorList){
                    item.ResetToBeginning();
                    item.GetComponent<UISprite>().color = Color.white;
                    item.enabled = false;
                }
                foreach (var item in bulTweenScaleList)
                {
                    item.ResetToBeginning();
                    item.transform.localScale = Vector3.one;
                    item.enabled= false;
                }
            }
        }
        #endregion

        /// <summary>
        /// True while a fly-in clone is animating; TryTempSkill only starts ShowEffect when this is
        /// false, so later ids wait in the queue.
        /// </summary>
        bool isShowEffect;
        public void TryTempSkill(int skill_id)
        {
            showSkillList.Add(skill_id);
            if (!isShowEffect)
            {
                ShowEffect();
            }
        }
        /// <summary>
        /// Takes the oldest queued trial skill and binds it with isTrySkill 1 to the first inactive
        /// skill slot, or to btnTry when every slot is active. The real button is hidden while a
        /// clone grows from zero scale toward the slot's local position over 0.8 s. ShowSkillBtn is
        /// invoked after the same 0.8 s to swap them and continue with the next id.
        /// </summary>
        private void ShowEffect()
        {
            if (showSkillList.Count < 1)
            {
                return;
            }
            int skill_id = 0;
            skill_id = showSkillList[0];
            showSkillList.RemoveAt(0);
            GameObject button = btnTry.gameObject;
            for (int i = 0; i < btnSkills.Length; i++)
            {
                if (!btnSkills[i].gameObject.activeInHierarchy)
                {
                    button = btnSkills[i].gameObject;
                    break;
                }
            }

            SkillVo skillVo = SkillManager.Instance.GetSkillVOByTypeId(skill_id);
            if (skillVo == null)
            {
                Debug.Log("skill_id:" + skill_id);
            }
            // Trial skills use level 1 for the level data looked up below.
            skillVo.level = 1;

            var skillBtn = button.GetComponent<SkillButton>();
            if (skillBtn == null)
            {
                skillBtn = button.AddComponent<SkillButton>();
            }
            skillBtn.isTrySkill = 1;
            skillBtn.SkillId = skillVo.skill_id;
            skillBtn.level = skillVo.level;
            skillBtn.skillLevelVo = SkillManager.Instance.GetLevelVo(skillVo.skill_id, skillVo.level);
            skillBtn.onClick = OnUserSkill;
            button.transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadSkillIcon(skillVo.icon);
            skillBtn.HideCD();

            button.SetActive(false);
            skillbtn = button;
            // The clone copies the button after its icon and SkillButton were set, so it looks
            // like the finished slot.
            tempButton = (GameObject)(UnityEngine.Object.Instantiate(button));
            tempButton.SetActive(true);
            Vector3 orgPos = button.transform.localPosition;
            tempButton.transform.parent = button.transform.parent;
            tempButton.transform.position = Vector3.zero;
            tempButton.transform.localScale = Vector3.zero;
            TweenScale.Begin(tempButton, 0.8f, Vector3.one);
            TweenPosition.Begin(tempButton, 0.8f, orgPos);
            isShowEffect = true;
            Invoke("ShowSkillBtn", 0.8f);
        }

        /// <summary>
        /// Ends one fly-in and chains the next. When no equipped skills exist, new-step "61" is
        /// checked after the trial button appears, and if that returns true all scene AI is
        /// stopped.
        /// </summary>
        private void ShowSkillBtn()
        {
            UnityEngine.Object.Destroy(tempButton);
            skillbtn.SetActive(true);
            isShowEffect = false;
            // Returns at once when the queue is empty, which ends the chain.
            ShowEffect();
            if (skill.Count < 1)
            {
                if (NewStepManager.Instance.CheckNewStep("61", true))
                {
                    SceneManager.Instance.CurrentSence.StopAllAI(true);
                }
            }
        }
        private void OnBuySkill()
        {
            ResetSkill();
        }
        /// <summary>
        /// Fill is nowclip/totalclip in float, e.g. 2 of 10 gives 0.2, which is below 0.3 and
        /// starts the warning; 3 of 10 gives exactly 0.3 and turns it off.
        /// </summary>
        private void ClipReduce(int nowclip, int totalclip)
        {
            clipPro.fillAmount = (float)nowclip / totalclip;
            if (clipPro.fillAmount < 0.3f)
            {
                NoticeBul(true);
            }
            else
            {
                NoticeBul(false);
            }
        }

        /// <summary>
        /// Only sets the fill; the warning is cleared by OnResetClip, not here.
        /// </summary>
        private void ClipReset(float pro)
        {
            clipPro.fillAmount = pro;
        }
        /// <summary>
        /// Unregisters from the singleton before the base close, so no clip callback reaches this
        /// window afterwards.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            JoyDelegate.Instance.RemoveCRDelegate(ClipReset);
            JoyDelegate.Instance.RemoveCRDDelegate(ClipReduce);
            base.OnClose(button);
        }
    }


    /// <summary>
    /// Lazily created singleton that relays three callback kinds, auto mode, clip reset and clip
    /// reduce, from callers of the Run methods to handlers added through the Add methods. Each Run
    /// method does nothing when no handler is registered.
    /// </summary>
    public class JoyDelegate
    {
        private static JoyDelegate _instance;

        public delegate void SetAutoDelegate(bool isAuto);
        private SetAutoDelegate _saDelegate = null;
        public delegate void ClipResetDelegate(float pro);
        private ClipResetDelegate _crDelegate = null;
        public delegate void ClipReduceDelegate(int nowclip, int totalclip);
        private ClipReduceDelegate _crdDelegate = null;

        public static JoyDelegate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new JoyDelegate();
                }
                return _instance;
            }
        }
        /// <summary>
        /// += builds a multicast delegate, so adding the same handler twice makes it run twice per
        /// call; each Remove takes off one copy.
        /// </summary>
        public void AddDelegate(SetAutoDelegate fun)
        {
            _saDelegate += fun;
        }
        public void RemoveDelegate(SetAutoDelegate fun)
        {
            _saDelegate -= fun;
        }
        public void RunDelegate(bool isAuto)
        {
            if (_saDelegate != null)
            {
                _saDelegate(isAuto);
            }
        }

        public void AddCRDelegate(ClipResetDelegate fun)
        {
            _crDelegate += fun;
        }
        public void RemoveCRDelegate(ClipResetDelegate fun)
        {
            _crDelegate -= fun;
        }

        public void RunCRDelegate(float pro)
        {
            if (_crDelegate != null)
            {
                _crDelegate(pro);
            }
        }

        //弹夹减少委托
        public void AddCRDDelegate(ClipReduceDelegate fun)
        {
            _crdDelegate += fun;
        }

        public void RemoveCRDDelegate(ClipReduceDelegate fun)
        {
            _crdDelegate -= fun;
        }

        /// <summary>
        /// Handlers run in the order they were added, each with the same two counts.
        /// </summary>
        public void RunCRDDelegate(int nowclip, int totalclip)
        {
            if (_crdDelegate != null)
            {
                _crdDelegate(nowclip, totalclip);
            }
        }

    }



}
