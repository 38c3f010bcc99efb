using System;
using System.Globalization;
using System.IO;
using Avalonia;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using EduControl;
using EduControl.Tests;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EduControl.Tests;

public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>()
        .UseSkia()
        .UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false })
        .UseReactiveUI();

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
        return dir;
    }
}
