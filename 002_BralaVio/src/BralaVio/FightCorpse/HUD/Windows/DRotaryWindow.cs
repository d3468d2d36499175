/*
 * Runs an eight-slot prize wheel. InitUI gets the drop from DropUtils, fills the slots, remembers
 * the slot flagged isdrop and works out how far the wheel must turn to stop there. An idle click
 * records the drop code and starts the spin, free on the first bet or after MakeLocalCost(300)
 * succeeds; otherwise it opens a shop gift window. Update turns the panel fast, then slow, and
 * once the angle is used up submits the code with price 0; the reply shows the goods won.
 */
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
using BrateLix.Scene.Shop;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DRotaryWindow : BaseWindow
    {
        /// <summary>
        /// Drop code built on click from the winning item and sent when the spin ends.
        /// </summary>
        private string code = string.Empty;
        public List<Transform> items;
        public GameObject btnPay;
        public GameObject qinahuacg_cg;
        public Transform mRoolPanel;
        public UILabel labCash;
        public UILabel labFree;
        /// <summary>
        /// Starting rotation applied by InitUI, so each prepared spin starts from the same angle.
        /// </summary>
        private Vector3 initRool = new Vector3(0, 0, 0);
        private Vector3 rotate = new Vector3(0, 0, 1);
        /// <summary>
        /// Degrees left to turn in the current spin; InitUI sets it to 720 + 45 * winning slot.
        /// </summary>
        private float round = 720;
        /// <summary>
        /// Degrees turned per rotation step.
        /// </summary>
        private float mInitSpeed = 15;
        /// <summary>
        /// True while the wheel is idle; only then do clicks start a spin, and Update does nothing.
        /// </summary>
        private bool isPause = true;
        private DropVO dropItem;
        private int index;
        /// <summary>
        /// Switches Update into the slow phase once 180 degrees remain.
        /// </summary>
        private bool isstop;
        /// <summary>
        /// Frame counter for the slow phase, which turns once every third frame.
        /// </summary>
        private int count;
        private const int dropId =
            10015;
        private const int total = 6;
        private bool isFisrt;

        public override void OnStart()
        {
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            // InitUI is also registered with DOverDelegate and removed again in OnClose.
            DOverDelegate.Instance.Add(InitUI);
            btnPay.AddComponent<UIEventListener>().onClick = OnClickHandler;
            base.OnStart();
            if (qinahuacg_cg != null)
            {
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);
            }
            InitUI();

            // A stored value of 0 makes the next spin free and shows the free label; clicks store
            // 1 once a spin starts.
            isFisrt =  LocalDataManager.Instance.GetFirstBet() == 0;
            if (isFisrt)
            {
                labCash.gameObject.SetActive(false);
                labFree.gameObject.SetActive(true);
            }
            else
            {
                labCash.gameObject.SetActive(true);
                labFree.gameObject.SetActive(false);
            }
        }

        public void OnClickHandler(GameObject go)
        {
            // Clicks during a spin are ignored.
            if (isPause)
            {
                List<int> items = new List<int>();
                // The code is set on every idle click but sent only when a spin ends.
                items.Add(dropItem.items[index].id);
                code = LocalManager.Instance.MakeLocalDrop(dropId, items).ToString();

                if (isFisrt)
                {
                    StartRool();
                    LocalDataManager.Instance.SaveFirstBet(1);
                }
                else if (LocalManager.Instance.MakeLocalCost(300))
                {
                    StartRool();
                    LocalDataManager.Instance.SaveFirstBet(1);
                }
                else
                {
                    ShopManager.Instance.ShowLiBaoWin(4, "ZuanShiLiBao");
                }  
            }
        }

        private void StartRool()
        {
            isPause = false;
        }

        /// <summary>
        /// Worked example for winning slot 2: round = 810. The fast phase turns 15 degrees per
        /// frame for 42 frames until round is 180; the slow phase then turns 15 degrees every third
        /// frame for 12 steps (36 frames) until round is 0. That is 810 degrees in all, two full
        /// turns plus 90.
        /// </summary>
        private void Update()
        {
            if (!isPause)
            {
                if (isstop)
                {
                    count++;
                    if (count == 3)
                    {
                        count = 0;
                        mRoolPanel.Rotate((rotate * mInitSpeed));
                        round -= mInitSpeed;
                        // round <= 0 ends the spin, and isPause returns the window to idle for the
                        // next click.
                        if (round <= 0)
                        {
                            isPause = true;
                            // 大转盘转动完成
                            SubmitHandler();
                        }
                    }
                }
                else
                {
                    mRoolPanel.Rotate(rotate * mInitSpeed);
                    round -= mInitSpeed;
                    // Exact equality works because round starts at 720 plus a multiple of 45 and
                    // falls in steps of 15, so it always hits 180 exactly; any change to
                    // mInitSpeed or the start value must keep that true.
                    if (round - 180 == 0)
                    {
                        isstop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the spin result with price 0 and marks the first bet as used, switching to the
        /// cash label.
        /// </summary>
        private void SubmitHandler()
        {
            CCMD30005 cmd = new CCMD30005();
            cmd.code = code;
            cmd.price = "0";
            SendDataToServer(NetCommand.CMD_30005, cmd);
            isFisrt = false;
            labCash.gameObject.SetActive(true);
            labFree.gameObject.SetActive(false);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_30005:
                    // Shows the won goods in GetGoodsWin only when the reply lists some.
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        GetGoodsWin getGoodsWin = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                        getGoodsWin.SetData(data.gotGoodsDic);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets the wheel and prepares the next result. If several items are flagged isdrop the
        /// last one wins, and if none is, index keeps its previous value.
        /// </summary>
        private void InitUI()
        {
            mInitSpeed = 15;
            isstop = false;
            mRoolPanel.localRotation = Quaternion.Euler(initRool);
            dropItem = DropUtils.GetRotaryVO(dropId, total);
            ItemVO vo = null;
            // Iterates eight slots, so both items and dropItem.items need at least eight entries.
            for (int i = 0; i < 8; i++)
            {
                vo = dropItem.items[i];
                if (vo.isdrop)
                {
                    index = i;
                }
                InitItem(items[i], vo);
            }
            // Each slot is 45 degrees (360 / 8); for example index 3 gives 720 + 135 = 855
            // degrees.
            round = 720 + 45*index;
        }

        /// <summary>
        /// Fills one slot's icon, its name x count label and its stars, lighting star1 to starN for
        /// star N.
        /// </summary>
        private void InitItem(Transform trans,ItemVO vo)
        {
            UITexture icon = trans.FindChild("img").GetComponent<UITexture>();
            UILabel label = trans.FindChild("Label").GetComponent<UILabel>();
            GameObject go = trans.FindChild("star").gameObject;
            go.SetActive(false);
            label.text = vo.name + "x" + vo.num;
            icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(vo.icon);
            if (vo.star > 0)
            {
                go.SetActive(true);
                for (int j = 1; j < 6; j++)
                {
                    if (j <= vo.star)
                    {
                        go.transform.FindChild("star" + j).gameObject.SetActive(true);
                    }
                    else
                    {
                        go.transform.FindChild("star" + j).gameObject.SetActive(false);
                    }
                }
            }
        }

        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            DOverDelegate.Instance.Remove(InitUI);
            base.OnClose(button);
        }
    }
}
