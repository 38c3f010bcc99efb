using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using EduControl.Models;
using EduControl.ViewModels;
using EduControl.Views;
using EduControl.Views.Controls;
using SkiaSharp;
using Xunit;
using static EduControl.Tests.TestApp;

namespace EduControl.Tests;

/// <summary>
/// The kit's stand-in from stubs/, started on a free local port; the editors opened while it
/// runs talk to it.
/// </summary>
sealed class StandIn : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new();

    public StandIn(string modules = "sun,camera,payload")
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        process = Process.Start(new ProcessStartInfo("dotnet",
            $"\"{Path.Combine(AppContext.BaseDirectory, "KitStandIn.dll")}\" --port {port} --modules {modules}")
        { RedirectStandardOutput = true })!;
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        KitUrl = $"http://127.0.0.1:{port}/";
        WaitFor(() => Output.Contains("Kit stand-in on"), 20);
    }

    public string Output { get { lock (output) return output.ToString(); } }

    public void Dispose()
    {
        KitUrl = null;
        process.Kill();
        process.WaitForExit();
    }
}

public class KitTests
{
    /// <summary>
    /// An editor connected to the stand-in with start → sun open → get data → if-else (condition:
    /// sun panels connected?), yes → take photo, no → timer.
    /// </summary>
    private static (MainWindow, ProjectViewModel, StartControl, SunPanelsGetControl) Mission()
    {
        var (window, _, vm, _) = OpenEditor();
        var start = Place<StartControl>(vm, 20, 100);
        var open = Place<SunPanelsOpenControl>(vm, 200, 100);
        var get = Place<SunPanelsGetControl>(vm, 400, 100);
        var ifElse = Place<IfElseControl>(vm, 650, 250);
        var question = Place<SunPanelsIsConnectControl>(vm, 650, 450);
        var photo = Place<CameraTakePhotoControl>(vm, 900, 250);
        var timer = Place<TimerControl>(vm, 400, 350);
        Link(window, start, "RightBindingCreator1", open);
        Link(window, open, "RightBindingCreator1", get);
        Link(window, get, "RightBindingCreator1", ifElse);
        Link(window, ifElse, "IfBindingCreator", question);
        Link(window, ifElse, "IfYesConditionBindingCreator", photo);
        Link(window, ifElse, "IfNoConditionBindingCreator", timer);
        WaitFor(() => vm.deviceHandler.isConnect, 5);
        return (window, vm, start, get);
    }

    private static void Run(MainWindow window, ProjectViewModel vm, StartControl start, int seconds = 30)
    {
        ClickPart(window, start, "StartButton");
        Assert.True(vm.deviceHandler.isRunCommandHandler);
        Assert.False(start.FindControl<Border>("StartButton").IsEnabled);
        WaitFor(() => !vm.deviceHandler.isRunCommandHandler, seconds);
        Assert.True(start.FindControl<Border>("StartButton").IsEnabled);
    }

    [AvaloniaFact]
    public void PingLoopFollowsTheKit()
    {
        var kit = new StandIn("sun,camera");
        var (_, _, vm, view) = OpenEditor();
        WaitFor(() => vm.deviceHandler.isConnect, 5);
        Assert.True(view.FindControl<Control>("IsSputnikConnect").IsVisible);
        Assert.True(vm.curDev.isSunModuleConnect);
        Assert.False(vm.curDev.isPayloadModuleConnect);

        kit.Dispose();
        WaitFor(() => !vm.deviceHandler.isConnect, 5);
        Assert.True(view.FindControl<Control>("IsSputnikNoConnect").IsVisible);
        Assert.False(vm.curDev.isSunModuleConnect);
    }

    [AvaloniaFact]
    public void PingLoopGoesOnAfterCancelInTheLeaveDialog()
    {
        var kit = new StandIn();
        var (window, main, vm, view) = OpenEditor();
        WaitFor(() => vm.deviceHandler.isConnect, 5);
        var dialog = SaveOpenTests.PressSave(window, view);
        Click(dialog, SaveOpenTests.Answer(dialog, "MainQuestion", 2));
        Assert.Same(vm, main.ContentViewModel);

        kit.Dispose();
        WaitFor(() => !vm.deviceHandler.isConnect, 5);
    }

