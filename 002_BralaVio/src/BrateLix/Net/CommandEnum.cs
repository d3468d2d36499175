/*
 * Enum names for a few command ids; request and reply share 30018.
 */
namespace BrateLix.Net
{
    public enum CommandEnum
    {
        SCMD15019 = 15019,
        SCMD30014 = 30014,
        CCMD30018 = 30018,
        SCMD30018 = 30018
    }
}
