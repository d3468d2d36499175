using UnityEngine;
using Billing;
using BrateLix.Scene;
using BralaVio.FightCorpse.Common;
using SDK.TalkingData;

namespace SDK.Pay
{
    /// <summary>
    /// Store payments. A pay id is the store's product id, the payid of the drop it buys, whose
    /// price is the charge; every purchase ends with CurrentSence.OnPayCallBack: 1 when the store
    /// took the money, 0 when it did not.
    /// </summary>
    public class PayManager
    {
        private static readonly PayManager _instance = new PayManager();
        public static PayManager Instance
        {
            get { return _instance; }
        }

        public void Pay(int payId)
        {
            string productId = payId.ToString();
            TalkingDataManager.Instance.OnPayRequest(productId, DropManager.Instance.GetDropVOByPayId(productId).price);
            Store.Buy(productId, OnBuyResult);
        }

        private void OnBuyResult(bool isPaid)
        {
            if (isPaid)
            {
                TalkingDataManager.Instance.OnPaySuccess();
            }
            SceneManager.Instance.CurrentSence.OnPayCallBack(isPaid ? 1 : 0);
        }

        /// <summary>
        /// 更多游戏
        /// </summary>
        public void MoreGame()
        {
            Application.OpenURL(Appstore.url);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void OnExit()
        {
            Application.Quit();
        }
    }
}
