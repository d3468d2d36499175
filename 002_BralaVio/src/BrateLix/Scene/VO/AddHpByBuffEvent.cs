/*
 * A void delegate type that takes one int argument, hp.
 */
namespace BrateLix.Scene.VO
{
    public delegate void AddHpByBuffEvent(int hp);
}
