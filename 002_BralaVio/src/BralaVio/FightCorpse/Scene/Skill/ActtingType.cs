namespace BralaVio.FightCorpse.Scene.Skill
{
    /// <summary>
    /// 游戏出招类型 
    /// </summary>
    public class ActtingType
    {
        /// <summary>
        /// Action kinds are plain int codes rather than an enum. 8 and 9 are the self-targeted
        /// ranged and melee variants.
        /// </summary>
        public const int TYPE0 = 0;//普通攻击

        public const int TYPE1 = 1; //飘子弹

        public const int TYPE2 = 2; //飘字

        public const int TYPE3 = 3; //增加人物层

        public const int TYPE4 = 4; //变身StateType.Deform

        public const int TYPE5 = 5; //攻击特写

        public const int TYPE6 = 6; //直接出招技能释放

        public const int TYPE7 = 7; //远程攻击暂时只用在怪物身上

        public const int TYPE8 = 8; //远程攻击(自己对自己的技能)
        public const int TYPE9 = 9; //近战攻击(自己对自己的技能)

        public const int TYPE10 = 10;//旋转后攻击
    }
}
