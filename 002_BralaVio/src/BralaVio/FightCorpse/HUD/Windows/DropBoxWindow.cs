/*
 * Popup that offers a drop box of three goods, either free or paid. Show fills the labels from a
 * DropVO and picks the claim code: the server key, or a local code made from the item ids.
 * Claiming goes through a payment check when the price is positive, then sends command 30005. The
 * reply closes the window. OnStart pauses scene AI and registers tClose on the shared
 * DropBoxDelegate. OnClose undoes both, may chain a follow-up drop window on maps 101 and 102, and
 * shows the fight-over panel when isSubmit is set.
 */
using System;
using System.Collections.Generic;

using BrateLix.HUD.Windows;
using UnityEngine;

using  BrateLix.Net;
using BrateLix.Scene;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Local;

using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DropBoxWindow : BaseWindow
    {
        /// <summary>
        /// When true, closing this window opens the fight-over panel of FuBenEndTimerWin. It is not
        /// set in this file.
        /// </summary>
        public bool isSubmit = false;
        /// <summary>
        /// When true, closing opens one follow-up drop window chosen by map id.
        /// </summary>
        public bool dropMore = false;
        /// <summary>
        /// When true, closing calls PlayPosition(false) on the current HomeScene.
        /// </summary>
        public bool isFromHome = false;


        public UITexture item1;
        public UITexture item2;
        public UITexture item3;

        public GameObject btnGet;
        public GameObject btnClose;

        public UILabel labTips;
        public UILabel labMsg;

        public UILabel labItem1;
        public UILabel labItem2;
        public UILabel labItem3;

        public GameObject labPay;
        public GameObject labGet;
        
        public GameObject sprDalvaRix;
        public GameObject textPrice;

        public GameObject labFree;

        private DropVO dropItem;

        public GameObject qinahuacg_cg;

        /// <summary>
        /// The claim code sent as CCMD30005.code. It comes from serverKey, or is built locally in
        /// Show.
        /// </summary>
        private string code = String.Empty;

        #region 界面控件

        public override void OnStart()
        {
            btnGet.AddComponent<UIEventListener>().onClick = GetHandler;

            labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
            labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
      
            if (labFree != null)
                labFree.SetActive(false);

            if (btnClose != null)
                btnClose.AddComponent<UIEventListener>().onClick = TOnClose;

            // Lets any caller of Run on the shared instance close this window. Removed again in
            // OnClose.
            DropBoxDelegate.Instance.Add(tClose);
            // AI stays paused while the popup is open. OnClose resumes it, except when a chained
            // drop window is shown.
            SceneManager.Instance.CurrentSence.StopAllAI(true);
            
            base.OnStart();

            //特效渲染队列
            if (qinahuacg_cg != null)
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);
            if (sprDalvaRix != null)
                sprDalvaRix.SetActive(false);
        }

        public void Show(DropVO item)
        {
            dropItem = item;
            if (item != null)
            {
                // When prices are not shown, the message is blanked and the price object is
                // hidden.
                if (SDK.Reference.GiftManager.Instance.ShowPrice())
                {
                    labMsg.text = item.msg2;
                }
                else
                {
                    labMsg.text = string.Empty;

                    if (textPrice != null) 
                        textPrice.SetActive(false);
                }
                
                // ShowButton decides between the pay label and the get label. The DropJinXuan
                // check further down can override this.
                if (SDK.Reference.GiftManager.Instance.ShowButton())
                {
                    labGet.SetActive(false);
                    labPay.SetActive(true);
                }else
                {
                    labGet.SetActive(true);
                    labPay.SetActive(false);
                }
                

                labTips.text = item.msg1;

                code = item.serverKey;
                // An empty serverKey means the code is made locally from the drop id and the ids
                // of all its goods.
                if(code == String.Empty)
                {
                    List<int> idList = new List<int>();
                    foreach (ItemVO goods in item.items)
                    {
                        idList.Add(goods.id);
                    }
                    code = LocalManager.Instance.MakeLocalDrop(item.id, idList).ToString();
                }

                // Only the first three goods are displayed, so items must hold at least three
                // entries.
                ItemVO temp = item.items[0];
                item1.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(temp.icon);
                labItem1.text = temp.name + "x" + temp.num;

                temp = item.items[1];
                item2.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(temp.icon);
                labItem2.text = temp.name + "x" + temp.num;

                temp = item.items[2];
                item3.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(temp.icon);
                labItem3.text = temp.name + "x" + temp.num;

                // The window named DropJinXuan always shows the get label plus the free tag,
                // whatever GiftManager chose.
                if (this.gameObject.name == "DropJinXuan")
                {
                    labGet.SetActive(true);
                    labPay.SetActive(false);

                    if (labFree != null)
                        labFree.SetActive(true);
                }
            }

            // The server subscription happens here rather than in OnStart, so Show must run before
            // a 30005 reply can be handled. OnClose removes it.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
        }

        private void GetHandler(GameObject go)
        {
            // A positive price records the payment with analytics and runs SubmitHandler only
            // through the scene's payment check. A price of zero or less submits immediately.
            if (dropItem.price > 0)
            {
                SDK.UMeng.AnalysisManager.Instance.Pay(dropItem.price);
                SceneManager.Instance.CurrentSence.PayMentCheck(dropItem.payid, SubmitHandler);
            }
            else
            {
                SubmitHandler();
            }
        }

        private void SubmitHandler()
        {
            CCMD30005 cmd = new CCMD30005();
            cmd.code = this.code;
            cmd.price = dropItem.price.ToString();
            this.SendDataToServer((ushort)30005, cmd);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30005:
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        this.AlertMessageTip(LanguageManager.Instance.GetValueByKey("GET_AWARD_SUCCESS"));
                    }

                    // Any 30005 reply closes the window. The success tip appears only when goods
                    // were received.
                    this.Close();



                    break;
            }
        }

        public override void OnClose(GameObject button)
        {

            if (isFromHome)
            {
                HomeScene scene = SceneManager.Instance.CurrentSence as HomeScene;
                scene.PlayPosition(false);
            }

            DropBoxDelegate.Instance.Remove(tClose);

            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;

            // Chaining: map 101 opens DropJinXi with drop 10002, and map 102 opens DropHaoHua with
            // drop 10003. The new window gets dropMore false, so the chain stops after one step.
            // Any other map just resumes AI.
            if (dropMore)
            {
                if (SceneManager.Instance.CurMapId == 101)
                {
                    GameObject win = SceneManager.Instance.CurrentSence.ShowWindow("DropJinXi");
                    if (win != null)
                    {
                        DropVO dropItem = DropUtils.GetDropVO(10002);
                        DropBoxWindow dWin = win.GetComponent<DropBoxWindow>();
                        dWin.dropMore = false;
                        dWin.Show(dropItem);
                    }

                }
                else
                if (SceneManager.Instance.CurMapId == 102)
                {
                    GameObject win = SceneManager.Instance.CurrentSence.ShowWindow("DropHaoHua");
                    if (win != null)
                    {
                        DropVO dropItem = DropUtils.GetDropVO(10003);
                        DropBoxWindow dWin = win.GetComponent<DropBoxWindow>();
                        dWin.dropMore = false;
                        dWin.Show(dropItem);
                    }
                }else
                {
                    SceneManager.Instance.CurrentSence.StopAllAI(false);
                }
            }else
            {
                SceneManager.Instance.CurrentSence.StopAllAI(false);
            }

            if (this.isSubmit)
            {
                FuBenEndTimerWin.Instance.ShowFightOverPanel();
            }

            base.OnClose(button);
        }

        /// <summary>
        /// Adapts the button-click signature to tClose, which is also the parameterless callback
        /// registered on DropBoxDelegate.
        /// </summary>
        private void TOnClose(GameObject button)
        {
            tClose();
        }

        private void tClose()
        {
            Close();
        }

        #endregion


    }
}
