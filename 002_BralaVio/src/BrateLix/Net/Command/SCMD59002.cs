/*
 * Reply carrying the mail list; mailList starts null unless filled.
 */
using System.Collections.Generic;
using ProtoBuf;
using BrateLix.Scene.Mail;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class SCMD59002 : BaseCommand
    {
        [ProtoMember(1)]
        public List<MailVO> mailList;
    }
}
