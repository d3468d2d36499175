/*
 * Runs a six-card draw window. Cards are filled from one drop table entry, flown in from
 * off-screen into two rows of three, turned face down, gathered and spread out again, and only
 * then can one be picked. Picking a card chooses the won item locally, swaps card contents so the
 * picked card shows it, and reports it to the server with price 0; the server reply uncovers the
 * other cards. The pay button then reports items 1 to 5 of the table with the table price after a
 * payment check, and the reply to that closes the window. The fields code, isclickBuy and index
 * carry state between the click, the submit and the reply.
 */
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.LocalData;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DRemakeWindow : BaseWindow
    {
        /// <summary>
        /// Drop code from LocalManager.MakeLocalDrop, set by a card click or by the pay button and
        /// read later by SubmitHandler; whichever ran last decides what is sent.
        /// </summary>
        private string code = string.Empty;
        public UILabel labTips;
        // 支付按钮
        public GameObject btnPay;
        // 关闭按钮
        public GameObject btnClose;
        // 卡牌
        public List<Transform> cardGoItems;
        /// <summary>
        /// labPay and labGet are alternatives: OnStart shows exactly one of them, depending on
        /// GiftManager.ShowButton.
        /// </summary>
        public GameObject labPay;
        public GameObject labGet;
        public GameObject qinahuacg_cg;
        private DropVO dropItem;
        /// <summary>
        /// Horizontal spacing between card slots; with 160 the three columns sit at x -160, 0 and
        /// 160.
        /// </summary>
        private float cardX = 160;
        /// <summary>
        /// Set by the first card click and never cleared here, so only one card can be picked in
        /// this window.
        /// </summary>
        private bool isclick;
        /// <summary>
        /// True once the pay button is pressed; it makes SubmitHandler send the real price and
        /// makes the server reply close the window instead of uncovering cards.
        /// </summary>
        private bool isclickBuy;
        /// <summary>
        /// Card slot the player clicked, parsed from the card's name; the uncovering after the
        /// server reply skips this slot.
        /// </summary>
        private int index;
        /// <summary>
        /// Cursor for the fly-in animation chain; ShowCardAnimator1 advances it and resets it to 0
        /// when done, and ShowCardAnimator3 reuses it as its layout counter.
        /// </summary>
        private int curCardIndex;
        // 许愿池表
        private const int dropId =
            10006;

        public override void OnStart()
        {
            // 获取数据
            dropItem = DropUtils.GetDropVO(dropId, 11, 5);
            // Both buttons stay hidden until the intro animation ends (close) or a card is picked
            // (pay); OnClickCard checks btnClose to know the intro is over.
            btnPay.SetActive(false);
            btnClose.SetActive(false);
            btnPay.AddComponent<UIEventListener>().onClick = OnClickHandler;
            btnClose.AddComponent<UIEventListener>().onClick = OnClickHandler;
            // The handler stays attached until OnClose removes it.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();

            if (qinahuacg_cg != null)
            {
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);
            }

            if (SDK.Reference.GiftManager.Instance.ShowButton())
            {
                labGet.SetActive(false);
                labPay.SetActive(true);
            }
            else
            {
                labGet.SetActive(true);
                labPay.SetActive(false);
            }
            // InitUI also starts the intro animation chain, so it runs last, after the buttons are
            // hidden and the labels chosen.
            InitUI();
        }

        /// <summary>
        /// Dispatches on the clicked object's name, so the button objects must be named btnPay and
        /// btnClose exactly.
        /// </summary>
        public void OnClickHandler(GameObject go)
        {
            switch (go.name)
            {
                case "btnPay":
                    // 支付
                    isclickBuy = true;
                    // 支付时
                    List<int> items = new List<int>();
                    // Collects the ids of items 1 to 5, five entries; item 0 is left out. For a
                    // table holding items A to F this sends B, C, D, E and F.
                    for (int i = 1; i < 6; i++)
                    {
                        items.Add(dropItem.items[i].id);
                    }
                    // Overwrites the code from the card click, so the paid submit carries these
                    // five items.
                    code = LocalManager.Instance.MakeLocalDrop(dropId, items).ToString();
                    SDK.UMeng.AnalysisManager.Instance.Pay(dropItem.price);
                    // SubmitHandler runs as the payment check callback, after isclickBuy was set
                    // above, so the price it sends is dropItem.price.
                    SceneManager.Instance.CurrentSence.PayMentCheck(dropItem.payid, SubmitHandler);
                    break;
                case "btnClose":
                    // 支付关闭
                    tClose();
                    break;
            }
        }

        /// <summary>
        /// Builds the CMD_30005 request from the current code; the price is chosen by isclickBuy at
        /// send time, 0 for the card pick and the table price for the pay path.
        /// </summary>
        private void SubmitHandler()
        {
            CCMD30005 cmd = new CCMD30005();
            cmd.code = code;
            if (isclickBuy)
            {
                cmd.price = dropItem.price.ToString();
            }
            else
            {
                cmd.price = "0";
            }
            SendDataToServer(NetCommand.CMD_30005, cmd);
        }

        // 抽奖之后的回调
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            // The free card submit and the paid submit both reply with CMD_30005; isclickBuy tells
            // them apart.
            switch (cmd)
            {
                case NetCommand.CMD_30005:
                    // The success tip appears only when the reply lists goods; the rest of the
                    // handling runs either way.
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("GET_AWARD_SUCCESS"));
                    }

                    if (isclickBuy)
                    {
                        tClose();
                    }
                    else
                    {
                        // Uncovers the other five slots without showing their got label, since the
                        // picked slot was already opened in OnClickCard; this loop expects six
                        // entries in cardGoItems.
                        for (int i = 0; i < 6; i++)
                        {
                            if (i != index)
                            {
                                JustOpen(cardGoItems[i], false);
                            }
                        }
                    }
                    break;
            }
        }

        private void OnClickCard(GameObject go)
        {
            // Ignores clicks after the first pick and before the intro has finished, since
            // btnClose only becomes active at the end of ShowCardAnimator3.
            if (isclick || !btnClose.activeInHierarchy)
            {
                return;
            }
            // work is the index of the item actually won. Random.Range(1,10000) gives 1 to 9999,
            // so values above 7000 (2999 of 9999, about 30%) choose a random item over the whole
            // list; otherwise item 0 is won.
            int work = 0;
            if (UnityEngine.Random.Range(1,10000) > 7000)
            {
                work = UnityEngine.Random.Range(0,dropItem.items.Count);
                
            }
            
            isclick = true;
            // Reads the fifth character of the card's name as its slot number, so card names must
            // carry a single digit at that position.
            index = int.Parse(go.name.Substring(4, 1));
            // Swap example: clicking slot 3 with work 1 opens slot 3 showing item 1, while slot 1
            // takes item 3 and stays face down until the reply uncovers it. If the click lands on
            // the won slot, that card just opens.
            if (index != work)
            {
                ChanageUI(cardGoItems[index], dropItem.items[work], true);
                ChanageUI(cardGoItems[work], dropItem.items[index], false);
            }
            else
            {
                JustOpen(cardGoItems[work], true);
            }

            // Reports only the won item; SubmitHandler sends it with price 0 because isclickBuy is
            // still false here, the pay button having been hidden until now.
            List<int> items = new List<int>();
            items.Add(dropItem.items[work].id);
            code = LocalManager.Instance.MakeLocalDrop(dropId, items).ToString();
            SubmitHandler();

            // 现金版显示文字
            if (SDK.Reference.GiftManager.Instance.ShowPrice())
            {
                labTips.text = dropItem.msg2;
            }
            else
            {
                labTips.text = string.Empty;
            }
            
            
            // The pay button becomes available only after a pick.
            btnPay.SetActive(true);
        }
        
        /// <summary>
        /// Rewrites a card's icon, name label and stars to show vo; with isopen it also shows the
        /// got label and hides the card back, and with isopen false the back is left as it is.
        /// </summary>
        private void ChanageUI(Transform trans,ItemVO vo,bool isopen)
        {
            UITexture icon = trans.FindChild("goods").GetComponent<UITexture>();
            UILabel label = trans.FindChild("labGet").GetComponent<UILabel>();
            GameObject go;
            if (isopen)
            {
                label.gameObject.SetActive(true);
                go = trans.FindChild("bg").gameObject;
                go.SetActive(false);
            }
            icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(vo.icon);
            label = trans.FindChild("Label").GetComponent<UILabel>();
            label.text = vo.name + "x" + vo.num;
            GameObject star = trans.FindChild("star").gameObject;
            star.SetActive(false);
            // The star group shows only for star > 0, and children star1 to star5 are lit up to
            // vo.star; for example star 3 lights star1 to star3 and hides star4 and star5.
            if (vo.star > 0)
            {
                star.SetActive(true);
                for (int j = 1; j < 6; j++)
                {
                    if (j <= vo.star)
                    {
                        star.transform.FindChild("star" + j).gameObject.SetActive(true);
                    }
                    else
                    {
                        star.transform.FindChild("star" + j).gameObject.SetActive(false);
                    }
                }
            }
        }
        

        /// <summary>
        /// Hides the card back so its current contents show; the got label is shown only for the
        /// picked card, where isopen is true.
        /// </summary>
        private void JustOpen(Transform trans, bool isopen)
        {
            UILabel label = trans.FindChild("labGet").GetComponent<UILabel>();
            if (isopen)
            {
                label.gameObject.SetActive(true);
            }
            GameObject go = trans.FindChild("bg").gameObject;
            go.SetActive(false);
        }

        /// <summary>
        /// Fills each card slot from the item at the same index, hides got labels and backs, parks
        /// the card one screen width to the left at triple scale, then starts the fly-in.
        /// </summary>
        private void InitUI()
        {
            labTips.text = dropItem.msg1;
            UITexture icon = null;
            UILabel label = null;
            ItemVO vo = null;
            for (int i = 0; i < cardGoItems.Count; i++)
            {
                vo = dropItem.items[i];
                Transform trans = cardGoItems[i];
                // 修改物品
                icon = trans.FindChild("goods").GetComponent<UITexture>();
                label = trans.FindChild("labGet").GetComponent<UILabel>();
                label.gameObject.SetActive(false);

                label = cardGoItems[i].FindChild("Label").GetComponent<UILabel>();
                label.text = vo.name + "x" + vo.num;
                icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(vo.icon);
                // Click handlers are attached here, but OnClickCard still rejects clicks until the
                // intro ends.
                trans.gameObject.AddComponent<UIEventListener>().onClick = OnClickCard;
                trans.FindChild("bg").gameObject.SetActive(false);
                // Uses the screen resolution width as an off-screen distance in local units.
                trans.localPosition = new Vector3(-Screen.currentResolution.width, 0, 0);
                trans.localScale = Vector3.one*3;

                // 修改星星
                GameObject star = cardGoItems[i].FindChild("star").gameObject;
                star.SetActive(false);
                if (vo.star > 0)
                {
                    star.SetActive(true);
                    for (int j = 1; j < 6; j++)
                    {
                        if (j <= vo.star)
                        {
                            star.transform.FindChild("star" + j).gameObject.SetActive(true);
                        }
                        else
                        {
                            star.transform.FindChild("star" + j).gameObject.SetActive(false);
                        }
                    }
                }
            }
            ShowCardAnimator1();
        }

        /// <summary>
        /// Flies one card per call into its slot, rescheduling itself every 0.2 s while each tween
        /// lasts 0.5 s, so several cards move at once. Slots 0 to 2 go to y 88 and slots 3 to 5 to
        /// y -97, each row at x -160, 0 and 160; for example slot 4 goes to (-160 + 1*160, -97) =
        /// (0, -97). Invoke calls by method name, so renaming any ShowCardAnimator method breaks
        /// the chain without a compile error.
        /// </summary>
        private void ShowCardAnimator1()
        {
            if (curCardIndex < cardGoItems.Count)
            {
                Transform trans = cardGoItems[curCardIndex];
                Vector3 to = new Vector3(-cardX+curCardIndex*cardX,88,0);
                if (curCardIndex > 2)
                {
                    to.x = -cardX + (curCardIndex -3) * cardX;
                    to.y = -97;
                }
                TweenPosition.Begin(trans.gameObject,0.5f,to);
                TweenScale.Begin(trans.gameObject, 0.5f,new Vector3(1.3f,1.3f,1.3f));
                Invoke("ShowCardAnimator1", 0.2f);
                curCardIndex++;
            }
            else
            {
                // Resets the cursor and waits 1 s, after the last tweens, before the next phase.
                curCardIndex = 0;
                Invoke("ShowCardAnimator2", 1f);
            }
        }

        /// <summary>
        /// Turns every card face down and pulls them all to the center in 0.3 s, then schedules the
        /// spread after 0.6 s.
        /// </summary>
        private void ShowCardAnimator2()
        {
            for (int i = 0; i < cardGoItems.Count; i++)
            {
                Transform trans = cardGoItems[i];
                trans.FindChild("bg").gameObject.SetActive(true);
                TweenPosition.Begin(trans.gameObject,0.3f,Vector3.zero);
            }
            Invoke("ShowCardAnimator3", 0.6f);
        }

        /// <summary>
        /// Puts all cards back into the same slots as ShowCardAnimator1 within 0.1 s, then shows
        /// the close button, which is the signal OnClickCard waits for.
        /// </summary>
        private void ShowCardAnimator3()
        {
            curCardIndex = 0;
            for (int i = 0; i < cardGoItems.Count; i++)
            {
                Transform trans = cardGoItems[i];
                Vector3 to = new Vector3(-cardX + curCardIndex * cardX, 88, 0);
                if (curCardIndex > 2)
                {
                    to.x = -cardX + (curCardIndex - 3) * cardX;
                    to.y = -97;
                }
                TweenPosition.Begin(trans.gameObject, 0.1f, to);
                curCardIndex++;
            }
            btnClose.SetActive(true);
        }

        /// <summary>
        /// Used by both the close button and the reply to a paid submit; it shows the fight over
        /// panel and calls StopAllAI(false) before closing.
        /// </summary>
        private void tClose()
        {
            FuBenEndTimerWin.Instance.ShowFightOverPanel();
            SceneManager.Instance.CurrentSence.StopAllAI(false);
            Close();
        }

        /// <summary>
        /// Removes the server-data handler added in OnStart before the base close.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
    }
}
