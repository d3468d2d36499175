/*
 * A plain pairing of a drop with a Unity Transform for a weapon.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.VO.drop
{
    public class WeaponDropVO
    {
        public DropVO DropItem;
        public Transform weaponTr;
    }
}
