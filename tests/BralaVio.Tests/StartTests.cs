/*
 * Checks start-up services after Game.Start: language lookups, events recorded in the
 * TalkingDataGA and Umeng.Analytics event lists, the MD5 helper, config loading from the
 * persistent data folder, prefs flags across a restart, and pay reporting. The event lists are
 * read from their end, so each check sees only the latest entries.
 */
using System.IO;
using Xunit;
using UnityEngine;
using MiniGame.FrameWork;
using BralaVio.FightCorpse.Common;
using SDK.TalkingData;
using SDK.UMeng;

namespace BralaVio.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsLanguageTableAndUnknownKeyIsEmpty()
        {
            Game.Start();
            Assert.Equal("角色名不合法", LanguageManager.Instance.GetValueByKey("INVALID_ROLE_NAME"));
            // An unknown key gives an empty string, not null.
            Assert.Equal(string.Empty, LanguageManager.Instance.GetValueByKey("NO_SUCH_KEY"));
            Assert.Contains("start YOUR_UMENG_APP_KEY App Store", Umeng.Analytics.events);
        }

        [Fact]
        public void QuitClosesTheAnalyticsSessions()
        {
            Game.Start();
            // Quitting must append "end" to one list and "kill" to the other as their last events.
            Application.Quit();
            Assert.Equal("end", TalkingDataGA.events[TalkingDataGA.events.Count - 1]);
            Assert.Equal("kill", Umeng.Analytics.events[Umeng.Analytics.events.Count - 1]);
        }

        [Fact]
        public void Md5IsThirtyTwoLowercaseHexDigits()
        {
            // "abc" is the standard MD5 test input, and the digest comes back as lowercase hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Helper.GetMD5("abc"));
            // Empty input still gives a full 32-digit digest.
            Assert.Matches("^[0-9a-f]{32}$", Helper.GetMD5(string.Empty));
        }

        [Fact]
        public void ConfigPrefersThePlayersCopyAndGivesNullWhenNoneExists()
        {
            Game.Start();
            // Writing lan.txt into persistentDataPath makes the loader return this player copy.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "lan.txt"), "player copy");
            using (Stream s = ConfigLoadManager.Instance.LoadFileToStream("lan.txt"))
            {
                Assert.Equal("player copy", new StreamReader(s).ReadToEnd());
            }
            // A file found nowhere gives null, not an empty stream.
            Assert.Null(ConfigLoadManager.Instance.LoadFileToStream("missing.txt"));
        }

        [Fact]
        public void PrefsFlagsSurviveARestart()
        {
            Game.Start();
            string save = Application.persistentDataPath;
            Assert.False(GamePrefsManager.Instance.isBuyRole(3));
            GamePrefsManager.Instance.SaveBuyRole(3);
            GamePrefsManager.Instance.SaveXinShou();
            Game.Start(save);
            Assert.True(GamePrefsManager.Instance.isBuyRole(3));
            // Only role 3 was saved, so role 2 stays false, and SaveXinShou leaves isOpenGame
            // false.
            Assert.False(GamePrefsManager.Instance.isBuyRole(2));
            Assert.True(GamePrefsManager.Instance.isBuyXinShou);
            Assert.False(GamePrefsManager.Instance.isOpenGame);
        }

        [Fact]
        public void PaySuccessReportsTheRequestedOrder()
        {
            Game.Start();
            TalkingDataManager.Instance.OnPayRequest("6", 30f);
            TalkingDataManager.Instance.OnPaySuccess();
            // The request and success are the last two events. The order id is the second word of
            // the success line, and the request line must carry it along with "6" and 30.
            string request = TalkingDataGA.events[TalkingDataGA.events.Count - 2];
            string success = TalkingDataGA.events[TalkingDataGA.events.Count - 1];
            string orderId = success.Split(' ')[1];
            Assert.StartsWith("chargeRequest " + orderId + " 6 30", request);
            // The order id has the same 32-lowercase-hex form that GetMD5 produces.
            Assert.Matches("^[0-9a-f]{32}$", orderId);
        }

        [Fact]
        public void AnalysisEventReachesUmeng()
        {
            Game.Start();
            AnalysisManager.Instance.Event(AnalysisEvent.ShowShop);
            Assert.Equal("event showshop", Umeng.Analytics.events[Umeng.Analytics.events.Count - 1]);
        }
    }
}