    [AvaloniaFact]
    public void RunTakesTheYesBranchShowsReadingsAndKeepsFiftyPhotos()
    {
        using var kit = new StandIn();
        var (window, vm, start, get) = Mission();
        var doneReadings = new System.Collections.Concurrent.ConcurrentQueue<string>();
        vm.PropertyChanged += (_, e) =>
        {
            var state = vm.curDev;
            if (e.PropertyName == "curDev" && state.currentState == CurrentState.CommandIsDone) doneReadings.Enqueue(state.sunA + " " + state.sunB);
        };
        Directory.CreateDirectory("photo");
        for (int i = 0; i < 50; i++) File.WriteAllText($"photo/image_2000_{i:D2}.png", "");

        Run(window, vm, start);

        Assert.Contains("camera/takePhoto: done", kit.Output);
        Assert.DoesNotContain("timer/wait", kit.Output);
        Assert.Matches("^[1-9][0-9]*$", get.FindControl<TextBlock>("SunPanel1").Text + get.FindControl<TextBlock>("SunPanel2").Text);
        // The readings shown are those of the state that reported the measurement done.
        Assert.Contains(get.FindControl<TextBlock>("SunPanel1").Text + " " + get.FindControl<TextBlock>("SunPanel2").Text, doneReadings);
        WaitFor(() => !File.Exists("photo/image_2000_00.png") && Directory.GetFiles("photo").Length == 50, 10);
        var taken = SKBitmap.Decode(Directory.GetFiles("photo").Max());
        Assert.Equal((120, 160), (taken.Width, taken.Height));

        Assert.Contains("Операция прервана", vm.deviceHandler.ShownLog);
        window.GetVisualDescendants().OfType<ProjectView>().Single().FindControl<Button>("ClearLogButton")
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal("", vm.deviceHandler.ShownLog);
    }

    [AvaloniaFact]
    public void RunTakesTheNoBranchWhenTheConditionFails()
    {
        using var kit = new StandIn("camera");
        var (window, vm, start, get) = Mission();
        Run(window, vm, start);
        Assert.Contains("sun/isconnect: failed", kit.Output);
        Assert.Contains("timer/wait: done in 2 s", kit.Output);
        Assert.DoesNotContain("takePhoto", kit.Output);
        Assert.Equal("0", get.FindControl<TextBlock>("SunPanel1").Text);
    }

    [AvaloniaFact]
    public void FailedBlockIsMarkedAndEndsTheRun()
    {
        using var kit = new StandIn("camera");
        var (window, _, vm, _) = OpenEditor();
        var start = Place<StartControl>(vm, 20, 100);
        var on = Place<SunPanelsOpenControl>(vm, 200, 100);
        var question = Place<SunPanelsIsConnectControl>(vm, 400, 100);
        var timer = Place<TimerControl>(vm, 600, 100);
        Link(window, start, "RightBindingCreator1", on);
        Link(window, on, "RightBindingCreator1", question);
        Link(window, question, "RightBindingCreator1", timer);
        WaitFor(() => vm.deviceHandler.isConnect, 5);

        Run(window, vm, start);
        Assert.True(question.isModeEnable(question.Error));
        Assert.False(on.isModeEnable(on.Error));
        Assert.DoesNotContain("timer/wait", kit.Output);
    }

    [AvaloniaFact]
    public void BlockTimesOutWhenTheKitStopsAnswering()
    {
        var kit = new StandIn();
        var (window, _, vm, _) = OpenEditor();
        var start = Place<StartControl>(vm, 20, 100);
        var open = Place<SunPanelsOpenControl>(vm, 200, 100);
        var close = Place<SunPanelsCloseControl>(vm, 400, 100);
        Link(window, start, "RightBindingCreator1", open);
        Link(window, open, "RightBindingCreator1", close);
        WaitFor(() => vm.deviceHandler.isConnect, 5);

        ClickPart(window, start, "StartButton");
        WaitFor(() => kit.Output.Contains("sun/open"), 5);
        kit.Dispose();
        WaitFor(() => !vm.deviceHandler.isRunCommandHandler, 15);
        Assert.False(open.isModeEnable(open.Error));
        Assert.True(start.FindControl<Border>("StartButton").IsEnabled);
    }

    [AvaloniaFact]
    public void StopButtonEndsAWhileLoop()
    {
        using var kit = new StandIn();
        var (window, _, vm, view) = OpenEditor();
        var start = Place<StartControl>(vm, 20, 100);
        var loop = Place<WhileControl>(vm, 250, 100);
        var timer = Place<TimerControl>(vm, 500, 100);
        Link(window, start, "RightBindingCreator1", loop);
        Link(window, loop, "RightBindingCreator1", timer);
        Link(window, timer, "RightBindingCreator1", loop, "InputWhileBindingCreator");
        WaitFor(() => vm.deviceHandler.isConnect, 5);

        ClickPart(window, start, "StartButton");
        WaitFor(() => kit.Output.Split("timer/wait").Length > 2, 15);
        Assert.True(view.FindControl<Button>("StopButton").IsVisible);
        view.FindControl<Button>("StopButton").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        WaitFor(() => !vm.deviceHandler.isRunCommandHandler, 5);
        Assert.False(view.FindControl<Button>("StopButton").IsVisible);
    }

