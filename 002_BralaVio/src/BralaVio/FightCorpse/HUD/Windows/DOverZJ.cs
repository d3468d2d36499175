/*
 * Shows a weapon drop as a 3D preview with its parts, stats, skills, star rating and extra items,
 * and claims it through server command 30005 with isEquip set. OnStart takes one of two paths. If
 * DropItem is null, it loads drop 10014 and waits for the open animation to call InitUI. If
 * DropItem was already set, it calls InitUI at once without animation. InitUI builds the local
 * drop code and try-weapon data, fills the panel, and shows the claim button only if the player
 * lacks this weapon at this star. A 30005 reply records the gift locally, may swap the home-scene
 * weapon, raises OnOKEvent and closes; OnClose restarts AI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BrateLix.Scene;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Audio;
using BrateLix.Scene.VO.Skill;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Configs;
using BrateLix.Resources;
using BrateLix.Scene.Skill;
using BrateLix.Local;
using BrateLix.Scene.VO.BackPack;
using SDK.UMeng;
using SDK.Reference;
using BrateLix.Net;
using BralaVio.FightCorpse.Scene.State;
using BrateLix.HUD;
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 掉落结束窗口-掉落武器或武器碎片
    /// </summary>
    public class DOverZJ : BaseWindow
    {
        /// <summary>
        /// 背包满提示
        /// </summary>
        public GameObject sprKuGo;
        /// <summary>
        /// 领取按钮
        /// </summary>
        public GameObject btnPay;
        /// <summary>
        /// Shown and hidden together with btnPay.
        /// </summary>
        public GameObject goHand;

        /// <summary>
        /// 标题
        /// </summary>
        public GameObject labMsg;

        /// <summary>
        /// 武器展示区
        /// </summary>
        public GameObject gun;
        /// <summary>
        /// 其他武器展示区
        /// </summary>
        public GameObject gun_other;

        /// <summary>
        /// 购买文字
        /// </summary>
        public GameObject labPay;

        /// <summary>
        ///提交文本
        /// </summary>
        public GameObject labGet;

        /// <summary>
        /// Visible only when DropItem was set before OnStart; it then shows the DELETE_TRY_WEAPON
        /// text.
        /// </summary>
        public UILabel labMessge;    

        /// <summary>
        /// Only checked for null: a null reference gives the star container a scale of 250,
        /// otherwise 200.
        /// </summary>
        public UILabel labMessge2;
        /// <summary>
        /// Stat labels filled by index 0 to 5 in InitUI; any entries past 5 are left unchanged.
        /// </summary>
        public UILabel[] WeapoProArr;

        public UILabel labWeaponName;

        /// <summary>
        /// Added to gun in InitUI; it also receives the drag deltas passed on by OnWeaponDrag.
        /// </summary>
        private WeaponShow weaponShowBox;

        /// <summary>
        /// 已经拥有的提示
        /// </summary>
        public GameObject spOwned;

        /// <summary>
        /// 推荐选择的提示
        /// </summary>
        public GameObject spRecommand;

        /// <summary>
        /// Parent of the star effects created by ShowStart; destroyed in OnClose.
        /// </summary>
        public GameObject newStarCotent;

        public GameObject goodsList;

        /// <summary>
        /// When null at OnStart it is loaded from drop 10014. Its first item is treated as the
        /// weapon, and the remaining items fill DaoJuList.
        /// </summary>
        public DropVO DropItem;

        /// <summary>
        /// Local drop id returned by MakeLocalDrop, sent as the claim code.
        /// </summary>
        private string code = string.Empty;

        public GameObject skillContent;

        public GameObject[] skillArr;

        private SkillInfoTip skillInfoTip;

        /// <summary>
        /// Star level of the weapon item; ShowStart adds one star effect per level.
        /// </summary>
        private int weaponStar;

        /// <summary>
        /// Number of stars shown so far; it starts at 0 and stops at weaponStar.
        /// </summary>
        private int curStarIndex;

        /// <summary>
        /// True when OnStart loaded the drop itself. InitUI then waits for the open animation, and
        /// stars appear one by one.
        /// </summary>
        private bool isShowAnimation;

        private const int dropId = 10014;

        /// <summary>
        /// InitUI fills the part and skill lists; SubmitHandler adds code, price and isEquip before
        /// sending.
        /// </summary>
        private CCMD30005 cCMD30005 = new CCMD30005();

        public GameObject qinahuacg_cg;

        /// <summary>
        /// 道具列表
        /// </summary>
        public GameObject[] DaoJuList;

        /// <summary>
        /// 装备状态
        /// </summary>
        public bool isEquip = false;
        public override void OnStart()
        {          
            labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
            labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
            btnPay.AddComponent<UIEventListener>().onClick = OnClickHandler;

            btnPay.SetActive(false);
            goHand.SetActive(false);
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
            if (qinahuacg_cg != null)
            {
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);               
            }

            Vector3 pos = transform.localPosition;
            pos.z = -600;
            transform.localPosition = pos;
            // AI is stopped here and again at the end of OnStart; OnClose restarts it.
            SceneManager.Instance.CurrentSence.StopAllAI(true);
           
            // Zero duration, so the background mask jumps straight to alpha 0.8.
            TweenAlpha.Begin(bgmask, 0f, 0.8f);
            if (DropItem == null)
            {
                // Drop 10014 with 30 as the second argument. On this path the UI is built later,
                // from OnShowAnimationEnd.
                DropItem = BralaVio.FightCorpse.Utils.DropUtils.GetDropVO(dropId, 30);
                if (labMessge != null)
                {
                    labMessge.gameObject.SetActive(false);
                    labMessge.text = string.Empty;
                }
                isShowAnimation = true;
            }
            else
            {
                if (labMessge != null)
                {
                    labMessge.gameObject.SetActive(true);
                    labMessge.text = LanguageManager.Instance.GetValueByKey("DELETE_TRY_WEAPON");
                }
                isShowAnimation = false;
                // This path does not wait for an animation, so the UI is built immediately.
                InitUI();

            }
            SceneManager.Instance.CurrentSence.StopAllAI(true);
        }

        public override void OnShowAnimationEnd()
        {
            base.OnShowAnimationEnd();

            // Only the path that loaded the drop in OnStart builds the UI here, because the other
            // path has already built it.
            if (isShowAnimation)
            { 
                InitUI();
            }
        }

        /// <summary>
        /// Needs DropItem with at least one item. Each item after the first needs a DaoJuList slot,
        /// since item i goes to slot i-1.
        /// </summary>
        private void InitUI()
        {
            if (sprKuGo != null)
            {
                sprKuGo.SetActive(false);
            }
            if (GiftManager.Instance.ShowPrice())
            {
                labMsg.SetActive(true);            
            }
            else
            { 
                labMsg.SetActive(false);
            }
            if (GiftManager.Instance.ShowButton())
            {
                labGet.SetActive(false);
                labPay.SetActive(true);
            }
            else
            { 
                labGet.SetActive(true);
                labPay.SetActive(false);
            }

            if (labMessge2== null)
            {
                newStarCotent.transform.localScale = Vector3.one * 250;
            }else{
                newStarCotent.transform.localScale = Vector3.one * 200;
            }
            List<int> list = new List<int>();
            foreach (var dropItem in DropItem.items)
            {
                list.Add(dropItem.id);
            }
            // The drop is registered locally from its item ids, and the returned id becomes the
            // claim code.
            code = LocalManager.Instance.MakeLocalDrop(dropId, list).ToString();
           
            var item = DropItem.items[0];
            // The weapon's try data supplies the part and skill lists, which go into the claim
            // command and into the preview below.
            SCMD30012 scmd30012 = LocalManager.Instance.MakeTryWeapon(item.goods_id);

          
            cCMD30005.partList = scmd30012.partList;
            cCMD30005.skillIdList = scmd30012.skillIdList;

            // The item's star sets the weapon's base stats, while its parts are calculated two
            // stars lower.
            weaponStar = item.star;
            EquipVO ev = EquipUtils.CalculateEquipProperties(item.goods_id, weaponStar);

            for (int i = 0; i < DropItem.items.Count; i++) {
                var tempItem = DropItem.items[i]; // 显示道具
                if (i > 0) {
                    DaoJuList[i - 1].transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadGoodsIcon(tempItem.icon);
                    DaoJuList[i - 1].transform.FindChild("labCount").GetComponent<UILabel>().text = "x" + tempItem.num;

                    // The slot's name is set to the goods id so ShowGoodsInfo can parse it back on
                    // click.
                    DaoJuList[i - 1].name = tempItem.goods_id.ToString();
                    DaoJuList[i - 1].AddComponent<UIEventListener>().onClick = ShowGoodsInfo;
                }
            }

            for (int i = 0; i < scmd30012.partList.Count; i++)
            {
                int goodsId = scmd30012.partList[i];
                // Example: a 5-star weapon reads each part's stats at star 3 and adds them to
                // attack, hit, crit, range, speed and bullet count. A part with no stats (null)
                // only fills its slot id.
                EquipVO em = EquipUtils.CalculateEquipProperties(goodsId, weaponStar-2);
                if (em != null)
                {
                    ev.attack = ev.attack + em.attack;
                    ev.hit = ev.hit + em.hit;
                    ev.crit = ev.crit + em.crit;
                    ev.att_distan = ev.att_distan + em.att_distan;
                    ev.weapon_speed = ev.weapon_speed + em.weapon_speed;
                    ev.bullet_num = ev.bullet_num + em.bullet_num;
                }

                GoodsBasic gb = GoodsListManage.Instance.getBasicGood(goodsId);
                // The part's subtype decides which slot id on ev it fills. A later part of the
                // same subtype overwrites an earlier one, and other subtypes fill no slot.
                switch ((EquipPartType)gb.subtype)
                {
                    case EquipPartType.Stock:
                        ev.buttstockId = goodsId;
                        break;
                    case EquipPartType.Brace:
                        ev.finderAdapterId = goodsId;
                        break;
                    case EquipPartType.Barrel:
                        ev.saggingId = goodsId;
                        break;
                    case EquipPartType.Magazine:
                        ev.cartridgeId = goodsId;
                        break;
                    case EquipPartType.Silencer:
                        ev.mufflerId = goodsId;
                        break;
                    case EquipPartType.Fore:
                        ev.guardTimberId = goodsId;
                        break;
                }
            }
            weaponShowBox = gun.AddComponent<WeaponShow>();
            GameObject weapon = weaponShowBox.ShowWeapon(ev,new Vector3(0,0,-250), Vector3.one);
            weapon.transform.localRotation = Quaternion.Euler(-90, -180, 0);

            // Model "020200" gets its own offset; every other model uses (-20, -15, 0).
            if (ev.modelId == "020200")
            {
                weapon.transform.localPosition = new Vector3(-40, -50, 0);


            }
            else
            {
                weapon.transform.localPosition = new Vector3(-20, -15, 0);
            }
            

            GameObject gunBodyObj = weapon.transform.FindChild("gunBody").gameObject;
            // PingPong sweeps the gun body between its starting angle and 359 degrees around z,
            // taking five seconds each way.
            TweenRotation tr = TweenRotation.Begin(gunBodyObj, 5, Quaternion.Euler(0, 0, 359));
            tr.style = UITweener.Style.PingPong;
            labWeaponName.text = ev.basic.goods_name;

            for (int i = 0; i < WeapoProArr.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        // [66ff00] and [-] are NGUI colour markup wrapped around the value.
                        WeapoProArr[i].text = LanguageManager.Instance.GetValueByKey("LABEL21") + ":[66ff00]" + ev.attack + "[-]";
                        break;
                    case 1:
                        WeapoProArr[i].text = LanguageManager.Instance.GetValueByKey("LABEL24") + ":[66ff00]" + ev.hit + "[-]";
                        break;
                    case 2:
                        WeapoProArr[i].text = LanguageManager.Instance.GetValueByKey("LABEL26") + ":[66ff00]" + ev.crit + "[-]";
                        break;
                    case 3:
                        WeapoProArr[i].text = LanguageManager.Instance.GetValueByKey("SHE_CHENG") + ":[66ff00]" + ev.att_distan + "[-]";
                        break;
                    case 4:
                        StringBuilder sbs = new StringBuilder();
                        sbs.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU"));
                        sbs.Append(" :[66ff00]");
                        // Speed is the only stat formatted by MakeEquipPropertyValue, and it is
                        // followed by a unit text.
                        sbs.Append(EquipUtils.MakeEquipPropertyValue(ev.weapon_speed, false));
                        sbs.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU_DANWEI") + "[-]");
                        WeapoProArr[i].text = sbs.ToString();
                        break;
                    case 5:
                        WeapoProArr[i].text = LanguageManager.Instance.GetValueByKey("LABEL30") + ":[66ff00]" + ev.bullet_num + "[-]";
                        break;
                }
            }

            // Assumes gun already has a UIEventListener. Drag events turn the weapon through
            // weaponShowBox.
            gun.GetComponent<UIEventListener>().onDrag = OnWeaponDrag;

            Transform tempTransform=null;

            for (int i = 0; i < skillArr.Length; i++)
            {
                tempTransform =skillArr[i].transform;
                // The first skillIdList.Count slots get an icon and the skill id in their labID
                // label, which OnSkillPress reads back. The remaining slots are cleared and lose
                // their press handler.
                if (i < scmd30012.skillIdList.Count)
                {
                    SkillVo skill = SkillManager.Instance.GetSkillVOByTypeId(scmd30012.skillIdList[i]);
                    tempTransform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadSkillIcon(skill.icon);

                    tempTransform.FindChild("labID").GetComponent<UILabel>().text = "" + skill.skill_id;
                    skillArr[i].GetComponent<UIEventListener>().onPress = OnSkillPress;
                }
                else
                {
                    tempTransform.FindChild("icon").GetComponent<UITexture>().mainTexture = null;
                    skillArr[i].GetComponent<UIEventListener>().onPress = null;
                }
            }

           
            if (isShowAnimation)
            {  //打开窗口
                TweenScale.Begin(weapon, 0.3f, new Vector3(550, 550, 550));
                // Invoke calls ShowStart by name, so renaming that method would stop the stars
                // from appearing.
                Invoke("ShowStart", 0.3f);
            }
            else
            {
                // Zero duration puts the weapon straight at scale 550, and the stars are all added
                // at once.
                TweenScale.Begin(weapon, 0.0f, new Vector3(550, 550, 550));
                ShowStart();
            }

            // If the player already owns this weapon type at this star, the claim button stays
            // hidden and the owned marker shows. Otherwise the button and the hand appear.
            GoodsInfo gi = GoodsListManage.Instance.getOneTypeGoodsAndStar(ev.basicId, weaponStar);
             
            if (gi != null)
            {
                btnPay.SetActive(false);
                goHand.SetActive(false);

                if (spRecommand != null)
                {
                    spRecommand.SetActive(false);
                }
                spOwned.SetActive(true);

            }
            else
            {
                btnPay.SetActive(true);
                goHand.SetActive(true);
            }
            SetEeffctRenderQueue(this.gameObject);
        }

        /// <summary>
        /// A price above 0 goes through analytics and the scene's payment check, with SubmitHandler
        /// as the callback; free drops submit directly.
        /// </summary>
        public void OnClickHandler(GameObject go)
        {
            if (DropItem.price > 0)
            {
                AnalysisManager.Instance.Pay(DropItem.price);
                SceneManager.Instance.CurrentSence.PayMentCheck(DropItem.payid, SubmitHandler);
            }
            else
            {
                SubmitHandler();
            }
        }

        private void SubmitHandler()
        {
            cCMD30005.code = code;
            cCMD30005.price = DropItem.price.ToString();
            // The claim is always sent with isEquip set.
            cCMD30005.isEquip = true;
            SendDataToServer(30005, cCMD30005);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30005:
                    {
                        if (data.gotGoodsDic.Values.Count > 0)
                        {
                            // The success tip and sound 1139 play only when goods came back; the
                            // steps below run for any 30005 reply.
                            AlertMessageTip(LanguageManager.Instance.GetValueByKey("BUY_GOODS_SUCCESS"));
                            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139), HUDManager.mRoot.gameObject);
                        }
                        // In scene type 0 the current scene is cast to HomeScene, and the player's
                        // weapon is swapped to the first item.
                        if(SceneManager.Instance.CurrentSence.SceneType == 0){
                            (SceneManager.Instance.CurrentSence as BralaVio.FightCorpse.Scene.HomeScene).ChangePlayerWeapon(DropItem.items[0].goods_id);
                        }
                        // Records drop 10014 as claimed through LocalManager.
                        LocalManager.Instance.SaveGetLiBao(dropId);

                        if (OnOKEvent != null) {
                            OnOKEvent();
                        }

                        // OnCloseEvent is cleared after OnOKEvent runs, so it is not left set when
                        // Close runs.
                        OnCloseEvent = null;
                        Close();
                        break;
                    }
            }
        }

        /// <summary>
        /// A press opens a SkillInfoTip for the skill id stored in the slot's labID label, first
        /// closing any tip already open. Release closes it. The tip is placed at local (50, -220,
        /// -500) and brought forward.
        /// </summary>
        public void OnSkillPress(GameObject go,bool isPressed)
        {
            if (isPressed)
            {
                if (skillInfoTip != null)
                {
                    skillInfoTip.OnClose(null);
                    skillInfoTip = null;
                }
            
                int id = int.Parse(go.transform.FindChild("labID").GetComponent<UILabel>().text);
                SkillVo skillVo = SkillManager.Instance.GetSkillVOByTypeId(id);
                GameObject hudGO = ShowWindow(typeof(SkillInfoTip).Name);
                skillInfoTip = hudGO.GetComponent<SkillInfoTip>();
                skillInfoTip.SetData(skillVo);
                skillInfoTip.transform.localPosition = new Vector3(50, -220, -500);
                NGUITools.BringForward(hudGO);
            }
            else
            {
                if (skillInfoTip != null)
                {
                    skillInfoTip.OnClose(null);
                    skillInfoTip = null;
                }
            }
        }
        /// <summary>
        /// 逐个显示星星
        /// </summary>
        private void ShowStart()
        {
            // Each call adds one star at x = 0.27 × (index − 1), y 0.5 inside newStarCotent; for 3
            // stars, x is 0, 0.27 and 0.54. With animation the next star follows 0.2 s later
            // through Invoke; without it, the method recurses until curStarIndex reaches
            // weaponStar.
            if(curStarIndex < weaponStar){
                curStarIndex++;
          
               GameObject go= ResourcesManager.Instance.InstantiateEffect("QHxingxing", Vector3.zero);
               NGUITools.SetLayer(go, LayerType.LayerUIEffect);
               NGUITools.SetChildLayer(go.transform, LayerType.LayerUIEffect);
               go.transform.parent = newStarCotent.transform;
               go.transform.localScale = Vector3.one;
               go.transform.localPosition = new Vector3(0.27f * (curStarIndex - 1), 0.5f, 0);

               SetEeffctRenderQueue(go);
                if (isShowAnimation)
                {
                    Invoke("ShowStart", 0.2f);
                }
                else
                {
                    ShowStart();
                }
            }
        }

        private void ShowGoodsInfo(GameObject button)
        {
            // The button's name holds the goods id set in InitUI; int.Parse throws if it holds
            // anything else.
            int goodsId = int.Parse(button.name);
            EquipUtils.ShowGoodsTipsByGoodsId(goodsId);
        }


        /// <summary>
        /// 武器容器拖拽
        /// </summary>
        private void OnWeaponDrag(GameObject go, Vector2 delta)
        {
            // Unity's bool conversion also skips a WeaponShow that has been destroyed.
            if (weaponShowBox)
            {
                weaponShowBox.OnDrag(delta);                
            }
        }

        /// <summary>
        /// Unsubscribes from network data, destroys the star container and restarts the AI stopped
        /// in OnStart. In scene type 0 it also calls HomeScene.PlayPosition(false).
        /// </summary>
        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            if (newStarCotent != null)
            {
                Destroy(newStarCotent);
            }

            SceneManager.Instance.CurrentSence.StopAllAI(false);
            if (SceneManager.Instance.CurrentSence.SceneType == 0)
            {
                BralaVio.FightCorpse.Scene.HomeScene homeScene = SceneManager.Instance.CurrentSence as BralaVio.FightCorpse.Scene.HomeScene;
                homeScene.PlayPosition(false);

            }
            base.OnClose(button);
        }
    }
}
