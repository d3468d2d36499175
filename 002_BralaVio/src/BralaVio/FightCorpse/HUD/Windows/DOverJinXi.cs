/*
 * Shows the end-of-fight drop offers one at a time, taking each from
 * SceneManager.Instance.overDropList, and claims each one through server command 30005. OnStart
 * first subscribes to network data and registers ResetScale and tClose, then calls Show. Show
 * removes the head of the list and fills the panel from it. The claim button runs GetHandler,
 * which may go through a payment check before SubmitHandler sends the claim. Each 30005 reply
 * counts one claim, then either calls Show for the next offer or closes the window once count
 * claims are reached. DOverDelegate is a shared multicast hook that the window uses to scale
 * itself back into view, and OnClose undoes every registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BrateLix.Scene;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Audio;
using BrateLix.Scene.VO.Skill;
using BrateLix.HUD;
using BrateLix.Net;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Configs;
using BrateLix.Resources;
using BrateLix.Scene.Skill;
using BrateLix.Local;
using BrateLix.Scene.VO.BackPack;
using SDK.UMeng;
using SDK.Reference;
using BralaVio.FightCorpse.Scene.State;
using BralaVio.FightCorpse.Scene.NewStep;
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The claim counter getCount, the fixed total count and the isSubmit flag together decide
    /// which layout Show uses and when the window closes.
    /// </summary>
    public class DOverJinXi : BaseWindow
    {
        private const int min = 2;
        private const int max = 3;
        /// <summary>
        /// 免费物品列表
        /// </summary>
        public GameObject free;

        /// <summary>
        /// 付费物品列表
        /// </summary>
        public GameObject pay;
        /// <summary>
        /// 标题免费
        /// </summary>
        public GameObject title20;

        /// <summary>
        /// 标题付费
        /// </summary>
        public GameObject title30;

        /// <summary>
        /// 价格免费
        /// </summary>
        public GameObject price20;

        /// <summary>
        /// 价格付费
        /// </summary>
        public GameObject price30;

        public UITexture item1;
        public UITexture item2;
        public UITexture item3;

        /// <summary>
        /// 领取按钮
        /// </summary>
        public GameObject btnPay;
        public GameObject btnClose;
        public GameObject sprZeng;
        /// <summary>
        /// 提示
        /// </summary>
        public UILabel labTips;

        /// <summary>
        /// 信息
        /// </summary>
        public UILabel labMsg;

        public UILabel labFTips;
        public UILabel labFMsg;

        public UILabel labItem1;
        public UILabel labItem2;
        public UILabel labItem3;

        /// <summary>
        /// 购买文字
        /// </summary>
        public GameObject labPay;

        /// <summary>
        /// 提交文本
        /// </summary>
        public GameObject labGet;
        public GameObject sprKuGo;
        public GameObject textPrice;
        /// <summary>
        /// Server key of the current offer, copied from dropItem.serverKey in Show and sent back as
        /// the claim code.
        /// </summary>
        private string code = string.Empty;

        /// <summary>
        /// Number of claims before the window closes. getCount runs from 0 up to this value, so the
        /// default of 3 gives offers at getCount 0, 1 and 2.
        /// </summary>
        private int count = 3;

        /// <summary>
        /// Current offer: a clone of the configured drop whose items list is rebuilt to hold only
        /// the items the server picked. Show fills item1 to item3 from its first three items, so it
        /// must hold at least three.
        /// </summary>
        private DropVO dropItem;      
        /// <summary>
        /// Claims confirmed by the server so far, incremented in OnReceiveServerData. At 2 the paid
        /// layout is shown.
        /// </summary>
        int getCount = 0;

        /// <summary>
        /// 是否最后一个掉落物品
        /// </summary>
        private bool isSubmit = false;

        public GameObject qinahuacg_cg;
        /// <summary>
        /// Price badge chosen in Show for a price of 20 or 30. It stays null for any other price,
        /// so the ShowPrice toggle skips it.
        /// </summary>
        private GameObject priceGo;
        public override void OnStart()
        {
            btnPay.AddComponent<UIEventListener>().onClick = GetHandler;
            labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
            labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
            if (btnClose != null)
            {
                btnClose.AddComponent<UIEventListener>().onClick = TOnClose;
                btnClose.SetActive(false);
            }
            // Subscribed here and removed in OnClose. While subscribed, every 30005 reply advances
            // the claim count.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            // Claims hide the window by scaling it to zero, and ResetScale, run through
            // DOverDelegate.Run, scales it back. Added before Show, whose Close removes them.
            DOverDelegate.Instance.Add(ResetScale);
            // tClose is registered with DropBoxDelegate so whatever runs that delegate can end
            // this window; OnClose removes it again.
            DropBoxDelegate.Instance.Add(tClose);
            // Show runs before base.OnStart, so the first offer is filled in during startup, or
            // the window is closed if no offer was ever loaded.
            Show();
            base.OnStart();
            if (qinahuacg_cg != null)
            {
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);               
            }
            if (sprZeng != null)
            {
                sprZeng.SetActive(false);
            }
            if (sprZeng != null) 
            { 
                sprZeng.SetActive(true);
            }
            // Reset to 3 after Show has run; Show already read the field's initial value, which is
            // also 3.
            count = 3;
            if (sprKuGo != null)
            {
                sprKuGo.SetActive(false);
            }

        }
        /// <summary>
        /// Takes the next offer off overDropList, then sets the layout from getCount and the
        /// offer's price. If the list is empty, dropItem keeps its last value; the window closes
        /// only when no offer was ever loaded.
        /// </summary>
        void Show()
        {
            if (SceneManager.Instance.overDropList != null && SceneManager.Instance.overDropList.Count > 0)
            {
                var dropVo = SceneManager.Instance.overDropList[0];
                var drop = DropManager.Instance.GetDropVOById(dropVo.drop_id);
                dropItem = drop.Clone();
                dropItem.serverKey = dropVo.code;
                dropItem.items = new List<BralaVio.FightCorpse.VO.drop.ItemVO>();
                // itemStr holds item ids separated by '|'. For example "11|12|13" keeps the drop
                // items with those ids, in the order of drop.items rather than the order in the
                // string. int.Parse throws on any part that is not a number.
                string[] ids = dropVo.itemStr.Split('|');
                // A drop item is added once per matching id, so an id repeated in itemStr adds
                // that item twice.
                foreach (var item in drop.items)
                {
                    for (int i = 0; i < ids.Length; i++)
                    {
                        if (item.id == int.Parse(ids[i]))
                        {
                            dropItem.items.Add(item);
                        }
                    }
                }
                // Removing the head makes the next call to Show take the following offer.
                SceneManager.Instance.overDropList.RemoveAt(0);
            }

            // The third offer (getCount 2) uses the paid list; earlier offers use the free list.
            if (getCount == 2)
            {
                pay.SetActive(true);
                free.SetActive(false);
                labGet.SetActive(false);
                labPay.SetActive(true);
            }
            else
            {
                pay.SetActive(false);
                free.SetActive(true);
                labGet.SetActive(true);
                labPay.SetActive(false);
            }
            // With count 3 this is the offer at getCount 2. isSubmit is then passed to GetGoodsWin
            // for the last claim, and the close button appears.
            if (getCount == count - 1)
            {
                isSubmit = true;
                if (btnClose != null)
                {
                    btnClose.SetActive(true);
                }
            }
            else
            {
                isSubmit = false;
            }
            if (dropItem != null)
            {              
                priceGo = null;          
                // The price is cast to int, so only whole values 20, 30 and 0 select a layout. Any
                // other price leaves the title and price objects as they were.
                if ((int)dropItem.price == 20)
                {
                    title20.SetActive(true);
                    price20.SetActive(true);
                    priceGo = price20;
                    title30.SetActive(false);
                    price30.SetActive(false);
                }
                else if ((int)dropItem.price == 30)
                {
                    title20.SetActive(false);
                    price20.SetActive(false);
                    title30.SetActive(true);
                    price30.SetActive(true);
                    priceGo = price30;
                }
                else if ((int)dropItem.price == 0)
                {
                    // For price 0 the claim text is shown, although the ShowButton branch below
                    // sets both labels again.
                    labGet.SetActive(true);
                    labPay.SetActive(false);
                }


                // When prices are hidden, the message text and the price badge are cleared.
                if (GiftManager.Instance.ShowPrice())
                {
                    labMsg.text = dropItem.msg2;
                    if (priceGo != null)
                    { 
                        priceGo.SetActive(true);
                    }                    
                }
                else
                {
                    labMsg.text = string.Empty;
                    if (textPrice != null)
                    {
                        textPrice.SetActive(false);
                    }
                    
                    if (priceGo != null)
                    {
                        priceGo.SetActive(false);
                    }

                }
                // The pay text shows only when button mode is on and the offer costs something;
                // otherwise the claim text shows.
                if (GiftManager.Instance.ShowButton() && dropItem.price > 0)
                {
                    labGet.SetActive(false);
                    labPay.SetActive(true);
                }
                else
                {
                    labGet.SetActive(true);
                    labPay.SetActive(false);
                }
              
                labTips.text = dropItem.msg1;
                labFTips.text = dropItem.msg1;
                labFMsg.text = dropItem.msg2;
                code = dropItem.serverKey;
                // There are three fixed slots, so items at index 0, 1 and 2 must exist or the
                // indexing throws.
                var it = dropItem.items[0];
                item1.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(it.icon);
                // The label reads the name, then "x", then the amount; for example num 5 gives the
                // name followed by "x5".
                labItem1.text = it.name + "x" + it.num;

                it = dropItem.items[1];
                item2.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(it.icon);
                labItem2.text = it.name + "x" + it.num;

                it = dropItem.items[2];
                item3.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(it.icon);
                labItem3.text = it.name + "x" + it.num;
            }
            else
            { 
                Close();
            }          
        }
        void ResetScale()
        {           
            transform.localScale = Vector3.one;
        }
        /// <summary>
        /// Paid offers (price above 0) are reported to analytics and go through the scene's payment
        /// check, with SubmitHandler as the callback. Free offers submit at once.
        /// </summary>
        private void GetHandler(GameObject go)
        {
            if (dropItem.price > 0)
            {
                AnalysisManager.Instance.Pay(dropItem.price);
                SceneManager.Instance.CurrentSence.PayMentCheck(dropItem.payid, SubmitHandler);
            }else{
                SubmitHandler();
            }           
        }
        /// <summary>
        /// Sends command 30005 with the current offer's code and its price as text. The reply
        /// arrives in OnReceiveServerData.
        /// </summary>
        private void SubmitHandler()
        {
            CCMD30005 cCMD30005 = new CCMD30005();
            cCMD30005.code = code;
            cCMD30005.price = dropItem.price.ToString();
            SendDataToServer(30005, cCMD30005);
        }
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30005:
                    {                        
                        // A GetGoodsWin opens only if the reply lists goods, but the claim is
                        // counted either way.
                        if (data.gotGoodsDic.Values.Count > 0)
                        {
                            var win = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                            win.SetData(data.gotGoodsDic,isSubmit);                            
                        }  
                        getCount += 1;
                        // After count replies the window closes; otherwise Show loads the next
                        // offer into this same window.
                        if (getCount == count)
                        {
                            Close();                           
                        }
                        else
                        {
                            Show();
                        }
                        // Set after Show, so the next offer is already filled in but stays
                        // invisible until ResetScale runs.
                        transform.localScale = Vector3.zero;
                        break;
                    }
            }
        }

        /// <summary>
        /// Undoes each registration made in OnStart and sets BaseAIController.isStop to true before
        /// the base close.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            DropBoxDelegate.Instance.Remove(tClose);
            DOverDelegate.Instance.Remove(ResetScale);
            BaseAIController.isStop = true;
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }

        private void TOnClose(GameObject button = null)
        {
            tClose();
        }
       
        /// <summary>
        /// In scene type 0 this checks new-step key "20". In any other scene it shows the
        /// fight-over panel and sets BaseAIController.isStop to false. Both cases then close the
        /// window.
        /// </summary>
        private void tClose()
        {
            if (SceneManager.Instance.CurrentSence.SceneType == 0)
            {
                string[] keys = new string[] { "20" };
                NewStepManager.Instance.CheckNewStep(keys);

            }
            else
            {
                FuBenEndTimerWin.Instance.ShowFightOverPanel();
                BaseAIController.isStop = false;// 物品显示 是否暂停怪物AI
            }
            Close();
        }
    }

    /// <summary>
    /// 掉落结束窗口接受物品后，代理执行脚本
    /// </summary>
    public class DOverDelegate
    {
        public delegate void DODelegate();
        /// <summary>
        /// Multicast chain of registered handlers; it is null when none are registered.
        /// </summary>
        private DODelegate _doDelegate;

        private static DOverDelegate _instance;
        /// <summary>
        /// Creates one shared instance lazily on first access, without locking.
        /// </summary>
        public static DOverDelegate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DOverDelegate();
                }
                return _instance;
            }
        }

        //添加一个处理   
        public void Add(DODelegate fun)
        {
            // Adding the same handler twice makes Run call it twice, and each Remove takes off one
            // registration.
            _doDelegate += fun;
        }
        //移除一个处理   
        public void Remove(DODelegate fun)
        {
            _doDelegate -= fun;
        }
        public void Run()
        {
            // Does nothing when no handler is registered; otherwise every handler runs, in the
            // order it was added.
            if (_doDelegate != null)
            { 
                _doDelegate();
            }
        }
    }
}
