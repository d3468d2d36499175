/*
 * A delegate type that takes no arguments and returns nothing.
 */
namespace BrateLix.Scene.Skill
{
    public delegate void DaleteUnLockCharacter();
}
