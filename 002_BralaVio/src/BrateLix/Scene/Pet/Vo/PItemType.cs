/*
 * Holds item ids for pet cards, feeding items and protection charms, plus the happiness cap, as
 * static fields that other code reads through the class name.
 */
namespace BrateLix.Scene.Pet.Vo
{
    public class PItemType
    {
        //卡片类型
        public static int PET_NOMAL_CARD;

        /// <summary>
        /// PET_NOMAL_CARD above has no initializer and stays 0 until assigned. All of these are
        /// mutable static fields rather than constants, so any code can reassign them and every
        /// reader sees the new value.
        /// </summary>
        public static int GREEN_FOOD = 10;

        //喂食道具ID
        public static int PET_FEEDID = 24000;
        //口粮
        public static int PET_QULATYID = 24400;
        //口粮保护符
        public static int PET_QULATYID_PROTECTID = 24401;
        //伴生果实
        public static int PET_GROW = 24104;
        //伴生果实保护符
        public static int PET_GROW_PROTECT = 24105;

        //宠物升级卡
        public static int PET_UPLEVEL_CARD = 24100;
        //异兽洗髓卡
        public static int PET_WASH_ABILITY_CARD = 24101;


        /// <summary>
        /// 高级异兽卡
        /// </summary>
        public static int PET_SENIOR_CARD = 24300;
        /// <summary>
        /// 白金异兽卡
        /// </summary>
        public static int PET_PLATINUM_CARD = 24301;
        /// <summary>
        /// 霸王异兽卡
        /// </summary>
        public static int PET_DIAMOND_CARD = 24302;
        /// <summary>
        /// 神武异兽卡
        /// </summary>
        public static int PET_XIANGLING_CARD = 24303;
          

        //宠物最大快乐度
        public static int PET_MAX_HAPPY = 1000;
    }
}
