/*
 * Drives the home screen HUD. Initialize localizes button labels, shows or hides the gift and VIP
 * buttons by role and gift state, wires click listeners and subscribes to chat messages; OnStart
 * starts a repeating notice poll and subscribes to server data. Most buttons either raise a public
 * delegate that the owner assigns or open a window on the current scene, which is cast to
 * HomeScene for VIP, recharge, rank and unlock actions. Chat goes into a shared list and into a
 * ticker that opens for 5 seconds and reopens 60 seconds later. OpenNewFunction runs an unlock
 * animation chained through Invoke that can end by marking the function open and calling
 * CheckFunctionLock, and OnClose unhooks both events and cancels the notice, danmu and ticker
 * loops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.VO.Funciton;
using BralaVio.FightCorpse.Utils;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Chat;
using BrateLix.Scene.Chat.Model.Vo;
using BrateLix.Scene.Shop;
using SDK.Reference;


namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// Initialize reads each button's "Label" child directly, so these inspector fields must be
    /// assigned before it runs.
    /// </summary>
    public class HomeInfoWindow : BaseWindow
    {
        /// <summary>
        /// Ticker text for the newest chat message, set by OnReciveChatMessage.
        /// </summary>
        public UILabel labMessageList;

        /// <summary>
        /// Ticker container: OnStart collapses its Y scale to 0, ShowMessage and hidenMessage tween
        /// it between 0 and 1, and clicking it opens chat.
        /// </summary>
        public UISprite chatContent;

        //主城右边按钮
        public GameObject btnMail;

        public GameObject btnShop;

        public GameObject btnArena;

        public GameObject btnTask;

        /// <summary>
        /// When drop gifts are enabled, roleBaseInfo.xslb picks whether this button or
        /// btnHaoHuaLiBao is shown; OnShowLiBao tells the two apart by GameObject name.
        /// </summary>
        public GameObject btnXinShouLiBao;

        public GameObject btnHuodongLiBao;

        public GameObject btnHaoHuaLiBao;

        /// <summary>
        /// Hidden in Initialize, like btnJXLiBao and btnCZLiBao, although OnHuoDong still has cases
        /// for their names.
        /// </summary>
        public GameObject btnHHLiBao;

        public GameObject btnJXLiBao;

        public GameObject btnZJLiBao;

        public GameObject btnCZLiBao;
        //左边按钮
        public GameObject btnUChallenge;

        public GameObject btnDialyCheck;

        public GameObject labKuGou;

        /// <summary>
        /// Receives one random stored chat line per second while the showDanMuChat loop runs.
        /// </summary>
        public ChatDanMu DanMuContent;

        public UIButton btnChat;

        public GameObject btnFriend;

        public GameObject btnRotary;

        public GameObject btnVIP;

        public GameObject btnCash;

        public GameObject btnAdvice;

        public GameObject btnRank;

        public UITable leftbuttonsContent;

        /// <summary>
        /// ResetPosition moves this table 100 units left for each active entry in topbuttons.
        /// </summary>
        public UITable topbuttonsContent;

        public GameObject[] leftbuttons;

        public GameObject[] topbuttons;

        /// <summary>
        /// 按钮条是否打开
        /// </summary>
        [HideInInspector]
        public bool buttonsShow = false;

        /// <summary>
        /// The owner assigns these Show*Delegate fields; each click handler checks for null, so a
        /// button whose delegate is unassigned does nothing when clicked.
        /// </summary>
        [HideInInspector]
        public ShowHomeWinDelegateEvent ShowChatWinDelegate;

        public ShowHomeWinDelegateEvent ShowShopWinDelegate;

        public ShowHomeWinDelegateEvent ShowChongZhiWinDelegate;

        public ShowHomeWinDelegateEvent ShowArenaWinDelegate;

        public ShowHomeWinDelegateEvent ShowTaskWinDelegate;

        public ShowHomeWinDelegateEvent ShowChallengeWinDelegate;

        public ShowHomeWinDelegateEvent ShowMailWinDelegate;

        public ShowHomeWinDelegateEvent ShowDialyCheckDelegate;

        public ShowHomeWinDelegateEvent ShowFriendDelegate;

        /// <summary>
        /// Seconds between GetAllNotice polls; OnStart overwrites it with the NetManager value, so
        /// the inspector value is replaced at start.
        /// </summary>
        public float noticeIntavel = 0;

        /// <summary>
        /// Chooses where incoming chat goes. When false, messages go to the ticker; when true,
        /// OnStart starts the danmu loop and the ticker is skipped. Initialize resets it to false.
        /// </summary>
        private bool isShowDanMu = false;

        /// <summary>
        /// Target HUD button of the current unlock animation, set by OpenNewFunction and read by
        /// ShowOpenFunctionEffect1 and 2; CheckFunctionLock uses its own local variable with the
        /// same name.
        /// </summary>
        private GameObject button;

        /// <summary>
        /// Unlock effect object; FunctionOpenEffectEnd destroys it, and a new button unlock
        /// destroys the old one first.
        /// </summary>
        private GameObject effectGo;

        /// <summary>
        /// Scene object returned by MoveTo for scene-object unlocks; steps 3 and 4 tint it red and
        /// then white.
        /// </summary>
        private GameObject homeSceneGo;

        /// <summary>
        /// Optional second tinted object, found by name only for ids 2 and 4 and null otherwise.
        /// </summary>
        private GameObject homeSceneGo2;

        /// <summary>
        /// Title matching keyTitle, looked up in titleList in step 3 and rewritten in step 4.
        /// </summary>
        private HomeObjectTitle homeObjectTitle;

        private string newTitle;

        /// <summary>
        /// Language key for the unlocked title, also used as the titleList key; CheckFunctionLock
        /// has a local variable with the same name.
        /// </summary>
        private string keyTitle;

        /// <summary>
        /// Kept so that FunctionOpenEffectEnd can fetch the matching FuncitonLockVO after the
        /// delays.
        /// </summary>
        private int openFunctionId;

        /// <summary>
        /// Clone of button animated from the origin. A non-null value tells FunctionOpenEffectEnd
        /// that a button unlock is finishing.
        /// </summary>
        private GameObject tempButton;

        public HomeInfoWindow()
        {
        }

        public override void Initialize()
        {
            this.btnTask.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_63");
            this.btnMail.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_64");
            this.btnDialyCheck.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_65");
            this.btnFriend.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("HOME_TILE_FRIEND");
            this.btnArena.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_66");
            this.btnUChallenge.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_67");

            this.btnShop.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_68");
            this.btnHaoHuaLiBao.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("BTN_HHLB");
            this.btnXinShouLiBao.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("BTN_XSLB");

            // VIP label choice: non-VIP players and VIP level 5 or higher get BTN_VIP, while
            // levels below 5 get VIP_UPGRADE_TITLE. Example: vipLevel 3 shows the upgrade title,
            // and vipLevel 5 shows BTN_VIP.
            if (!RoleManager.Instance.roleBaseInfo.isVip)
            { //没有vip
                this.btnVIP.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("BTN_VIP");
            }
            else
            {
                //已经vip了，
                if (RoleManager.Instance.roleBaseInfo.vipLevel >= 5)
                {
                    //超过5级后
                    this.btnVIP.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("BTN_VIP");
                }
                else
                {
                    //5级以下，继续升级
                    this.btnVIP.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("VIP_UPGRADE_TITLE");
                }
            }


            base.Initialize();
            // Resetting before the chat subscription makes the first messages take the ticker
            // path.
            isShowDanMu = false;
            this.labMessageList.text = string.Empty;
            // OnClose removes this handler, so each Initialize should be matched by an OnClose to
            // avoid a handler that stays subscribed.
            ChatManager.Instance.OnReciveChatMessageDelegateEvent += OnReciveChatMessage;

            // Both the ticker area and the chat button open the chat window.
            this.chatContent.gameObject.AddComponent<UIEventListener>().onClick = this.OnShowChatWin;
            btnChat.gameObject.AddComponent<UIEventListener>().onClick = this.OnShowChatWin;
            this.btnMail.AddComponent<UIEventListener>().onClick = this.OnShowMailWin;
            this.btnDialyCheck.AddComponent<UIEventListener>().onClick = this.OnShowDialyCheckWin;

            this.btnShop.AddComponent<UIEventListener>().onClick = this.OnShowShopWin;
            this.btnArena.AddComponent<UIEventListener>().onClick = this.OnShowArenaWin;
            this.btnTask.AddComponent<UIEventListener>().onClick = this.OnShowTaskWin;
            this.btnUChallenge.AddComponent<UIEventListener>().onClick = this.OnShowChallengeWin;
            this.btnFriend.AddComponent<UIEventListener>().onClick = this.OnShowFriendWin;
            this.btnVIP.AddComponent<UIEventListener>().onClick = this.OnShowVIPWin;
            // btnCash, btnAdvice and btnRank share OnHuoDong, which dispatches on the clicked
            // GameObject's name, so renaming these objects in the scene stops their clicks from
            // doing anything.
            this.btnCash.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
            this.btnAdvice.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
            this.btnRank.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
            // The settings button is found by path; if the path is missing, this line throws.
            this.transform.FindChild("Anchor/btnSetting").gameObject.AddComponent<UIEventListener>().onClick = this.SettingHandler;

            // The activity gift button is shown and wired only when GiftManager.ShowAct returns
            // true.
            if (GiftManager.Instance.ShowAct())
            {
                btnHuodongLiBao.SetActive(true);
                this.btnHuodongLiBao.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
            }
            else
            {
                btnHuodongLiBao.SetActive(false);
            }

            // With drop gifts on, xslb == 1 shows only the HaoHua button; any other value shows
            // only the XinShou button but wires both. In either case the rotary button is shown.
            if (GiftManager.Instance.IsDropGift())
            {
                if (RoleManager.Instance.roleBaseInfo.xslb == 1)
                {
                    this.btnXinShouLiBao.SetActive(false);
                    this.btnHaoHuaLiBao.SetActive(true);
                    this.btnHaoHuaLiBao.AddComponent<UIEventListener>().onClick = this.OnShowLiBao;
                }
                else
                {
                    this.btnXinShouLiBao.SetActive(true);
                    this.btnHaoHuaLiBao.SetActive(false);
                    this.btnXinShouLiBao.AddComponent<UIEventListener>().onClick = this.OnShowLiBao;
                    this.btnHaoHuaLiBao.AddComponent<UIEventListener>().onClick = this.OnShowLiBao;
                }
                this.btnRotary.SetActive(true);
                this.btnRotary.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
                // HaoHua takes the XinShou slot, so whichever gift button is active appears in the
                // same place.
                this.btnHaoHuaLiBao.transform.localPosition = this.btnXinShouLiBao.transform.localPosition;
            }
            else
            {
                this.btnRotary.SetActive(false);
                this.btnXinShouLiBao.SetActive(false);
                this.btnHaoHuaLiBao.SetActive(false);
            }

            this.btnHHLiBao.SetActive(false);
            this.btnJXLiBao.SetActive(false);
            // The ZJ button follows the same IsDropGift gate as the gift buttons above.
            if (GiftManager.Instance.IsDropGift())
            {
                btnZJLiBao.SetActive(true);
                btnZJLiBao.AddComponent<UIEventListener>().onClick = this.OnHuoDong;
            }
            else
            {
                btnZJLiBao.SetActive(false);
            }
            this.btnCZLiBao.SetActive(false);

            this.labKuGou.SetActive(false);

            // Palette for danmu lines; showDanMuChat picks one entry at random for each line.
            chatColor.Add(Color.white);
            chatColor.Add(Color.blue);
            chatColor.Add(Color.red);
            chatColor.Add(Color.green);
            chatColor.Add(Color.yellow);
            
        }

        public override void OnStart()
        {


            // Must be set before GetAllNotice, which schedules its next run with this interval.
            noticeIntavel = NetManager.Instance.NOTICE_TIME_INTVAL;

            // Starts the notice poll, which reschedules itself.
            this.GetAllNotice();
            // Collapses the ticker to zero height; the first chat message scales it open.
            this.chatContent.transform.localScale = new Vector3(1f, 0f, 1f);

            if (this.isShowDanMu)
            {
               // Danmu starts one second after OnStart and then repeats every second.
               this.Invoke("showDanMuChat", 1f);
            }

            // Mirrored by the unsubscribe in OnClose.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
        }

        /// <summary>
        /// Casts the current scene to HomeScene; the cast throws InvalidCastException if this
        /// window is shown in another scene.
        /// </summary>
        private void OnShowVIPWin(GameObject button)
        {
            HomeScene homeScene = (HomeScene)BrateLix.Scene.SceneManager.Instance.CurrentSence;
            homeScene.OnShowVIPWin();
        }
        /// <summary>
        /// Opens the ticker over 0.5s, and hidenMessage closes it 5s later. Cancelling both pending
        /// calls first lets a new message restart the 5s window instead of adding a second timer.
        /// Example: messages at t=0 and t=3 keep the ticker open until t=8.
        /// </summary>
        private void ShowMessage()
        {
            this.CancelInvoke("ShowMessage");
            // Only the open tween is guarded; the close timer is scheduled either way.
            if (this.chatContent != null)
            {
                TweenScale.Begin(this.chatContent.gameObject, 0.5f, new Vector3(1f, 1f, 1f));
            }
            this.CancelInvoke("hidenMessage");
            this.Invoke("hidenMessage", 5f);
        }
        /// <summary>
        /// Reschedules ShowMessage, so the ticker reopens every 60s with the last message text
        /// until the window closes.
        /// </summary>
        private void hidenMessage()
        {
            TweenScale.Begin(this.chatContent.gameObject, 0.5f, new Vector3(1f, 0f, 1f));
            this.Invoke("ShowMessage", 60f);
        }

        /// <summary>
        /// Requests notices and schedules itself again after noticeIntavel seconds; cancelling
        /// first keeps a single pending call when OnReceiveServerData also calls it.
        /// </summary>
        public void GetAllNotice()
        {
            this.CancelInvoke("GetAllNotice");
            NoticeManager.Instance.GetAllNotice();
            this.Invoke("GetAllNotice", this.noticeIntavel);
        }

        /// <summary>
        /// 显示聊天窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowChatWin(GameObject button)
        {
            if (this.ShowChatWinDelegate != null)
                this.ShowChatWinDelegate();
        }
        /// <summary>
        /// 显示邮件窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowMailWin(GameObject button)
        {
            if (this.ShowMailWinDelegate != null)
                this.ShowMailWinDelegate();
        }
        /// <summary>
        /// 显示每日签到
        /// </summary>
        /// <param name="button"></param>
        private void OnShowDialyCheckWin(GameObject button)
        {
            if (this.ShowDialyCheckDelegate != null)
                this.ShowDialyCheckDelegate();
        }
        /// <summary>
        /// 显示好友窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowFriendWin(GameObject button)
        {
            if (this.ShowFriendDelegate != null)
                this.ShowFriendDelegate();
        }

        /// <summary>
        /// Dispatches on go.name, not on which field the listener was added to, and names not
        /// listed do nothing. Only the HH and JX cases set guIWindow and dropKey, so the drop setup
        /// after the switch runs only for them.
        /// </summary>
        private void OnHuoDong(GameObject go)
        {
            GameObject guIWindow = null;
            int dropKey = 0;

            switch (go.name)
            {
                case "btnHuoDongLiBao":
                    {
                        //活动礼包
                        HUDManager.Instance.ShowLoading(false);
                        // Shows the loading indicator before the gift request.
                        GiftManager.Instance.GetGift();
                    }
                    break;
                case "btnHHLiBao":
                    {
                        guIWindow = BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("DropHaoHua");
                        dropKey = 10003;
                    }
                    break;
                case "btnJXLiBao":
                    {
                        guIWindow = BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("DropJinXuan");
                        dropKey = 10002;
                    }
                    break;
                case "btnZJLiBao":
                    {
                        BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("DOverZJ");
                    }
                    break;
                case "btnCZLiBao":
                    {
                        ShopManager.Instance.ShowLiBaoWin(5, "DropChaoZhi");
                    }
                    break;
                case "btnRotary":
                    {
						BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("DRotary");
                    }
                    break;
                case "btnCash":
                    {
                        //充值
                        (BrateLix.Scene.SceneManager.Instance.CurrentSence as HomeScene).OnShowChongZhiWin();
                    }
                    break;
                case "btnAdvice":
                    {
                        //意见反馈
                        BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("AdviceWind");
                    }
                    break;
                case "btnRank":
                    {
                        //战力排行
                        HomeScene homeScene = (HomeScene)BrateLix.Scene.SceneManager.Instance.CurrentSence;
						homeScene.ShowFightRank();
                    }
                    break;
            }

            // Builds the list of item ids from the drop config, registers a local drop with them,
            // stores the returned key as a string and shows the box. Example: items with ids 5 and
            // 8 give the list [5, 8].
            if (guIWindow != null)
            {
                DropVO dropVO = DropUtils.GetDropVO(dropKey);
                DropBoxWindow dropBoxWindow = guIWindow.GetComponent<DropBoxWindow>();

                List<int> list = new List<int>();
                foreach (ItemVO item in dropVO.items)
                {
                    list.Add(item.id);
                }

				DropVO dropVO2 = dropVO;
				// MakeLocalDrop takes the drop key and item ids; its returned int becomes
				// serverKey.
				int serverKey = BrateLix.Local.LocalManager.Instance.MakeLocalDrop(dropKey, list);
                dropVO2.serverKey = serverKey.ToString();
                dropBoxWindow.Show(dropVO);
            }
        }


        /// <summary>
        /// Every name other than btnXinShouLiBao, including btnHaoHuaLiBao, opens shop gift window
        /// type 2.
        /// </summary>
        private void OnShowLiBao(GameObject button)
        {
            if (button.name == "btnXinShouLiBao")
            {
                BrateLix.Scene.Shop.ShopManager.Instance.ShowLiBaoWin(1, "XinShowLiBao");
            }
            else
            {
                BrateLix.Scene.Shop.ShopManager.Instance.ShowLiBaoWin(2, "HaoHuaLiBao");
            }
        }

        /// <summary>
        /// 显示商店窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowShopWin(GameObject button)
        {
            if (this.ShowShopWinDelegate != null)
                this.ShowShopWinDelegate();
        }
        /// <summary>
        /// 显示竞技场窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowArenaWin(GameObject button)
        {
            if (this.ShowArenaWinDelegate != null)
                this.ShowArenaWinDelegate();
        }
        /// <summary>
        /// 显示任务窗口
        /// </summary>
        /// <param name="button"></param>
        private void OnShowTaskWin(GameObject button)
        {
            if (this.ShowTaskWinDelegate != null)
                this.ShowTaskWinDelegate();
        }
        /// <summary>
        /// 显示挑战
        /// </summary>
        /// <param name="button"></param>
        private void OnShowChallengeWin(GameObject button)
        {
            if (this.ShowChallengeWinDelegate != null)
                this.ShowChallengeWinDelegate();
        }

        /// <summary>
        /// ShowWindow is the BaseWindow member, not the scene one used elsewhere.
        /// </summary>
        private void SettingHandler(GameObject go)
        {
            ShowWindow("SettingWindow");
        }

        /// <summary>
        /// Each message is stored in chatVoList for the danmu. On the ticker path, type 1 shows the
        /// nickname, then a [VIPn] tag if vip &gt; 0, then the content; type 0 shows only the
        /// content. Other types keep the previous text but still open the ticker. Example: vip 2
        /// gives the tag [VIP2].
        /// </summary>
        public void OnReciveChatMessage(ChatVo chatVo)
        {
            this.chatVoList.Add(chatVo);
            if (!isShowDanMu)
            {
                if (chatVo.type == 1)
                {
                    if (chatVo.vip > 0)
                    {
                        this.labMessageList.text = "[4fe6f7]" + chatVo.nickname + "[-]" + "[ffff00][VIP" + chatVo.vip + "][-]" + ":" + chatVo.content;
                    }
                    else
                    {
                        this.labMessageList.text = "[4fe6f7]" + chatVo.nickname + "[-]" + ":" + chatVo.content;
                    }
                }
                else if (chatVo.type == 0)
                {
                    this.labMessageList.text = chatVo.content;
                }
                this.ShowMessage();

            }
        }


        /// <summary>
        /// Chat history that showDanMuChat samples from.
        /// </summary>
        private List<ChatVo> chatVoList = new List<ChatVo>();

        private List<Color> chatColor = new List<Color>();

        /// <summary>
        /// Range with int arguments excludes the upper bound, so with Count 3 the index is 0, 1 or
        /// 2. The loop reschedules itself even when the list is empty, so it keeps polling until
        /// OnClose cancels it.
        /// </summary>
        private void showDanMuChat()
        {
            if (chatVoList.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, this.chatVoList.Count);
                ChatVo chatVo = chatVoList[index];
                DanMuContent.Add(chatVo.content, chatColor[UnityEngine.Random.Range(0, chatColor.Count)]);
            }
            this.Invoke("showDanMuChat", 1f);
        }

        /// <summary>
        /// Every server command refreshes notices; only cmd 30007 re-checks the gift buttons, and
        /// unlike Initialize it only switches to HaoHua and adds no listener.
        /// </summary>
        private void OnReceiveServerData(int cmd, BrateLix.Net.Command.BaseCommand data) {
            switch (cmd) {
                case 30007:
                    if (RoleManager.Instance.roleBaseInfo.xslb == 1) {
                        this.btnXinShouLiBao.SetActive(false);
                        this.btnHaoHuaLiBao.SetActive(true);
                    }
                    this.btnHaoHuaLiBao.transform.localPosition = this.btnXinShouLiBao.transform.localPosition;
                    break;
            }
            // GetAllNotice cancels the pending poll, so each server message also restarts the
            // notice interval.
            this.GetAllNotice();
        }
        /// <summary>
        /// 判读功能解锁
        /// </summary>
        /// <param name="funcitonLockVO"></param>
        /// <param name="level"></param>
        public void CheckFunctionLock(FuncitonLockVO funcitonLockVO, int level)
        {
            string strLevel = LanguageManager.Instance.GetValueByKey("OPEN_LEVEL");
            strLevel = strLevel.Replace("#", level.ToString());
            GameObject button = null;
            string keyTitle = string.Empty;
            string resTitle = string.Empty;
            // Maps function ids 7 and 9 to 14 to HUD buttons; any other id leaves button null and
            // changes nothing. Only ids 12 and 13 also swap the background sprite.
            switch (funcitonLockVO.id)
            {
                case 7:
                    button = this.btnFriend;
                    keyTitle = LanguageManager.Instance.GetValueByKey("HOME_TILE_FRIEND");
                    break;
                case 9:
                    button = this.btnTask;
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_63");
                    break;
                case 10:
                    button = this.btnMail;
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_64");
                    break;
                case 11:
                    button = this.btnDialyCheck;
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_65");
                    break;
                case 12:
                    button = this.btnArena;
                    resTitle = "homeibt02_01";
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_66");
                    break;
                case 13:
                    button = this.btnUChallenge;
                    resTitle = "homeibt02_02";
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_67");
                    break;
                case 14:
                    button = this.btnShop;
                    keyTitle = LanguageManager.Instance.GetValueByKey("LABLE_68");
                    break;
            }
            if (button != null)
            {
                // The open state sets the open gradient and title, activates the button and
                // enables its collider and UIButton, so it receives clicks again.
                if (funcitonLockVO.isOpen)
                {
                    UILabel labelBtn = button.transform.FindChild("Label").GetComponent<UILabel>();
                    labelBtn.gradientTop = new Color(1.0f, 0.90196078431372549019607843137255f, 0.75294117647058823529411764705882f);
                    labelBtn.gradientBottom = new Color(1.0f, 0.64313725490196078431372549019608f, 0.10980392156862745098039215686275f);
                    button.transform.FindChild("Label").GetComponent<UILabel>().text = keyTitle;
                    button.SetActive(true);
                    if (resTitle != string.Empty)
                    {
                        button.transform.FindChild("Background").GetComponent<UISprite>().spriteName = resTitle;
                    }
                    button.GetComponent<BoxCollider>().enabled = true;
                    button.GetComponent<UIButton>().enabled = true;
                }
                else
                {
                    // The locked state keeps the button's current active state and disables its
                    // collider and UIButton, so clicks stop while the greyed label stays visible.
                    button.transform.FindChild("Label").GetComponent<UILabel>().text = keyTitle;
                    UILabel labelBtn = button.transform.FindChild("Label").GetComponent<UILabel>();
                    labelBtn.gradientTop = new Color(0.86666666666666666666666666666667f, 0.87450980392156862745098039215686f, 0.88627450980392156862745098039216f);
                    labelBtn.gradientBottom = new Color(0.42745098039215686274509803921569f, 0.42745098039215686274509803921569f, 0.42745098039215686274509803921569f);
                    if (resTitle != string.Empty)
                    {
                        // The dis_ prefix marks the locked sprite; ShowOpenFunctionEffect1 strips
                        // it to preview the open look.
                        button.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "dis_" + resTitle;
                    }
                    button.GetComponent<BoxCollider>().enabled = false;
                    button.GetComponent<UIButton>().enabled = false;
                }
            }
        }

        /// <summary>
        /// 调整右上按钮位置
        /// </summary>
        public void ResetPosition()
        {

            // activeInHierarchy counts a button only if its parents are active too. Example: three
            // active top buttons put the table at x = -300.
            int count = 0;
            foreach (GameObject item in topbuttons)
            {
                if (item.activeInHierarchy)
                {
                    count += 1;
                }
            }

            Vector3 pos = this.topbuttonsContent.transform.localPosition;
            pos.x = -100 * count;

            this.topbuttonsContent.transform.localPosition = pos;

            count = 0;
            foreach (GameObject item in leftbuttons)
            {
                if (item.activeInHierarchy)
                {
                    count += 1;
                }
            }
        }

        /// <summary>
        /// 开启新功能
        /// </summary>
        /// <param name="id"></param>
        public void OpenNewFunction(int id)
        {
            // Clears the previous run's targets so that objects from an earlier id are not
            // animated again.
            button = null;
            homeSceneGo = null;
            homeSceneGo2 = null;
            homeObjectTitle = null;



            //按钮 
            HomeScene homeScene = (HomeScene)BrateLix.Scene.SceneManager.Instance.CurrentSence;

            this.openFunctionId = id;
            // Scene ids 1 to 6, 8, 16 and 17 move the scene to an object and set a title key; HUD
            // ids 7 and 9 to 15 pick a button; any other id leaves both null and nothing animates.
            switch (id)
            {
                case 1:
                    homeSceneGo = homeScene.MoveTo("wangge01");
                    this.keyTitle = "HOME_TILE_WEAPON_PART";
                    break;
                case 2:
                    homeSceneGo = homeScene.MoveTo("zuozi01");
                    homeSceneGo2 = GameObject.Find("gongzuotai01");
                    this.keyTitle = "HOME_TILE_EQUIP_POLISH";
                    break;
                case 3:
                    homeSceneGo = homeScene.MoveTo("ditu01");
                    this.keyTitle = "HOME_TILE_MAP";
                    break;
                case 16:
                    homeSceneGo = homeScene.MoveTo("shubao01");
                    this.keyTitle = "HOME_TILE_BACKPACK";
                    break;
                case 4:
                    homeSceneGo = homeScene.MoveTo("zuozi02");
                    homeSceneGo2 = GameObject.Find("diannao02");
                    this.keyTitle = "HOME_TILE_BET";
                    break;
                case 5:
                    homeSceneGo = homeScene.MoveTo("qiangba");
                    this.keyTitle = "HOME_TILE_SKILL";
                    break;
                case 6:
                    homeSceneGo = homeScene.MoveTo("shadai01");
                    this.keyTitle = "HOME_TILE_UPPOWER";
                    break;
                case 8:
                    homeSceneGo = homeScene.MoveTo("jiazi01");
                    this.keyTitle = "HOME_TILE_MATERIAL";
                    break;
                case 17:
                    homeSceneGo = homeScene.MoveTo("daojuxiangzi");
                    this.keyTitle = "HOME_TILE_STREN";
                    break;

                case 7:
                    this.button = this.btnFriend;
                    break;
                case 9:
                    this.button = this.btnTask;
                    break;
                case 10:
                    this.button = this.btnMail;
                    break;
                case 11:
                    this.button = this.btnDialyCheck;
                    break;
                case 12:
                    this.button = this.btnArena;
                    break;
                case 13:
                    this.button = this.btnUChallenge;
                    break;
                case 14:
                    this.button = this.btnShop;
                    break;
                case 15:
                    this.button = this.btnXinShouLiBao;
                    break;
            }
            if (this.button != null)
            {
                // Removes any earlier effect before a new one is added, so only one exists for a
                // button unlock.
                if (this.effectGo != null)
                {
                    GameObject.Destroy(this.effectGo);
                }
                // Moves the scene to the same target as id 3 before the button animation plays.
                homeScene.MoveTo("ditu01");
                this.effectGo = AddUIEffect("uijiesuo");
                ShowOpenFunctionEffect1();
            }


            //主界面
            if (homeSceneGo != null)
            {
                // A scene unlock goes through steps 3 and 4; a button unlock goes through steps 1
                // and 2. Both end in FunctionOpenEffectEnd.
                this.effectGo = AddUIEffect("uijiesuo");
                ShowOpenFunctionEffect3();
            }

        }

        /// <summary>
        /// Scene path, step 1. The title rises 50 units and fades out over 0.6s while the object
        /// tints red over 1s. After 1s, step 2 runs.
        /// </summary>
        private void ShowOpenFunctionEffect3()
        {
            //按钮 
            HomeScene homeScene = (HomeScene)BrateLix.Scene.SceneManager.Instance.CurrentSence;
            // keyTitle must be a key in titleList, or this lookup fails.
            homeObjectTitle = homeScene.titleList[this.keyTitle];
            newTitle = LanguageManager.Instance.GetValueByKey(this.keyTitle);
            Vector3 pos = homeObjectTitle.txtTitle.transform.localPosition;
            pos.y = pos.y + 50;
            TweenPosition.Begin(homeObjectTitle.txtTitle.gameObject, 0.6f, pos);
            TweenAlpha.Begin(homeObjectTitle.txtTitle.gameObject, 0.6f, 0f);

            TweenColor.Begin(homeSceneGo, 1.0f, Color.red);
            if (homeSceneGo2 != null)
            {
                TweenColor.Begin(homeSceneGo2, 1.0f, Color.red);
            }
            // Step 4 starts once the 1s red tint has finished.
            this.Invoke("ShowOpenFunctionEffect4", 1.0f);
        }
        /// <summary>
        /// Scene path, step 2: reverses step 3 by putting the new text in while it is invisible,
        /// moving it back down 50 units, fading it in and tinting back to white. It ends in
        /// FunctionOpenEffectEnd with tempButton null, so no lock state changes.
        /// </summary>
        private void ShowOpenFunctionEffect4()
        {
            homeObjectTitle.txtTitle.text = newTitle;
            Vector3 pos = homeObjectTitle.txtTitle.transform.localPosition;
            pos.y = pos.y - 50;
            TweenPosition.Begin(homeObjectTitle.txtTitle.gameObject, 0.6f, pos);
            TweenAlpha.Begin(homeObjectTitle.txtTitle.gameObject, 0.6f, 1f);

            TweenColor.Begin(homeSceneGo, 1.0f, Color.white);
            if (homeSceneGo2 != null)
            {
                TweenColor.Begin(homeSceneGo2, 1.0f, Color.white);
            }

            this.Invoke("FunctionOpenEffectEnd", 1.0f);
        }
        /// <summary>
        /// Button path, step 1: clones the button under the same parent and restyles it as open. It
        /// starts at the origin with zero scale and grows to 1.2x over 0.5s; step 2 runs 1.5s after
        /// the start, so the clone holds at 1.2x for 1s.
        /// </summary>
        private void ShowOpenFunctionEffect1()
        {
            tempButton = GameObject.Instantiate(button) as GameObject;
            tempButton.transform.parent = button.transform.parent;
            UILabel labelBtn = tempButton.transform.FindChild("Label").GetComponent<UILabel>();
            labelBtn.gradientTop = new Color(1.0f, 0.90196078431372549019607843137255f, 0.75294117647058823529411764705882f);
            labelBtn.gradientBottom = new Color(1.0f, 0.64313725490196078431372549019608f, 0.10980392156862745098039215686275f);
            UISprite btnBg = tempButton.transform.FindChild("Background").GetComponent<UISprite>();
            btnBg.spriteName = btnBg.spriteName.Replace("dis_", string.Empty);
            // Places the clone at the world origin, while step 2 tweens its local position.
            tempButton.transform.position = Vector3.zero;
            tempButton.transform.localScale = Vector3.zero;
            TweenScale.Begin(tempButton, 0.5f, Vector3.one * 1.2f);
            this.Invoke("ShowOpenFunctionEffect2", 1.5f);
        }
        /// <summary>
        /// Button path, step 2: the clone shares the original's parent, so tweening to
        /// button.localPosition lands it on the real button as it shrinks to scale 1.
        /// </summary>
        private void ShowOpenFunctionEffect2()
        {
            float time = 0.5f;
            TweenPosition.Begin(tempButton, time, this.button.transform.localPosition);
            TweenScale.Begin(tempButton, time, Vector3.one);
            // The end step is timed to the 0.5s tweens.
            this.Invoke("FunctionOpenEffectEnd", time);
        }
        /// <summary>
        /// Destroys the effect. For a button unlock it also removes the clone, marks the VO open
        /// and reapplies CheckFunctionLock, so the real button takes the open style just previewed;
        /// ShowFunctionOpenEffect is called on both paths.
        /// </summary>
        private void FunctionOpenEffectEnd()
        {
            if (this.effectGo != null)
            {
                GameObject.Destroy(this.effectGo);
                this.effectGo = null;
            }
            if (tempButton != null)
            {
                GameObject.Destroy(tempButton);
                FuncitonLockVO functionLockVO = OpenFunctionManager.Instance.GetFuncitonLockVO(this.openFunctionId);
                functionLockVO.isOpen = true;
                CheckFunctionLock(functionLockVO, functionLockVO.level);
                this.tempButton = null;
            }
            OpenFunctionManager.Instance.ShowFunctionOpenEffect();
        }

        public override void OnClose(GameObject button)
        {
            // Unhooks both events and stops the notice, danmu and ticker loops before base.OnClose
            // runs.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            ChatManager.Instance.OnReciveChatMessageDelegateEvent -= OnReciveChatMessage;
            this.CancelInvoke("GetAllNotice");
            this.CancelInvoke("showDanMuChat");
            this.CancelInvoke("ShowMessage");
            this.CancelInvoke("hidenMessage");
            base.OnClose(button);
        }
    }
}
