using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The item a bag cell ("WeaponItem" prefab) shows.
    /// </summary>
    public class WeaponItem : MonoBehaviour
    {
        [HideInInspector]
        public EquipVO equipVO;
    }
}
