using UnityEngine;
using BrateLix.Resources;
using BrateLix.Scene.Shop.Vo;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;


namespace BralaVio.FightCorpse.HUD.Windows
{
    //显示 一个商店的物品格子
    public class ShopItem : MonoBehaviour
    {
        public UILabel labPrice;
        public UILabel labName;
        public UITexture icon;
        public UISprite price_icon;
		//购买按钮
        public GameObject btnBuy;
		//试用按钮
		public GameObject btnTry;
		//物品的基础信息
		public ShopGoodsVo shopGoodsVO;
		
		/// <summary>
		/// 显示一行
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="vO">V o.</param>
        public void SetData(int type, ShopGoodsVo vO)
        {	
			// The goods are stored first so click handlers can read them even when basic is null
			// and the method returns early.
			this.shopGoodsVO = vO;
			//装备自身的Star;
			GoodsInfo goodsInfo=GoodsListManage.Instance.MakeGoodsInfoByTypeId(shopGoodsVO.goods_id);
			EquipVO equipVo=EquipManager.Instance.GetEquipByGoodsInfo(goodsInfo);
			// Stars are shown before the basic check, so they appear even on rows that return
			// early.
			EquipUtils.ShowStar(this.transform,equipVo);
            if (shopGoodsVO.basic == null)
            {
                return;
            }
            labName.text = shopGoodsVO.basic.goods_name;
			//存在没有图片的情况
            icon.mainTexture = shopGoodsVO.basic.goodsIcon();
            // Type 3 goods always show price with the gold sprite, whatever the tab.
            if (vO.type == 3)
            {
                labPrice.text =  shopGoodsVO.price.ToString();
                price_icon.spriteName = "gold";
            }
            else {
        	    // The honour tab shows honour and sizes the icon to 50×50. The gold tab shows gold
        	    // and the diamond tab price, with the prefab's sprite.
        	    if (type == 1)
	            {//荣誉
	                labPrice.text = shopGoodsVO.honour.ToString() ;
	                price_icon.spriteName = "honour";
					price_icon.width=50;
					price_icon.height=50;
	            }
	            else {
	                labPrice.text = (type == 0 ? shopGoodsVO.gold : shopGoodsVO.price).ToString();
	            }
				
				// Type 5 goods get the buy button moved and the try button shown.
				if(shopGoodsVO.basic.type==5){
					//调整位置
					this.btnBuy.transform.localPosition=new Vector3(71,-99f, 0f);
					this.btnTry.gameObject.SetActive(true);
				}
			}
        }

    }
}
