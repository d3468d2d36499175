/*
 * Int constants 0, 1 and 2, used as the values of TuJianVO.status.
 */
namespace BrateLix.Scene.VO.TuJian
{
    public class TUJIAN_STATUS
    {
        /** 未开启 */
        public const int CLOSE = 0;
        /** 可领奖 */
        public const int OPEN = 1;
        /** 已领奖 */
        public const int AWARD = 2;
    }
}
