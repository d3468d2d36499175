/*
 * A void delegate type taking an EquipVO and a bool, selected.
 */
using BralaVio.FightCorpse.VO.Equip;

public delegate void ItemSelectDelegateEvent(EquipVO equipVO, bool selected);
