/*
 * Callback type that receives one int, named type.
 */
namespace BrateLix.Scene.Animations
{
    public delegate void AnimattionEventDelegateEvent(int type);
}
