/*
 * Wraps the TalkingData game analytics SDK behind one eagerly created singleton. Init starts the
 * session and caches the device id, which later serves as the default account and as part of each
 * payment order id. OnPayRequest must come before OnPaySuccess so that both report the same order.
 */
using MiniGame.FrameWork;
using System;
using UnityEngine;

namespace SDK.TalkingData
{
    public class TalkingDataManager
    {
        private const string appKey = "YOUR_TALKINGDATA_APP_ID";

        private static readonly TalkingDataManager _instance = new TalkingDataManager();
        public static TalkingDataManager Instance
        {
            get { return _instance; }
        }

        private string _orderId = string.Empty;

        private string _deviceId = string.Empty;

        public void Init()
        {
            TalkingDataGA.OnStart(appKey, "Scode");
            // Until Init runs, _deviceId stays empty for both SetAccount() and order ids.
            _deviceId = TalkingDataGA.GetDeviceId();
        }

        public void PushUpdate()
        {
        }

        public void SetAccount()
        {
            SetAccount(_deviceId);
        }

        public void SetAccount(string account)
        {
            TDGAAccount.SetAccount(account);
        }

        public void OnApplicationQuit()
        {
            TalkingDataGA.OnEnd();
        }

        public void OnBeginLevel(string levelName)
        {
            TDGAMission.OnBegin(levelName);
        }

        public void OnCompletedLevel(string levelName)
        {
            TDGAMission.OnCompleted(levelName);
        }

        public void OnPayRequest(string payid, float price)
        {
            // The order id is the MD5 of the device id plus the current tick count, kept in
            // _orderId. A second request before success replaces it, so OnPaySuccess reports only
            // the latest order.
            _orderId = Helper.GetMD5(_deviceId + DateTime.Now.Ticks.ToString());
            TDGAVirtualCurrency.OnChargeRequest(_orderId, payid, price, "CNY", 0, string.Empty);
        }

        public void OnPaySuccess()
        {
            TDGAVirtualCurrency.OnChargeSuccess(_orderId);
        }
    }
}
