/*
 * Named integer ids for unlockable game functions, numbered 1 to 18 without gaps, of the same int
 * kind that OpenFunctionManager uses as keys for its lock table and in GetFuncitonLockVO and
 * CheckFunctionOpen.
 */
namespace BralaVio.FightCorpse.Scene.OpenFunction {
	/// <summary>
	/// Functionid.
	/// </summary>
	public class FUNCTIONID
	{
        public const int WEAPON_PART = 1;
        public const int EQUIP_POLISH = 2;
        public const int WORLD_MAP = 3;
        public const int BET_MARKET = 4;
        public const int SKILL = 5;
        public const int UPPOWER = 6;
        public const int FRIEND = 7;
        public const int MATERIAL = 8;
        public const int TASK = 9;
        public const int MAIL = 10;
        public const int DIALY_CHECK = 11;
        public const int ARENA = 12;
        public const int CHALLENG = 13;
        public const int SHOP = 14;
        public const int PAY = 15;
        public const int BAG = 16;
        public const int STREN = 17;
        public const int S_FUBEN = 18; 
	}
}
