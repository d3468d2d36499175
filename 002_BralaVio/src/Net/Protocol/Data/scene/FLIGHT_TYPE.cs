/*
 * An enum with one member, PLAYER_BE_HIT, whose value is 0.
 */
namespace Net.Protocol.Data.scene
{
    public enum FLIGHT_TYPE
    {
        PLAYER_BE_HIT
    }
}
