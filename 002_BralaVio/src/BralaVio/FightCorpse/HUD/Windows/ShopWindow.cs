/*
 * Runs the shop screen, where three tabs list shop goods priced in gold, honour or diamonds. Each
 * row is a ShopItem with buy, try and tip handlers, and a player preview shows try-ons. OnStart
 * backs up the player's clothing, subscribes to role and network events and opens the tab at
 * startIndex. Buying sends command 15019, and its reply rebuilds the current tab's list. OnClose
 * unsubscribes, restores the backed-up clothing and returns the home scene's player position.
 */
using System.Collections.Generic;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Shop;
using BrateLix.Scene.Shop.Vo;
using BrateLix.Scene.VO.Player;
using UnityEngine;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    //商店界面
    public class ShopWindow : BaseWindow
	{
		//道具装备
        public GameObject[] tabsArr;
		//玩家的地位信息
        public GameObject PlayerMsg;
        public UIButton btnXianShi;
        public UIButton btnRongYu;
        public UIButton btnZhuanShi;
        public GameObject btnCash;
        public UIScrollView listView;
        public UITable listContent;

        private GameObject curSelTab;
        // 0为金币 1为荣誉 2为钻石
        private int curTabType = 0;
		//对玩家的衣服进行备份
        private int roleCloth;
        private PlayerInfoUI playerInfo;
		//进入该界面时点击的标签
		public int startIndex=0;	
		//点击购买的物品信息
		private ShopGoodsVo selShopGoodsVO;
		
        public override void OnAwake()
        {
			// btn2 and btn3 get different keys for their selected and normal labels, while btn1
			// uses one key for both.
			this.transform.FindChild("Anchor/List/tabs/btn1/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_235");
			this.transform.FindChild("Anchor/List/tabs/btn1/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_235");
			this.transform.FindChild("Anchor/List/tabs/btn2/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_237");
			this.transform.FindChild("Anchor/List/tabs/btn2/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_238");
			this.transform.FindChild("Anchor/List/tabs/btn3/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_239");
			this.transform.FindChild("Anchor/List/tabs/btn3/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_240");
			btnCash.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("BUTTON_CHONGZHI");

			btnCash.AddComponent<UIEventListener>().onClick = OnChongZhi;
			base.OnAwake();
			// The title list is cleared after base.OnAwake and then refilled, so this window's
			// title holds exactly gold, cash and honour.
			mTitleInfo.Clear();
			mTitleInfo.Add(TitleType.Gold);
			mTitleInfo.Add(TitleType.Cash);
			mTitleInfo.Add(TitleType.Hounor);
        }

        public override void OnStart()
        {
            InitTab(tabsArr);
            playerInfo = PlayerMsg.AddComponent<PlayerInfoUI>();
			RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent += OnMainRoleInfoUpdate;
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            OnMainRoleInfoUpdate();
            // The clothing id is saved before any tab opens, so OnTryItem can overwrite it freely
            // and OnClose can restore it.
            roleCloth = RoleManager.Instance.roleBaseInfo.Cloth;
			// startIndex must be a valid index into tabsArr. curSelTab is still null here, so the
			// same-tab guard in OnTabClick cannot skip this first fill.
			OnTabClick(tabsArr[startIndex].gameObject);
            base.OnStart();
            ShowOnTop();
        }
		
		public override void OnShowAnimationEnd()
		{
            base.OnShowAnimationEnd();
            // DelayShow runs 0.2 seconds after the show animation ends and calls the current
            // scene's OnShowLiBao with true and false.
            base.Invoke("DelayShow", 0.2f);
		}
        private void DelayShow()
        {
            BrateLix.Scene.SceneManager.Instance.CurrentSence.OnShowLiBao(true, false);
        }

        public override void OnTabClick(GameObject button)
        {
            // Clicking the already selected tab does nothing, so its list is not rebuilt.
            // OnReceiveServerData clears curSelTab to get past this check.
            if (curSelTab == button)
            {
                return;
            }
            clearList();
            curSelTab = button;
            // Every tab is first reset to the normal look and then the clicked one gets the
            // selected look, so exactly one tab appears selected.
            foreach (GameObject tab in tabsArr)
            {
                tab.transform.Find("selbg").gameObject.SetActive(false);
                tab.transform.Find("labSel").gameObject.SetActive(false);
                tab.transform.Find("labNormal").gameObject.SetActive(true);
				tab.transform.Find("Background").gameObject.SetActive(true);
            }
            button.transform.Find("labSel").gameObject.SetActive(true);
            button.transform.Find("selbg").gameObject.SetActive(true);
            button.transform.Find("labNormal").gameObject.SetActive(false);
			button.transform.Find("Background").gameObject.SetActive(false);
            // Tabs are matched by object name. Any name other than btn1, btn2 or btn3 leaves the
            // list empty after the clear above.
            switch (button.name)
            {
                case "btn1"://金币
                    ShowGoldGoods();
                    break;
                case "btn2"://荣誉
                    ShowRongYuGoods();
                    break;
                case "btn3"://钻石
                    ShowZuanShiGoods();
                    break;
				default: break;
            }
        }

        private void OnReceiveServerData(int cmd, BrateLix.Net.Command.BaseCommand data)
        {
            switch (cmd)
            {
                // 15019 is the buy reply. Re-clicking the saved tab after nulling curSelTab
                // rebuilds its list from ShopManager's current goods list.
                case 15019:
                   //从新刷新一下数据
                   GameObject tempButton = curSelTab;
                    curSelTab = null;
                    OnTabClick(tempButton);
                    break;
                default:
                    break;
            }
        }
		
        /// <summary>
        /// 清理表格
        /// </summary>
        private void clearList()
        {
            // childCount is read once. Unity defers Destroy to the end of the frame, so the
            // indices stay valid throughout the loop.
            for (int i = 0, len = listContent.transform.childCount; i < len; i++)
            {
                Transform tran= listContent.transform.GetChild(i);
				GameObject.Destroy(tran.gameObject);
            }
        }
        /// <summary>
        /// 显示侣行币物品
        /// </summary>
        private void ShowGoldGoods()
        {
            curTabType = 0;
            foreach (ShopGoodsVo vO in ShopManager.Instance.shopGoodsList)
            {
                // A good shows on every tab whose currency field is above zero. One with gold 200
                // and honour 50 appears under both gold and honour, and one with all three at zero
                // appears on none.
                if (vO.gold > 0)
                {
                    AddShopItem(curTabType, vO);
                }
            }
        }
        /// <summary>
        /// 显示荣誉物品
        /// </summary>
        private void ShowRongYuGoods()
        {
            curTabType = 1;
            foreach (ShopGoodsVo vO in ShopManager.Instance.shopGoodsList)
            {
                if (vO.honour > 0)
                {
                    AddShopItem(curTabType, vO);
                }
            }
        }
        /// <summary>
        /// 显示钻石物品
        /// </summary>
        private void ShowZuanShiGoods()
        {
            curTabType = 2;
            foreach (ShopGoodsVo vO in ShopManager.Instance.shopGoodsList)
            {
                if (vO.price > 0)
                {
                    AddShopItem(curTabType, vO);
                }
            }
        }
        /// <summary>
        /// 添加一行信息
        /// </summary>
        private void AddShopItem(int type, ShopGoodsVo shopGoodsVO)
        {
            GameObject go = null;
			Transform itemTran = null;
			Transform btnBuy = null;
            // Goods with no basic info, or with isShow 0, get no row.
            if (shopGoodsVO.basic== null || shopGoodsVO.isShow == 0)
            {
                return;
            }
			//从对象来池中取出对象
            go = ResourcesManager.Instance.InstantiateHUDObject("ShopItem");
			btnBuy = go.transform.FindChild("btnBuy");
			Transform btnTry = go.transform.FindChild("btnTry");
			btnTry.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("TRY_WEAR");
			itemTran = go.transform;
			
			//试用按钮
			if(shopGoodsVO.basic.type==5){
				// 只有武器才有试用按钮
				itemTran.FindChild("btnTry").gameObject.AddComponent<UIEventListener>().onClick = OnTryItem;
				btnTry.gameObject.SetActive(true);
			}else{
				btnTry.gameObject.SetActive(false);
			}
			
			btnBuy.FindChild("Label").GetComponent<UILabel>().text =  LanguageManager.Instance.GetValueByKey("LABLE_221");
			//分为3种不同的类型
            go.GetComponent<ShopItem>().SetData(type, shopGoodsVO);
            //设置购买按钮
            btnBuy.gameObject.AddComponent<UIEventListener>().onClick = OnBuyItem;

            // The row takes the list's layer and is reset to zero position and unit scale after
            // reparenting. repositionNow makes the table lay out its rows again.
            itemTran.gameObject.layer = this.listContent.gameObject.layer;
            itemTran.parent = listContent.transform;
            itemTran.localPosition = Vector3.zero;
            itemTran.localScale = Vector3.one;
			//添加一个点击事件
			go.AddComponent<UIEventListener>().onClick=OnSelItem;
			listContent.repositionNow = true;
        }
		//显示对应商品的提示信息
		private void OnSelItem(GameObject button){
			ShopGoodsVo shopgoodsVo=button.GetComponent<ShopItem>().shopGoodsVO;
			EquipUtils.ShowGoodsTipsByGoodsId(shopgoodsVo.goods_id);
		}
		/// <summary>
		/// 当玩家点击购买按钮
		/// </summary>
		/// <param name="button">Button.</param>
        private void OnBuyItem(GameObject button)
        {
            // The selection is kept in a field so that SubmitHandler can build the request from
            // it.
            selShopGoodsVO = button.transform.parent.GetComponent<ShopItem>().shopGoodsVO;
			SubmitHandler();
        }

		//向玩家的背包添加物品
		private void SubmitHandler()
		{
            //请求数据购买物品
			CCMD15019 cCMD15019 = new CCMD15019();
			cCMD15019.type=selShopGoodsVO.type;
			cCMD15019.id=selShopGoodsVO.id;
			// Only the shop type and id are sent. Nothing changes locally until the 15019 reply
			// triggers a refresh of the list.
			SendDataToServer(15019, cCMD15019);
		}
		
		/// <summary>
		/// 玩家点击试穿按钮
		/// </summary>
		/// <param name="button">Button.</param>
		private void OnTryItem(GameObject button){
			ShopGoodsVo shopGoodsVO = button.transform.parent.GetComponent<ShopItem>().shopGoodsVO;	
			//这里的试穿需要玩家穿上该服装，并刷新玩家的显示界面
			RoleManager.Instance.roleBaseInfo.Cloth=shopGoodsVO.goods_id;
			playerInfo.ReFreshData(RoleManager.Instance.roleBaseInfo);
		}

        /// <summary>
        /// 玩家点击充值按钮
        /// </summary>
        /// <param name="button"></param>
		private void OnChongZhi(GameObject button){
			// Needs a MainInfoWindow in the scene, because charging is handed to its add-cash
			// handler.
			MainInfoWindow mainWin= Object.FindObjectOfType<MainInfoWindow>();
			mainWin.OnClickAddCash(button);
		}

        private void OnMainRoleInfoUpdate()
        {
        }

        public override void OnClose(GameObject button)
        {
            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent -= OnMainRoleInfoUpdate;
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
			// Restores the clothing saved in OnStart, undoing any try-on.
			RoleManager.Instance.roleBaseInfo.Cloth = roleCloth;
            //通知场景界面，关闭界面时对玩家的动作
            //回退玩家的动作
            HomeScene scene = (HomeScene)SceneManager.Instance.CurrentSence;
            scene.PlayPosition(false);
            base.OnClose(button);
        }
    }
}
