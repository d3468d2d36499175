/*
 * Plain fields for a city and map id, a level, a show flag and three star and status pairs.
 */
namespace BrateLix.Scene.VO.map
{
    public class OpenMapVO
    {
        public int city_id;
        public int map_id;
        public int level;
        public int isShow;
        public int star_1;
        public int star_2;
        public int star_3;
        public int status_1;
        public int status_2;
        public int status_3;
    }
}
