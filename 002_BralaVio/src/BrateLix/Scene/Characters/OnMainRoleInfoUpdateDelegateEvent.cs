/*
 * Callback type that takes no arguments and returns nothing.
 */
namespace BrateLix.Scene.Characters
{
    public delegate void OnMainRoleInfoUpdateDelegateEvent();
}
