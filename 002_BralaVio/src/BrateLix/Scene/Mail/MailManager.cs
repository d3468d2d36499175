/*
 * Keeps the player's mail in a singleton dictionary keyed by mail id and applies server updates to
 * it. Command 59002 is routed to UpdateMailList, which merges the payload: a known mail whose
 * state is AWARD is dropped, any other known mail is replaced, and an unknown id is added.
 * ResetMailList instead clears the dictionary and refills it from a payload. MailType and
 * MailState hold the integer codes stored in MailVO.type and MailVO.state.
 */
using System.Collections.Generic;
using BrateLix.Net.Command;

namespace BrateLix.Scene.Mail
{
    public class MailType
    {
        /// <summary>
        /// 系统邮件
        /// </summary>
        public const int SYSTEM=1;
        /// <summary>
        /// 不能被删除 只能被领取了邮件的附件 或使用附件物品
        /// </summary>
        public const int FRIEND=2;
      
    }
    /// <summary>
    /// 邮件领取状态
    /// </summary>
    public class MailState
    {
        /// <summary>
        /// 新邮件
        /// </summary>
        public const int NEW=1;
        /// <summary>
        /// 已经领取
        /// </summary>
        public const int AWARD=2;
    }
    public class MailManager :BaseManager
    {
        public static MailManager _instance;

        public static MailManager Instance
        {
            get
            {
                // Created lazily on first access.
                if (_instance == null)
                {
                    _instance = new MailManager();
                }
                return _instance;
            }
        }
        public Dictionary<int, MailVO> mailList =new Dictionary<int, MailVO>();
        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
           switch (cmd)
            {
                // Only command 59002 is handled; any other command is ignored.
                case 59002:
                    UpdateMailList((SCMD59002)data);
                    break;
            }
        }
        /// <summary>
        /// 重置邮件消息
        /// </summary>
        /// <param name="data"></param>
        public void ResetMailList(SCMD59002 data)
        {
            this.mailList.Clear();
            // Dictionary.Add throws ArgumentException if the payload repeats an id.
            foreach (MailVO mailVo in data.mailList)
            {
                this.mailList.Add(mailVo.id, mailVo);
            }
            
        }

        /// <summary>
        /// 更新邮件消息
        /// </summary>
        /// <param name="data"></param>
        public void UpdateMailList(SCMD59002 data)
        {
            foreach(MailVO mailVo in data.mailList)
            {
                if (mailList.ContainsKey(mailVo.id))
                {
                    if (mailVo.state == MailState.AWARD)
                    {
                        mailList.Remove(mailVo.id);
                    }
                    else
                    {
                        mailList[mailVo.id] = mailVo;
                    }
                }
                else
                {
                    // Unknown ids are added whatever their state, so a first-seen mail already in
                    // AWARD state stays listed.
                    mailList.Add(mailVo.id,mailVo);
                }
            }
        }
    }

    public class MailVO
    {
        public int id;
        /// <summary>
        /// MailType
        /// </summary>
        public int type;//1系统邮件 2.玩家邮件
        public string title;
        public string content;
        public string award;
        /// <summary>
        /// MailState
        /// </summary>
        public int state;
        public int sendtime;
    }
}
