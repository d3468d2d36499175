/// <summary>
/// A void delegate type that takes one bool argument, pressed.
/// </summary>
public delegate void ButtonPressDelegateEvent(bool pressed);
