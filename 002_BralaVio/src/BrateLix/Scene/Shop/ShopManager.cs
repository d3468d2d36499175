using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.Shop.Vo;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Utils;

namespace BrateLix.Scene.Shop
{
    /// <summary>
    /// The shop table and the gift packs. A gift pack is the drop of the pack's type, shown in a
    /// drop box window; its opener hears of a purchase through the window's OnBuySuccessEvent.
    /// </summary>
    public class ShopManager : BaseManager
    {
        private static readonly ShopManager _instance = new ShopManager();
        public static ShopManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 商店物品
        /// </summary>
        public List<ShopGoodsVo> shopGoodsList = new List<ShopGoodsVo>();

        /// <summary>
        /// 打开的礼包窗口
        /// </summary>
        private DropBoxWindow _liBaoWin;

        public void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("shop.txt"))
            {
                shopGoodsList = Serializer.Deserialize<List<ShopGoodsVo>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The first shop entry selling goodsId, or null.
        /// </summary>
        public ShopGoodsVo GetShopGoodsVoByGoodsId(int goodsId)
        {
            foreach (ShopGoodsVo vo in shopGoodsList)
            {
                if (vo.goods_id == goodsId)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the window windowName filled with the pack, drop packType.
        /// </summary>
        public DropBoxWindow ShowLiBaoWin(int packType, string windowName)
        {
            GameObject win = SceneManager.Instance.CurrentSence.ShowWindow(windowName);
            _liBaoWin = win.GetComponent<DropBoxWindow>();
            _liBaoWin.Show(DropUtils.GetDropVO(packType));
            return _liBaoWin;
        }

        /// <summary>
        /// While a pack window is open, a claim that gives goods is its purchase.
        /// </summary>
        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_30005:
                    if (_liBaoWin != null && data.gotGoodsDic.Count > 0 && _liBaoWin.OnBuySuccessEvent != null)
                    {
                        _liBaoWin.OnBuySuccessEvent();
                    }
                    break;
            }
        }
    }
}
