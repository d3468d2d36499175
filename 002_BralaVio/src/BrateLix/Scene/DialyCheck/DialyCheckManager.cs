using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Net;
using BrateLix.Net.Command;

namespace BrateLix.Scene.DialyCheck
{
    /// <summary>
    /// The month's check-in days: the reward table, one row a day, and how far the player got.
    /// Created before any window, so a check-in reply (61000) is applied here before the window
    /// reads it.
    /// </summary>
    public class DialyCheckManager : BaseManager
    {
        private static readonly DialyCheckManager _instance = new DialyCheckManager();
        public static DialyCheckManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 当前月份
        /// </summary>
        public int month;

        /// <summary>
        /// 本月已签到天数
        /// </summary>
        public int totalDay;

        public List<DialyCheckVO> dialyCheckList = new List<DialyCheckVO>();

        public void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("dialycheck.txt"))
            {
                dialyCheckList = Serializer.Deserialize<List<DialyCheckVO>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The first totalDay days are checked in; the next one can be checked in unless today's
        /// check-in is done.
        /// </summary>
        public void UpdateDialyCheck(int month, int totalDay, bool isCheckToday)
        {
            this.month = month;
            this.totalDay = totalDay;
            for (int i = 0; i < dialyCheckList.Count; i++)
            {
                if (i < totalDay)
                {
                    dialyCheckList[i].status = 2;
                }
                else if (i == totalDay && !isCheckToday)
                {
                    dialyCheckList[i].status = 1;
                }
                else
                {
                    dialyCheckList[i].status = 0;
                }
            }
        }

        /// <summary>
        /// A check-in reply checks in the day that was open.
        /// </summary>
        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_61000:
                    foreach (DialyCheckVO vo in dialyCheckList)
                    {
                        if (vo.status == 1)
                        {
                            vo.status = 2;
                            totalDay++;
                            break;
                        }
                    }
                    break;
            }
        }
    }
}
