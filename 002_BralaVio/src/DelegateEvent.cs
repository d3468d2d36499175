/// <summary>
/// A void delegate type that takes no arguments at all.
/// </summary>
public delegate void DelegateEvent();
