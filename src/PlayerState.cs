/// <summary>
/// A seat's state as Player.State holds it: waiting for the next hand, or ready.
/// </summary>
public enum PlayerState
{
    Waiting = 0,
    Ready,
}