    [AvaloniaFact]
    public void WithoutTheKitStartAndWifiIconShowTheWarning()
    {
        var (window, _, vm, view) = OpenEditor();
        var start = Place<StartControl>(vm, 20, 100);
        ClickPart(window, start, "StartButton");
        var warning = Assert.IsType<WarningMessageWindow>(Assert.Single(window.OwnedWindows));
        Assert.Equal("Device not connected!", ((WarningMessageViewModel)warning.DataContext).Message);
        Assert.False(vm.deviceHandler.isRunCommandHandler);
        Click(warning, warning.GetVisualDescendants().OfType<Button>().Single());
        Assert.Empty(window.OwnedWindows);

        Click(window, view.FindControl<Control>("IsSputnikNoConnect"));
        Assert.IsType<WarningMessageWindow>(Assert.Single(window.OwnedWindows));
    }

    [AvaloniaFact]
    public void AccessPointIsRenamedAfterTheTeachersPassword()
    {
        using var kit = new StandIn();
        var (window, _, vm, view) = OpenEditor();
        Environment.SetEnvironmentVariable("EDUCONTROL_TEACHER_PASSWORD", "Teacher-42");
        WaitFor(() => vm.deviceHandler.isConnect, 5);
        Click(window, view.FindControl<Control>("IsSputnikConnect"));
        var dialog = Assert.IsType<ChangePasswordModelWindow>(Assert.Single(window.OwnedWindows));
        var model = (ChangePasswordViewModel)dialog.DataContext;

        model.Password = "password";
        Click(dialog, dialog.FindControl<Button>("EnterPassword"));
        Assert.False(dialog.FindControl<StackPanel>("ChangePassword").IsVisible);
        model.Password = "Teacher-42";
        Click(dialog, dialog.FindControl<Button>("EnterPassword"));
        Assert.True(dialog.FindControl<StackPanel>("ChangePassword").IsVisible);

        dialog.GetVisualDescendants().OfType<TextBox>().Last().Text = "Zentenex Sat7";
        Click(dialog, (Button)dialog.FindControl<StackPanel>("SetName").Children[0]);
        WaitFor(() => kit.Output.Contains("access point name: ZentenexSat7"), 5);
        Assert.Empty(window.OwnedWindows);
    }

    [AvaloniaFact]
    public void AccessPointNameRules()
    {
        NewWorkFolder();
        var model = new ChangePasswordViewModel();
        model.EnterPassword.Execute().Subscribe();     // no password set: nothing opens the dialog
        Assert.False(model.isPasswordCorrect);
        model.WifiName = "MySat";                      // no kit prefix: kept as it was
        Assert.Equal("Zentenex", model.WifiName);
        model.WifiName = "ZentenexСпутник";             // Cyrillic
        Assert.Equal("Zentenex", model.WifiName);
        model.WifiName = "Zentenex_123456789012";      // 21 characters
        Assert.Equal("Zentenex", model.WifiName);
        model.WifiName = "my Zentenex 7";               // spaces go, text before the prefix goes
        Assert.Equal("Zentenex7", model.WifiName);
    }

    [AvaloniaFact]
    public void PhotoPanelListsAndDeletesPhotos()
    {
        var (window, _, vm, view) = OpenEditor();
        Directory.CreateDirectory("photo");
        foreach (var name in new[] { "image_2026_1_1_9_0_1.png", "image_2026_1_1_9_0_2.png" })
            using (var file = File.Create("photo/" + name))
                new SKBitmap(4, 6).Encode(SKEncodedImageFormat.Png, 100).SaveTo(file);
        File.WriteAllText("photo/notes.txt", "");

        Click(window, view.FindControl<Control>("PhotoButton"));
        Assert.True(view.FindControl<SplitView>("PhotoPanel").IsPaneOpen);
        Assert.Equal(new[] { "image_2026_1_1_9_0_2.png", "image_2026_1_1_9_0_1.png" }, vm.Photos.Select(p => p.name));
        Assert.Equal(4, vm.Photos[0].image.PixelSize.Width);

        vm.SelectedPhotos.Add(vm.Photos[1]);
        Dispatcher.UIThread.RunJobs();
        Assert.True(view.FindControl<Button>("SavePhotosButton").IsVisible);
        view.FindControl<Button>("DeletePhotosButton").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(new[] { "image_2026_1_1_9_0_2.png" }, vm.Photos.Select(p => p.name));
        Assert.False(File.Exists("photo/image_2026_1_1_9_0_1.png"));
    }
}
