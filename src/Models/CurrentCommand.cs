namespace EduControl.Models
{
    /// <summary>
    /// Command the kit is busy with; the kit sends the member's number in JSON.
    /// </summary>
    public enum CurrentCommand
    {
        Waiting
    }
}
