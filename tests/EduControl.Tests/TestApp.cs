using System;
using System.Globalization;
using System.IO;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using Avalonia.VisualTree;
using EduControl.ViewModels;
using EduControl.Views;
using EduControl.Views.Controls;
using System.Linq;
using EduControl;
using EduControl.Tests;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EduControl.Tests;

public static class TestApp
{
    public static string KitUrl;

    public static void WaitFor(Func<bool> condition, int seconds)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < until) Pump();
        Assert.True(condition());
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        // Every open editor keeps a pool thread for its ping loop, as the program does.
        System.Threading.ThreadPool.SetMinThreads(100, 100);
        return AppBuilder.Configure<App>()
        .UseSkia()
        .UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false })
        .UseReactiveUI();
    }

    /// <summary>
    /// Runs each test in an empty working folder of its own, in English, as the program reads
    /// ./projects, ./users and ./photo from there.
    /// </summary>
    public static string NewWorkFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "educontrol-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        EduControl.Resourses.Resources.Culture = null;
        // No test talks to the kit's real address; the kit tests point this at the stand-in. No
        // teacher's password is set unless a test sets one.
        Environment.SetEnvironmentVariable("EDUCONTROL_KIT_URL", KitUrl ?? "http://127.0.0.1:9/");
        Environment.SetEnvironmentVariable("EDUCONTROL_TEACHER_PASSWORD", null);
        return dir;
    }

    /// <summary>
    /// The main window as the program shows it, with "Create project" pressed.
    /// </summary>
    public static (MainWindow window, MainWindowViewModel main, ProjectViewModel vm, ProjectView view) OpenEditor()
    {
        NewWorkFolder();
        var main = new MainWindowViewModel();
        var window = new MainWindow { DataContext = main };
        window.Show();
        main.NewProjectCommand.Execute().Subscribe();
        Dispatcher.UIThread.RunJobs();
        return (window, main, main.projectViewModel, window.GetVisualDescendants().OfType<ProjectView>().Single());
    }

    public static Space CurrentSpace(ProjectView view) => (Space)view.FindControl<Carousel>("Slides").SelectedItem;

    /// <summary>
    /// Adds a block to UserItems at a point of the workspace, as the project loader does.
    /// </summary>
    public static T Place<T>(ProjectViewModel vm, double x, double y) where T : BaseCreateControl, new()
    {
        var block = new T();
        vm.coordNewItem = new Point(x, y);
        vm.UserItems.Add(block);
        Dispatcher.UIThread.RunJobs();
        return block;
    }

    public static Point Centre(Window window, Control control) =>
        control.TranslatePoint(new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), window).Value;

    /// <summary>
    /// Moves the mouse onto the block (which shows its handles), then clicks its named part.
    /// </summary>
    public static void ClickPart(Window window, BaseCreateControl block, string part, MouseButton button = MouseButton.Left)
    {
        window.MouseMove(Centre(window, block));
        Dispatcher.UIThread.RunJobs();
        Click(window, block.FindControl<Control>(part), button);
    }

    /// <summary>
    /// Links an output point of one block to an input point of another, as a user clicks them.
    /// </summary>
    public static void Link(Window window, BaseCreateControl from, string output, BaseCreateControl to, string input = "LeftBindingCreator1")
    {
        ClickPart(window, from, output);
        ClickPart(window, to, input);
    }

    public static void Click(Window window, Control control, MouseButton button = MouseButton.Left)
    {
        AvaloniaHeadlessPlatform.ForceRenderTimerTick();
        var point = Centre(window, control);
        window.MouseMove(point);
        window.MouseDown(point, button);
        window.MouseUp(point, button);
        Pump();
    }

    /// <summary>
    /// Runs what the program hands to the UI thread from elsewhere (commands, dialogs, redraws).
    /// </summary>
    public static void Pump()
    {
        for (int i = 0; i < 10; i++)
        {
            System.Threading.Thread.Sleep(10);
            Dispatcher.UIThread.RunJobs();
        }
    }

    public static void Drag(Window window, Point from, Point to, MouseButton button = MouseButton.Left)
    {
        window.MouseMove(from);
        window.MouseDown(from, button);
        for (int i = 1; i <= 5; i++)
            window.MouseMove(from + (to - from) * i / 5);
        window.MouseUp(to, button);
        Dispatcher.UIThread.RunJobs();
    }
}
