/*
 * A paged bag window: on Start it turns the backpack goods dictionary into EquipVO entries,
 * optionally keeping only equipment or only materials, then fills the fixed uiList slots in order.
 * Empty slots are blanked. When a drag ends, the window snaps to a page worked out from the box's
 * x offset and moves a highlight ball onto that page's marker. Clicking a slot reads the item id
 * from its hidden label and passes the matching EquipVO to delegayeBag. The filter flags take
 * effect only on the next RefreshData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.HUD.DelegateClass;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class BagInfoUI : GameBehaviour
    {
        private new const int ITEMCOUNT = 20;
        private const int ROW_NUM = 5;
        /// <summary>
        /// Horizontal span, in local units, used to turn the box's x offset into a page index.
        /// </summary>
        private const int WIDTH = 500;

        /// <summary>
        /// Upper bound for nowPage; pages are 0 to 2.
        /// </summary>
        private int totalPage = 3;
        public Transform boxTrans;
        public Transform thisTrans;

        public List<EquipVO> goodsList;
        public List<GameObject> uiList;

        public delegate void OnChangeWindowShow(int type);

        private int nowPage;
        private Vector3 viewVet3;
        private float oldPX;
        private bool first = true;
        public DelegateBagWindow delegayeBag;
        public OnChangeWindowShow onChangeWindowShow;
        public bool showEquipOnly = false;
        public bool showMaterialOnly = false;

        void Start()
        {
            goodsList = new List<EquipVO>();
            RefreshData();
        }

        void updatePage()
        {
            // Clamps into range: -1 becomes 0, and 5 becomes totalPage - 1 = 2.
            nowPage = nowPage >= 0 ? nowPage : 0;
            nowPage = nowPage < totalPage ? nowPage : totalPage - 1;

            StartCoroutine(TwScale());
        }

        IEnumerator TwScale()
        {
            // Page markers are named with a 1-based index, so page 0 uses ltBall1.
            Transform ltTrans = thisTrans.FindChild("ltBall" + (nowPage + 1));
            Transform bigTrans = thisTrans.FindChild("bigBall");
            TweenScale.Begin(bigTrans.gameObject, 0.1f, new Vector3(0.5f, 0.5f, 0));

            // The wait lets the shrink partly run before the ball jumps to the marker and grows
            // back to full size.
            yield return new WaitForSeconds(0.05f);

            bigTrans.position = ltTrans.position;
            TweenScale.Begin(bigTrans.gameObject, 0.1f, new Vector3(1f, 1f, 0));
        }

        void updateItem(GameObject obj, EquipVO item)
        {
            Transform itemTrans = obj.transform;

            EquipUtils.ShowStar(itemTrans, item);

            // A null item is an empty slot; its labID of "-1" makes SelectWeapon ignore clicks on
            // it.
            if (item != null)
            {
                ((itemTrans.FindChild("labID")).GetComponent<UILabel>()).text = item.id.ToString(); 
                // A stack count appears only for more than one item.
                if(item.num>1)
                {
                    ((itemTrans.FindChild("LabName")).GetComponent<UILabel>()).text = item.num.ToString();     
                }
                else
                {
                    ((itemTrans.FindChild("LabName")).GetComponent<UILabel>()).text = "";
                }
                ((itemTrans.FindChild("icon")).GetComponent<UITexture>()).mainTexture = item.basic.goodsIcon();
            }
            else
            {
                ((itemTrans.FindChild("labID")).GetComponent<UILabel>()).text = "-1";
                ((itemTrans.FindChild("LabName")).GetComponent<UILabel>()).text = "";

                ((itemTrans.FindChild("icon")).GetComponent<UITexture>()).mainTexture = null;
            }
        }

        void OnDragFinish()
        {
            // While first is false, this call only resets it to true and skips the snap.
            if (!first)
            {
                first = true;
                return;
            }

            float bPX = boxTrans.localPosition.x;
            // Example: bPX = -1200 gives 1200 / 500 = 2.
            int page = (int)(System.Math.Abs(bPX)/WIDTH);

            // A leftward drag of over 100 units since the last snap moves one page further: with
            // oldPX 0 and bPX -150, page is 0 and nowPage becomes 1.
            if (oldPX - bPX > 100)
                nowPage = page + 1;
            else
                nowPage = page;

            updatePage();

            // The target uses 530 units per page (page 1 gives -530) and is saved as the reference
            // for the next drag.
            oldPX = -(530 * nowPage);
            viewVet3.x = oldPX;

            SpringPanel.Begin(boxTrans.gameObject, viewVet3, 3f);
        }

        public  void RefreshData()
        {
            EquipVO equip = null;
            Dictionary<int, GoodsInfo> PackGoodslist = GoodsListManage.Instance.BackPackGoodsList;
            // Cleared first so repeated refreshes do not duplicate entries; goodsList is created
            // in Start, so this needs Start to have run.
            goodsList.Clear();

            foreach (GoodsInfo info in PackGoodslist.Values)
            {
                equip = new EquipVO();
                equip.id = info.id;
                equip.basicId = info.goods_id;
                equip.name = info.name;
                
                // Properties are initialised before the isEquip and isMaterial filters below are
                // checked.
                equip.initProperties();

                // With both flags set, an item is kept only if it is both equipment and material.
                if(showEquipOnly && !equip.isEquip())
                {
                    continue;
                }

                if(showMaterialOnly && !equip.isMaterial())
                {
                    continue;
                }

                goodsList.Add(equip);
            }

            ShowGoodsInfo();
        }

        public void ShowGoodsInfo()
        {
            EquipVO item = null;
            int count = goodsList.Count;
            // Loops over UI slots, not goods: goods beyond uiList.Count are not shown, and any
            // slots left over are blanked.
            for (int i = 0; i < uiList.Count; i++)
            {
                item = null;
                if (i < count)
                    item = goodsList[i];

                updateItem(uiList[i], item);
            }
            updatePage();
        }

        /// <summary>
        /// Linear search by instance id; returns null when nothing matches.
        /// </summary>
        private EquipVO GetWeaponById(int id)
        {
            foreach (EquipVO item in goodsList)
            {
                if(item != null && item.id == id)
                {
                    return item;
                }
            }
            return null;
        }

        void SelectWeapon(GameObject go)
        {
            Transform itemTrans  = go.transform.FindChild("labID");
            // int.Parse throws if the label does not hold an integer.
            int id = int.Parse(itemTrans.gameObject.GetComponent<UILabel>().text);

            if (id != -1)
            {
                EquipVO equipVo = GetWeaponById(id);
                // equipVo is null if the id is no longer in goodsList.
                delegayeBag.RunSelInBag(equipVo);
            }
        }
    }
}
