/// <summary>
/// A void delegate type that takes one bool argument, isFrom.
/// </summary>
public delegate void PlayPosAnimEnvet(bool isFrom);
