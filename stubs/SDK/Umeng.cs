// Stand-in for the Umeng Analytics and GA SDK: it keeps the events it is given, in order, and logs
// them; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>Every call that reached the SDK, in order, as "name arg1 arg2 ...".</summary>
        public static readonly List<string> events = new List<string>();

        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }
        static bool _log;

        protected static void Record(string name, params object[] args)
        {
            string line = name;
            foreach (object a in args) line += " " + a;
            events.Add(line);
            if (_log) Debug.Log("Umeng: " + line);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Record("start", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            _log = value;
        }

        public static void Event(string eventId)
        {
            Record("event", eventId);
        }

        public static void Event(string eventId, string label)
        {
            Record("event", eventId, label);
        }

        public static void onResume(string appKey, string channelId)
        {
            Record("resume", appKey, channelId);
        }

        public static void onPause()
        {
            Record("pause");
        }

        public static void onKillProcess()
        {
            Record("kill");
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore = 1
        }

        public static void Pay(double cash, PaySource source)
        {
            Record("pay", cash, source);
        }

        public static void Buy(string item, int amount, double price)
        {
            Record("buy", item, amount, price);
        }

        public static void StartLevel(string level)
        {
            Record("startLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Record("finishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Record("failLevel", level);
        }
    }
}
