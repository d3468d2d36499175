/*
 * Pairs a bag item with a count and holds no logic.
 */
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class SelGoodsVo
    {
        public EquipVO equipVO;
        public int num;
    }
}
