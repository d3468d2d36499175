/*
 * A void delegate type that takes one HitedVo argument.
 */
using BrateLix.Scene.VO.Fight;

namespace BrateLix.Scene.VO
{
    public delegate void HitByBuffEvent(HitedVo hitedVo);
}
