/*
 * Drives one row of a goods list for an equip item. It shows the name, owned count, icon and shop
 * price, opens the goods tip when the icon is tapped and sends a buy request (CMD_15019) with the
 * shop entry's type and id. ResetData reloads the count from the backpack and redraws through
 * SetData, which pulses the count label when it changed since the last draw. A count below 1 turns
 * the count red and shows the notice object.
 */
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene.Shop;
using BrateLix.Scene.Shop.Vo;
using BrateLix.Scene.VO.BackPack;
using UnityEngine;
using BrateLix.Scene.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DaoJuListItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labNum;
        public UITexture icon;
        public UISprite spIcon;
        public UILabel labPrice;
        public GameObject btnBuy;
        public GameObject selectbg;
        public EquipVO equipVO;
        public GameObject notice;
        /// <summary>
        /// Shop entry found by the item's goods id in SetData; BuyDaoJu reads it, so SetData must
        /// run before any buy click.
        /// </summary>
        private ShopGoodsVo shopGoodsVo;
        /// <summary>
        /// Count shown at the last SetData, used to detect changes.
        /// </summary>
        private int prev_num = 0;
        void Awake()
        {
            // Handlers are wired in Awake, before any SetData; the clicks rely on equipVO and
            // shopGoodsVo set there.
            icon.gameObject.AddComponent<UIEventListener>().onClick = ShowDaoJuDetail;
            btnBuy.AddComponent<UIEventListener>().onClick = BuyDaoJu;
        }

        public void SetData(EquipVO vO)
        {
           // The one-argument form counts as a first draw, so the count does not pulse.
           SetData(vO, true);
        }

        public void SetData(EquipVO vO,bool isFirst)
        {
            equipVO = vO;
            labName.text = equipVO.name;

            labNum.text = equipVO.num.ToString();
            icon.mainTexture = equipVO.basic.goodsIcon();
            // 这里面只有扭蛋机装备了
            shopGoodsVo = ShopManager.Instance.GetShopGoodsVoByGoodsId(equipVO.basic.goods_id);

            // Type 3 shows the price with the sprite left as it is; any other type switches the
            // price sprite to cash.
            if (shopGoodsVo.type == 3)
            {
                labPrice.text = shopGoodsVo.price.ToString();
            }
            else
            {
                labPrice.text = shopGoodsVo.price.ToString();    
                spIcon.spriteName = "cash";
            }

            // 如果是已选中是，那么item tween 时不应该带下部图片刷新
            
            icon.GetComponent<UIButton>().tweenTarget = icon.gameObject;

            // Pulses only on redraws where the count changed: the label jumps to double size and
            // shrinks back over 0.5 s.
            if (!isFirst && prev_num != equipVO.num)
            {
                labNum.transform.localScale = Vector3.one * 2;
                TweenScale.Begin(labNum.gameObject, 0.5f, Vector3.one);
            }
            prev_num = equipVO.num;
            // Rows without a notice object keep their label color untouched.
            if (notice != null)
            {
                if (equipVO.num < 1)
                {
                    labNum.color = Color.red;
                    notice.SetActive(true);
                }
                else
                {
                    notice.SetActive(false);
                    labNum.color = Color.white;
                }  
            }
        }

        public void ResetData()
        {
            // If the backpack no longer has the goods the count becomes 0, which shows the notice;
            // otherwise the item is rebuilt from the backpack entry.
            GoodsInfo info = GoodsListManage.Instance.getOneTypeGoods(equipVO.basic.goods_id);
            if (info != null)
            {
                equipVO = EquipManager.Instance.GetEquipByGoodsInfo(info);   
            }
            else
            {
                equipVO.num = 0;
            }
            SetData(equipVO, false);
        }

        void ShowDaoJuDetail(GameObject go)
        {
            EquipUtils.ShowGoodsTipsByGoodsId(equipVO.basic.goods_id);
        }

        void BuyDaoJu(GameObject go)
        {
            CCMD15019 cmd = new CCMD15019();
            cmd.type = shopGoodsVo.type;
            cmd.id = shopGoodsVo.id;
            // The request carries only the shop type and id.
            NetManager.Instance.SendData(NetCommand.CMD_15019,cmd);
        }
    }
}
