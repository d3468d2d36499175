/*
 * A plain pair of goods_id and num, with no serialization attributes.
 */
namespace BralaVio.FightCorpse.VO.Material
{
    public class MaterialDeComposeVO
    {
        public int goods_id;
        public int num;
    }
}
