/*
 * A plain data holder for an exit: its index, target map id and name, and integer spawn
 * coordinates.
 */
namespace BrateLix.Scene.VO
{
    /** 出口 */
    public class ExitVo
    {
        /** 序号 */
        public int index;

        /** 地图ID */
        public int id;

        /** 地图名称 */
        public string name;

        /** 生成位置x */
        public int x;

        /** 生成位置y */
        public int y;

        public ExitVo()
        {
        }
    }
}
