
namespace BrateLix.Scene.VO
{
    /// <summary>
    /// The default distances keep longDis above shortDis above beforeDis: 350, 200 and 100.
    /// </summary>
    public class FollowerSceneVo
    {

        /** 形象类型 0.玩家 1.tileUI 2.道具 3.随从 4.怪物 5.采集物 6.NPC 7.传送口  */
        public int state;

        /** 玩家id  */
        public int playerId;

        /** 随从id  */
        public int id;

        /** 名称  */
        public string name;

        /** 1-5 品质，转换为csv文件中的文字  */
        public int colorType;

        /** 随从url地址  */
        public int urlId;

        /** 随从的类型  */
        public string typeStr = string.Empty;

        /** 宠物成长值 */
        public int petGrow;

        /** 宠物品质 */
        public int petQuality;

        /** 角色摇杆最大操作距离  */
        public int longDis = 350;

        /** 角色摇杆最小操作距离  */
        public int shortDis = 200;

        /** 角色技能释放操作距离  */
        public int beforeDis = 100;


    }
}
