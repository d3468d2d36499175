/*
 * Holds a goods id, a TUJIAN_STATUS value and a cash amount.
 */
namespace BrateLix.Scene.VO.TuJian
{
    public class TuJianVO
    {
        public int goods_id;
        /** TUJIAN_STATUS */
        public int status;
        public int cash;
    }
}
