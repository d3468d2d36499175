/*
 * A void delegate type that takes one SkillButton argument.
 */
using BralaVio.FightCorpse.HUD.Windows;

public delegate void DoAttackActionDelegateEvent(SkillButton button);
