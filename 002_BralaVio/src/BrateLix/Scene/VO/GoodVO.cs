/*
 * A plain data pair of an item id and its count.
 */
namespace BrateLix.Scene.VO
{
    public class GoodVO
    {
        /** 道具id */
        public int id;

        /** 道具数量 */
        public int count;

        public GoodVO()
        {

        }
    }
}
