/*
 * Holds three integer level constants, numbered 1 to 3.
 */
namespace BrateLix.Scene.Map 
{
    public class FUBEN_LEVEL {
        /** 普通*/
        public const int NORMAL = 1;
    	/** 少见*/
        public const int MIDDLE = 2;
    	/** 翻倍掉落*/
        public const int DIFFICULT = 3;
    }
}
