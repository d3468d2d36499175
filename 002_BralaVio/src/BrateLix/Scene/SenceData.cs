/*
 * An empty class, with no fields, constructors or methods.
 */
namespace BrateLix.Scene
{
    public class SenceData
    {
    }
}
