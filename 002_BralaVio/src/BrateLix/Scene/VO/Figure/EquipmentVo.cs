/*
 * Holds one GoodsInfo reference for each equipment slot, in sixteen numbered fields from
 * the_1_Grid to the_16_Grid. OtherEquipManager and RankEquipManager key GoodsInfo by string in a
 * dictionary; here each slot is a fixed field that code reaches by name.
 */
namespace BrateLix.Scene.VO.Figure
{
    /// <summary>
    /// There is no constructor that fills the slots, so every field stays null until it is
    /// assigned.
    /// </summary>
    public class EquipmentVo
    {

        /** 头盔 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_1_Grid;

        /** 铠甲 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_2_Grid;

        /** 鞋子 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_3_Grid;

        /** 披风 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_4_Grid;

        /** 戒指 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_5_Grid;

        /** 项链 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_6_Grid;

        /** 护手 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_7_Grid;

        /** 腰带 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_8_Grid;

        /** 寄灵石 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_9_Grid;

        /** 武器 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_10_Grid;

        /** 翅膀 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_11_Grid;

        /** 生肖 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_12_Grid;

        /** 本命物 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_13_Grid;

        /** 刻印 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_14_Grid;

        /** 护符 **/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_15_Grid;

        /** 光译**/
        public BrateLix.Scene.VO.BackPack.GoodsInfo the_16_Grid;
    }
}
