/*
 * Forwards game analytics calls to the Umeng SDK through one singleton. Session and custom events
 * go through the Analytics class, while pay, purchase and level events go through the GA class.
 * Init must run first, since OnResume reuses the app key and channel id that Init registers.
 */
using UnityEngine;
using Umeng;

namespace SDK.UMeng
{
    public class AnalysisManager
    {
        private static readonly AnalysisManager _instance = new AnalysisManager();
        public static AnalysisManager Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "App Store");
            // SDK logging is switched on unconditionally, not only in some builds.
            Analytics.SetLogEnabled(true);
        }

        public void Pay(float price)
        {
            GA.Pay(price, GA.PaySource.AppStore);
        }

        public void Consume()
        {
            // Takes no caller data and always records item "helmet", amount 1, price 1000.
            GA.Buy("helmet", 1, 1000);
        }
        
        public void StartLevel(string name)
        {
            GA.StartLevel(name);
        }
        
        public void FinishLevel(string name)
        {
            GA.FinishLevel(name);
        }

        public void FailLevel(string name)
        {
            GA.FailLevel(name);
        }

        public void Event(string eventId)
        {
            Analytics.Event(eventId);
        }

        public void Event(string eventId, string label)
        {
            Analytics.Event(eventId, label);
        }

        public void OnResume()
        {
            Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }
        
        public void OnPause()
        {
            Analytics.onPause();
        }

        public void OnExit()
        {
            Analytics.onKillProcess();
        }
    }
}
