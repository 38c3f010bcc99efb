/*
 * Headless UI tests check that the main page lists saved projects and switches its language, and
 * that the user list is built from user folders. Each test first calls TestApp.NewWorkFolder, so
 * relative paths such as projects and users resolve inside a fresh empty folder. The first test
 * shows the main window and runs dispatcher jobs so the visual tree is built. It then reads every
 * TextBlock text, presses Space on the focused language toggle, and reads the texts again. The
 * second test calls UpdateUsers on the main page view model directly, before and after creating
 * user folders.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Avalonia.VisualTree;
using EduControl.ViewModels;
using EduControl.Views;
using Xunit;

namespace EduControl.Tests;

public class MainPageTests
{
    [AvaloniaFact]
    public void MainPageListsSavedProjectsAndSwitchesLanguage()
    {
        TestApp.NewWorkFolder();
        Directory.CreateDirectory("projects");
        File.WriteAllText("projects/alpha.json", "{\"spaces\":[{\"space\":[]}]}");
        File.WriteAllText("projects/beta.json", "{\"spaces\":[{\"space\":[]}]}");
        File.WriteAllText("projects/notes.txt", "");
        // Neither Russian nor English: the program starts in English, texts and toggle alike.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

        var window = new MainWindow { DataContext = new MainWindowViewModel() };
        window.Show();
        // Without running queued jobs, the bindings and layout would not be applied before the
        // texts are read.
        Dispatcher.UIThread.RunJobs();

        var texts = window.GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text).ToList();
        Assert.Contains("alpha", texts);
        Assert.Contains("beta", texts);
        Assert.DoesNotContain("notes", texts);
        Assert.Contains("Projects", texts);
        Assert.Contains("Create project", texts);

        var toggle = window.GetVisualDescendants().OfType<ToggleButton>().First(b => b.Classes.Contains("LanguageSwitch"));
        Assert.Equal("EN", toggle.Content);
        toggle.Focus();
        // A press and a release are both sent, as a real keyboard would send them.
        window.KeyPressQwerty(PhysicalKey.Space, RawInputModifiers.None);
        window.KeyReleaseQwerty(PhysicalKey.Space, RawInputModifiers.None);
        Dispatcher.UIThread.RunJobs();

        texts = window.GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text).ToList();
        Assert.Equal("RU", toggle.Content);
        Assert.Contains("Проекты", texts);
        Assert.Contains("Создать проект", texts);
    }

    [AvaloniaFact]
    public void UpdateUsersMakesOneUserPerFolderWithItsProjects()
    {
        TestApp.NewWorkFolder();
        var page = new MainWindowViewModel().MainPage;
        // With no users folder yet, this call is expected to leave the list empty and to create
        // the folder.
        page.UpdateUsers();
        Assert.Empty(page.Users);
        Assert.True(Directory.Exists("users"));

        Directory.CreateDirectory("users/bob/projects");
        Directory.CreateDirectory("users/ann/projects");
        File.WriteAllText("users/ann/projects/robot.json", "{}");
        File.WriteAllText("users/ann/projects/robot.JSON", "{}");
        page.UpdateUsers();

        // bob's folder is created first, yet ann is expected first, so users are expected in name
        // order.
        Assert.Equal(new[] { "ann", "bob" }, page.Users.Select(u => u.Name));
        Assert.Equal(new[] { "robot" }, page.Users[0].Projects.Select(p => p.Description));
        Assert.Empty(page.Users[1].Projects);
        // The first user in the list is expected to become the selected one.
        Assert.Same(page.Users[0], page.SelectedUser);
    }
}
