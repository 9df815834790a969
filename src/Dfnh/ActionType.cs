namespace Dfnh
{
    /// <summary>
    /// The girl's actions, each played by Girl.Play.
    /// </summary>
    public enum ActionType
    {
        Idle,
        Ready,
        Jump,
    }
}
