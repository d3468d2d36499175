namespace BralaVio.FightCorpse.Scene.Skill
{
    /// <summary>
    /// 游戏伤害类别
    /// </summary>
    public class HitType
    {
        /// <summary>
        /// Damage kinds are plain int codes: 0 is normal damage and 1 is blocked damage.
        /// </summary>
        public const int TYPE0 = 0;//普通伤害

        public const int TYPE1 = 1;//格挡伤害

    }
}
