/*
 * A void delegate type that takes one BaseRoleVo argument.
 */
using BrateLix.Scene.VO;

public delegate void CreateRoleDelegateEvent(BaseRoleVo baseRoleVo);
