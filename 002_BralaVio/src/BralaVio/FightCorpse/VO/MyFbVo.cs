/*
 * A plain holder for one MapId property, without any protobuf attributes.
 */
namespace BralaVio.FightCorpse.VO
{
    public class MyFbVo
    {
        public int MapId { get; set; }
    }
}
