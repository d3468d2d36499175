namespace BrateLix.Scene.VO
{
    /** 宝珠 */
    public class JewelVo
    {
        /// <summary>
        /// id is separate from type, which the comment below limits to 1 to 5.
        /// </summary>
        public int id;

        /** X坐标  */
        public int x;

        /** Y坐标  */
        public int y;

        /** Jewel（1木 2火 3土 4金 5水） */
        public int type;
    }
}
