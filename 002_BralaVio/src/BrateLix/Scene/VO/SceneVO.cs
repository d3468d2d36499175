/*
 * Holds a scene's type, stored as an int, along with shared constants: the SceneType values, three
 * fuben difficulty levels taken from FUBEN_LEVEL, and the tip types 1 to 5 used by
 * MapCompleteTypeVO.type.
 */
using BrateLix.Scene.Map;

namespace BrateLix.Scene.VO
{
    public class SceneVO
    {
        /** SceneType */
        public int type;

        /// <summary>
        /// Starts at 1: a scene type of 0 is the home scene.
        /// </summary>
        public enum SceneType
        {
            /// <summary>
            /// The explicit 1 numbers the rest in order: HomeMap is 2, CittySence 3, EliteSence 4
            /// and TeamCopy 5.
            /// </summary>
            NormalSence = 1,
            HomeMap,
            CittySence,
            EliteSence,
            TeamCopy
        }

        /// <summary>
        /// Since these are const, the FUBEN_LEVEL members must be compile-time int constants.
        /// </summary>
        public const int FUBEN_LEVEL_EASY = FUBEN_LEVEL.NORMAL;
        public const int FUBEN_LEVEL_NORMAL = FUBEN_LEVEL.MIDDLE;
        public const int FUBEN_LEVEL_HARD = FUBEN_LEVEL.DIFFICULT;

        /** MapCompleteTypeVO.type */
        public const int MAP_COMPLETE_TIP_TYPE = 1;
        public const int MONSTER_TIP_TYPE = 2;
        public const int MAP_END_TIP_TYPE = 3;
        public const int MAP_END_STORY_TIP_TYPE = 4;
        public const int MONSTER_NUM_CONDITION_TIP_TYPE = 5;
    }
}
