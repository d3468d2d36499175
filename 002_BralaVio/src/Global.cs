/// <summary>
/// Holds game-wide constants: the store fields, sex codes, movement and scale numbers, tag and
/// layer names, and an input interval limit. Nothing here computes anything; callers read the
/// values directly, and every member except the two store fields is const.
/// </summary>
public class Appstore
{
    public static string url = "https://itunes.apple.com/us/app/zombie-bane/id972543158?l=zh&ls=1&mt=8";
    /// <summary>
    /// Unlike the const members elsewhere, url and version are mutable statics, so any code can
    /// overwrite them at runtime.
    /// </summary>
    public static int version = 1001;
}

public class SexType
{
    public const int BOY = 1;
    public const int GIRL = 2;
}

public class DataTran
{
    public const float MOVE_SPEED = 300;
    public const float BASE_PER = 10000;
}

public class Tags
{
    public const string PLAYER = "Player";
    public const string OTHER_PLAYER = "OtherPlayer";
    public const string MONSTER = "Monster";
    public const string NPC = "NPC";
    public const string TERRAIN = "Terrain";
    public const string OTHER_ELEMENT = "OtherElement";
    public const string MAP_BLOCK = "BLOCK";
    public const string DEATH = "Death";
    public const string BULLET = "Bullet";
    public const string PROPS = "Props";
}

public class Layers
{
    public const string PLAYER = "Player";
    public const string OTHER_PLAYER = "OtherPlayer";
    public const string MONSTER = "Monster";
    public const string NPC = "NPC";
    public const string TERRAIN = "Terrain";
    public const string OTHER_ELEMENT = "OtherElement";
    /// <summary>
    /// Layers.MAP_BLOCK is "mapsystem" while Tags.MAP_BLOCK is "BLOCK", so the two classes are not
    /// interchangeable even where member names match.
    /// </summary>
    public const string MAP_BLOCK = "mapsystem";
    public const string ROBOT = "Robot";
    public const string GUI = "GUI";
    public const string UI = "UI";
    public const string DH = "DH";
    public const string PROPS = "Props";
}

public class NET_LIMIT
{
    public const float MAX_INPUT_INTERVAL = 0.05f;
}
