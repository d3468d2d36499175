using ProtoBuf;

namespace BralaVio.FightCorpse.Audio
{
    /// <summary>
    /// 音效: a row of sounds.txt. The clip is Resources/Sounds/&lt;name&gt;.
    /// </summary>
    [ProtoContract]
    public class AudioVo
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string name = string.Empty;
    }
}
