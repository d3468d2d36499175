/*
 * A void delegate type that takes one EquipVO argument.
 */
using BralaVio.FightCorpse.VO.Equip;

public delegate void ItemDelegateEvent(EquipVO equipVO);
