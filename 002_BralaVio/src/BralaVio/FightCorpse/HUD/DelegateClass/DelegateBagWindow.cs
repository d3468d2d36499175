using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.DelegateClass
{
    /// <summary>
    /// Tells the window that owns a bag which item was picked in it.
    /// </summary>
    public class DelegateBagWindow
    {
        public ItemDelegateEvent SelInBagDelegateEvent;

        public void RunSelInBag(EquipVO equipVO)
        {
            if (SelInBagDelegateEvent != null)
            {
                SelInBagDelegateEvent(equipVO);
            }
        }
    }
}
