/*
 * Integer codes for kinds of language entries; GOODS has no initializer, so it holds the default 0
 * while the others run 1 to 7.
 */
namespace BralaVio.FightCorpse.Common
{
    public class LanguageKeyType
    {
        public static int CITY = 1;

        public static int MAP = 2;

        public static int GOODS;

        public static int SKILL_NAME = 3;

        public static int SKILL_DETAIL = 4;

        public static int TASK_NAME = 5;

        public static int TASK_DETAIL = 6;

        public static int EQUIP_PROPERTY = 7;
    }
}
