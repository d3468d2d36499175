/// <summary>
/// Three values: Click is 0, LongPress is 1 and Drag is 2.
/// </summary>
public enum ItemEventType
{
    Click,
    LongPress,
    Drag
}
