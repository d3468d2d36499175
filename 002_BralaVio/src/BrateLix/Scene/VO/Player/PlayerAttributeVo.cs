/*
 * Nine public int fields, each 0 until set; the class has no logic of its own.
 */
namespace BrateLix.Scene.VO.Player
{
    public class PlayerAttributeVo
    {
        public int attack;
        public int hp;
        public int def;
        public int hit;
        public int dodge;
        public int crit;
        public int bullet_num;
        public int crit_hurt;
        public int weapon_speed;
    }
}
