/*
 * Kinds of character: player, friendly player, monster, other element.
 */
namespace BrateLix.Scene.Characters
{
    public enum CharacterType
    {
        PLAYER,
        FRIEND_PLAYER,
        MONSTER,
        OTHER_ELEMENT
    }
}
