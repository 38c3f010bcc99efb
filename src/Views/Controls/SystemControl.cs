namespace EduControl.Views.Controls;

/// <summary>
/// Base of the system blocks (start, if-else, while).
/// </summary>
public class SystemControl : BaseCreateControl
{
}
