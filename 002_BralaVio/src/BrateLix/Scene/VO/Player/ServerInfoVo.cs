/*
 * An empty class with no fields, constructors or methods.
 */
namespace BrateLix.Scene.VO.Player
{
    public class ServerInfoVo
    {
    }
}
