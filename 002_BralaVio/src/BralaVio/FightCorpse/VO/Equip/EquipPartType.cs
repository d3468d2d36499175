/*
 * Names six weapon part slots, each pinned to an explicit number, 0 to 5.
 */
namespace BralaVio.FightCorpse.VO.Equip
{
    public enum EquipPartType
    {
        Stock = 0,
        Brace = 1,
        Barrel = 2,
        Magazine = 3,
        Silencer = 4,
        Fore = 5
    }
}
