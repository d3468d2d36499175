using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.DelegateClass;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Material;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 背包窗口: the bag's pages (BagInfoUI) in WeaponItem cells; the goods picked in them shows
    /// its name and quality, and equipment with a deComposeequip.txt row ("color_star") can be
    /// taken apart into the materials DeComposeMaterialWindow shows.
    /// </summary>
    public class BagWindow : BaseWindow
    {
        /// <summary>
        /// BagInfoUI's three pages of ROW_NUM x 4 cells; it snaps page n to -530 n.
        /// </summary>
        private const int PAGE_COUNT = 3;
        private const int PAGE_ITEM_COUNT = 20;
        private const int ROW_NUM = 5;
        private const int PAGE_WIDTH = 530;
        private const int CELL_SIZE = 96;

        public BagInfoUI bagInfoUI;
        public UILabel labName;
        public UILabel labQuality;
        public GameObject btnDeCompose;

        private DelegateBagWindow _delegateBag = new DelegateBagWindow();

        private EquipVO _selEquipVO;

        public override void OnAwake()
        {
            base.OnAwake();
            bagInfoUI.uiList = new List<GameObject>();
            for (int i = 0; i < PAGE_COUNT * PAGE_ITEM_COUNT; i++)
            {
                GameObject go = InstantiateHUDObject("WeaponItem");
                int index = i % PAGE_ITEM_COUNT;
                go.name = i.ToString();
                go.transform.parent = bagInfoUI.boxTrans;
                go.transform.localPosition = new Vector3(PAGE_WIDTH * (i / PAGE_ITEM_COUNT) + CELL_SIZE * (index % ROW_NUM), -CELL_SIZE * (index / ROW_NUM), 0);
                go.AddComponent<UIDragScrollView>();
                UIEventListener.Get(go).onClick = OnClickItem;
                UIEventListener.Get(go).onPress = OnPressItem;
                bagInfoUI.uiList.Add(go);
            }
            _delegateBag.SelInBagDelegateEvent = OnSelInBag;
            bagInfoUI.delegayeBag = _delegateBag;

            btnDeCompose.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_60");
            UIEventListener.Get(btnDeCompose).onClick = OnDeCompose;
        }

        /// <summary>
        /// BagInfoUI takes a cell's click and the end of a drag as messages.
        /// </summary>
        private void OnClickItem(GameObject go)
        {
            bagInfoUI.SendMessage("SelectWeapon", go);
        }

        private void OnPressItem(GameObject go, bool state)
        {
            if (!state)
            {
                bagInfoUI.SendMessage("OnDragFinish");
            }
        }

        private void OnSelInBag(EquipVO equipVO)
        {
            _selEquipVO = equipVO;
            labName.text = equipVO.name;
            labQuality.text = EquipManager.Instance.GetQualityName(equipVO.basic.color);
            btnDeCompose.SetActive(equipVO.isEquip() && GetDeComposeEquipVO(equipVO) != null);
        }

        /// <summary>
        /// The local server takes the piece apart; the bag shows the materials that came.
        /// </summary>
        private void OnDeCompose(GameObject button)
        {
            Dictionary<int, MaterialDeComposeVO> dic = LocalManager.Instance.MakeLocalDeCompose(_selEquipVO.id);
            bagInfoUI.RefreshData();
            btnDeCompose.SetActive(false);
            ShowWindow("DeComposeMaterialWindow").GetComponent<DeComposeMaterialWindow>().ShowSelGoodsList(dic);
        }

        private DeComposeEquipVO GetDeComposeEquipVO(EquipVO equipVO)
        {
            return EquipManager.Instance.GetDeComposeEquipVO(equipVO.basic.color + "_" + equipVO.star);
        }
    }
}
