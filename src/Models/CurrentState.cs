namespace EduControl.Models
{
    /// <summary>
    /// State of the kit as it reports it; the kit sends the member's number in JSON.
    /// </summary>
    public enum CurrentState
    {
        Disconnect,
        StartCommand,
        CommandIsDone,
        CommandIsFailed
    }
}
