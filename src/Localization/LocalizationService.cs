/*
 * Exposes each localized UI string as a read-only instance property that fetches its text from the
 * generated Resources class on every access, so views can bind to one shared object.
 * ChangeLanguage sets the static Resources.Culture first and then posts a PropertyChanged event
 * for each of these properties to the UI thread; bindings then re-read the getters and pick up the
 * new language. No text is cached here, so that event is the only thing that refreshes a view.
 * Adding a string means adding both a getter and its matching Invoke line in ChangeLanguage.
 */
using Avalonia.Threading;
using EduControl.Resourses;
using System.ComponentModel;
using System.Globalization;

namespace EduControl.Localization;

/// <summary>
/// Has no constructor and no fields besides the event; the instance holds no state, and all
/// language state lives in Resources.Culture.
/// </summary>
public class LocalizationService : INotifyPropertyChanged
{
    /// <summary>
    /// Raised only by ChangeLanguage, and always from inside the posted UI-thread callback.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// If new CultureInfo throws for an unrecognized name, the exception leaves Resources.Culture
    /// unchanged and no events are posted.
    /// </summary>
    public void ChangeLanguage(string cultureName)
    {
        var c = new CultureInfo(cultureName);

        // Resources.Culture is static, so this changes the language for every reader of Resources
        // in the process. ResourceManager falls back to the neutral resources for any key missing
        // in the chosen culture.
        Resources.Culture = c;

        // Post queues the notifications and returns immediately, so ChangeLanguage can be called
        // from any thread while the handlers still run on the UI thread. Because the culture is
        // set before posting, any getter read after this point already returns the new text.
        Dispatcher.UIThread.Post(() =>
        {
            // nameof ties each event name to its property name at compile time, so renaming a
            // property also updates its notification.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Camera)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CreateProject)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(If)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Payload)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Projects)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Space)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Start)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SunPanels)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TakePhoto)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Timer)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(While)));

            // The Content group, raised in the same order as its declarations below, which makes a
            // missing line easy to spot.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SystemMenu)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CameraMenu)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SunPanelsMenu)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(YesButton)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NoButton)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CancelButton)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SaveButton)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnterProjectName)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IfSaveProject)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OkButton)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Message_NoConnection)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewNameAP)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PasswordWatermark)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TeachersPassword)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NoPhotos)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_AddNewWorkSpace)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_ClearCurrentWorkSpace)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_IndicationOfConnection)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_OpenControlPanel)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_PhotoPanel)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_ProjectName)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_SaveAndReturn)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolTip_StopAlgExecution)));

            // Block captions and tooltips are raised in pairs, so each block's label and its hover
            // text switch together.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Start_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Start_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_IfElse_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_IfElse_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_While_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_While_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Timer_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Timer_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_Open_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_Open_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_Close_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_Close_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_GetData_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_GetData_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_IsConnect_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_SunPanels_IsConnect_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Camera_IsConnect_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Camera_IsConnect_ToolTip)));

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Camera_TakePhoto_Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Control_Camera_TakePhoto_ToolTip)));
        });
    }

    /*MenuControl*/
    public string Camera => Resources.Camera;
    /// <summary>
    /// Each getter forwards to the static Resources member of the same name, which calls
    /// ResourceManager.GetString with the current Resources.Culture. GetString returns null when
    /// the key exists in no culture.
    /// </summary>
    public string CreateProject => Resources.CreateProject;
    public string If => Resources.If;
    public string Payload => Resources.Payload;
    /// <summary>
    /// A localized caption, not a collection, and unrelated to User.Projects.
    /// </summary>
    public string Projects => Resources.Projects;
    public string Space => Resources.Space;
    public string Start => Resources.Start;
    public string SunPanels => Resources.SunPanels;
    public string TakePhoto => Resources.TakePhoto;
    public string Timer => Resources.Timer;
    public string While => Resources.While;

    /*Content*/
    public string SystemMenu => Resources.SystemMenu;
    /// <summary>
    /// CameraMenu and SunPanelsMenu read their own keys, separate from Camera and SunPanels, so
    /// menu headings can be translated independently.
    /// </summary>
    public string CameraMenu => Resources.CameraMenu;
    public string SunPanelsMenu => Resources.SunPanelsMenu;
    /// <summary>
    /// Dialog view models reach these captions through the application resource named Localizer
    /// instead of creating their own service.
    /// </summary>
    public string YesButton => Resources.YesButton;
    public string NoButton => Resources.NoButton;
    public string CancelButton => Resources.CancelButton;
    public string SaveButton => Resources.SaveButton;
    public string EnterProjectName => Resources.EnterProjectName;
    public string IfSaveProject => Resources.IfSaveProject;
    public string OkButton => Resources.OkButton;
    public string Message_NoConnection => Resources.Message_NoConnection;
    public string NewNameAP => Resources.NewNameAP;
    public string PasswordWatermark => Resources.PasswordWatermark;
    public string TeachersPassword => Resources.TeachersPassword;
    public string NoPhotos => Resources.NoPhotos;

    /*ToolTips*/
    public string ToolTip_AddNewWorkSpace => Resources.ToolTip_AddNewWorkSpace;
    public string ToolTip_ClearCurrentWorkSpace => Resources.ToolTip_ClearCurrentWorkSpace;
    public string ToolTip_IndicationOfConnection => Resources.ToolTip_IndicationOfConnection;
    public string ToolTip_OpenControlPanel => Resources.ToolTip_OpenControlPanel;
    public string ToolTip_PhotoPanel => Resources.ToolTip_PhotoPanel;
    public string ToolTip_ProjectName => Resources.ToolTip_ProjectName;
    public string ToolTip_SaveAndReturn => Resources.ToolTip_SaveAndReturn;
    public string ToolTip_StopAlgExecution => Resources.ToolTip_StopAlgExecution;

    /*contols*/
    public string Control_Start_Name => Resources.Control_Start_Name;
    /// <summary>
    /// Each block type has a Name and ToolTip pair. Several ToolTip values contain line breaks, so
    /// they render as multiple lines.
    /// </summary>
    public string Control_Start_ToolTip => Resources.Control_Start_ToolTip;

    public string Control_IfElse_Name => Resources.Control_IfElse_Name;
    public string Control_IfElse_ToolTip => Resources.Control_IfElse_ToolTip;

    public string Control_While_Name => Resources.Control_While_Name;
    public string Control_While_ToolTip => Resources.Control_While_ToolTip;

    public string Control_Timer_Name => Resources.Control_Timer_Name;
    public string Control_Timer_ToolTip => Resources.Control_Timer_ToolTip;

    public string Control_SunPanels_Open_Name => Resources.Control_SunPanels_Open_Name;
    public string Control_SunPanels_Open_ToolTip => Resources.Control_SunPanels_Open_ToolTip;

    public string Control_SunPanels_Close_Name => Resources.Control_SunPanels_Close_Name;
    public string Control_SunPanels_Close_ToolTip => Resources.Control_SunPanels_Close_ToolTip;

    public string Control_SunPanels_GetData_Name => Resources.Control_SunPanels_GetData_Name;
    public string Control_SunPanels_GetData_ToolTip => Resources.Control_SunPanels_GetData_ToolTip;

    public string Control_SunPanels_IsConnect_Name => Resources.Control_SunPanels_IsConnect_Name;
    public string Control_SunPanels_IsConnect_ToolTip => Resources.Control_SunPanels_IsConnect_ToolTip;

    public string Control_Camera_IsConnect_Name => Resources.Control_Camera_IsConnect_Name;
    public string Control_Camera_IsConnect_ToolTip => Resources.Control_Camera_IsConnect_ToolTip;

    public string Control_Camera_TakePhoto_Name => Resources.Control_Camera_TakePhoto_Name;
    public string Control_Camera_TakePhoto_ToolTip => Resources.Control_Camera_TakePhoto_ToolTip;
}
