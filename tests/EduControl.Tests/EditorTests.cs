using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using EduControl.Views.Controls;
using Material.Icons;
using Material.Icons.Avalonia;
using Xunit;
using static EduControl.Tests.TestApp;

namespace EduControl.Tests;

public class EditorTests
{
    [AvaloniaFact]
    public void BlockDraggedFromThePaletteLandsOnTheWorkspace()
    {
        var (window, _, vm, view) = OpenEditor();
        var logo = Centre(window, view.FindControl<Image>("SXE_logo"));
        window.MouseDown(logo, MouseButton.Left);
        window.MouseUp(logo, MouseButton.Left);
        view.FindControl<ToggleButton>("SystemButton").IsChecked = true;
        Dispatcher.UIThread.RunJobs();

        var palette = view.FindControl<StackPanel>("SystemControlsPanel").Children.OfType<TimerControl>().Single();
        for (int i = 0; i < 30; i++) // the pane slides open
        {
            System.Threading.Thread.Sleep(20);
            AvaloniaHeadlessPlatform.ForceRenderTimerTick();
        }
        Drag(window, Centre(window, palette), new Point(700, 300));

        var placed = Assert.IsType<TimerControl>(Assert.Single(vm.UserItems));
        Assert.NotSame(palette, placed);
        Assert.Same(CurrentSpace(view), placed.Parent);
        // Where it was grabbed stays under the pointer (give or take the pane still sliding).
        Assert.InRange(Centre(window, placed).X, 695, 705);
        Assert.Equal(300, Centre(window, placed).Y);
        Assert.Empty(view.FindControl<Canvas>("Canvas2").Children);
    }

    [AvaloniaFact]
    public void PlacedBlocksGoOnTheWorkspaceAndStartBlocksAreRegistered()
    {
        var (_, _, vm, view) = OpenEditor();
        var timer = Place<TimerControl>(vm, 300, 200);
        var start = Place<StartControl>(vm, 100, 200);

        Assert.Equal(new BaseCreateControl[] { timer, start }, CurrentSpace(view).Children.OfType<BaseCreateControl>());
        Assert.Equal(new Point(300, 200), timer.Bounds.Position);
        Assert.True(timer.isModeEnable(timer.Transparency));
        Assert.False(start.isModeEnable(start.Transparency));
        Assert.Empty(vm.deviceHandler.algoritms[start]);
    }

    [AvaloniaFact]
    public void LinksFollowBlocksAndBuildTheStartBlocksAlgorithm()
    {
        var (window, _, vm, view) = OpenEditor();
        var start = Place<StartControl>(vm, 100, 100);
        var timer = Place<TimerControl>(vm, 400, 100);
        var ifElse = Place<IfElseControl>(vm, 700, 100);

        Link(window, start, "RightBindingCreator1", timer);
        Link(window, timer, "RightBindingCreator1", ifElse);

        Assert.Equal(2, vm.LineBindings.Count);
        Assert.Equal(new BaseCreateControl[] { timer, ifElse }, vm.deviceHandler.algoritms[start]);
        Assert.False(ifElse.isModeEnable(ifElse.Transparency));
        Assert.All(vm.LineBindings, l => Assert.Contains(l.Line, CurrentSpace(view).Children));

        var line = timer.LeftLineBindings[0].lineBinding.Line;
        var before = line.Points.Last();
        Drag(window, Centre(window, timer), Centre(window, timer) + new Point(0, 200));
        Assert.Equal(before + new Point(0, 200), line.Points.Last());

        // Rotating the timer moves its points: the input goes to the top edge.
        ClickPart(window, timer, "ChangeOrientationItem");
        Assert.Equal(BaseCreateControl.Orientation.Vertical, timer.orientation);
        Assert.Equal(new Point(timer.Bounds.Center.X, timer.Bounds.Top + 5), line.Points.Last());

        ClickPart(window, ifElse, "LeftBindingCreator1", MouseButton.Right);
        Assert.Single(vm.LineBindings);
        Assert.Null(timer.RightLineBindings[0].lineBinding);
        Assert.Equal(new BaseCreateControl[] { timer }, vm.deviceHandler.algoritms[start]);
        Assert.True(ifElse.isModeEnable(ifElse.Transparency));
    }

    [AvaloniaFact]
    public void DeletingABlockTakesItsLinksAlong()
    {
        var (window, _, vm, view) = OpenEditor();
        var start = Place<StartControl>(vm, 100, 100);
        var timer = Place<TimerControl>(vm, 400, 100);
        Link(window, start, "RightBindingCreator1", timer);

        ClickPart(window, timer, "DeleteItem");

        Assert.Equal(new BaseCreateControl[] { start }, vm.UserItems);
        Assert.Empty(vm.LineBindings);
        Assert.Null(start.RightLineBindings[0].lineBinding);
        Assert.Empty(vm.deviceHandler.algoritms[start]);
        Assert.Equal(new Control[] { start }, CurrentSpace(view).Children);
    }

    [AvaloniaFact]
    public void WhileLoopIsWalkedOnceWhenTheAlgorithmIsBuilt()
    {
        var (window, _, vm, _) = OpenEditor();
        var start = Place<StartControl>(vm, 100, 100);
        var loop = Place<WhileControl>(vm, 400, 100);
        var timer = Place<TimerControl>(vm, 700, 100);
        Link(window, start, "RightBindingCreator1", loop);
        Link(window, loop, "RightBindingCreator1", timer);
        Link(window, timer, "RightBindingCreator1", loop, "InputWhileBindingCreator");

        Assert.Equal(new BaseCreateControl[] { loop, timer }, vm.deviceHandler.algoritms[start]);
    }

    [AvaloniaFact]
    public void SelectionBoxSelectsTouchedBlocksAndDeleteRemovesThem()
    {
        var (window, _, vm, view) = OpenEditor();
        var inside = Place<TimerControl>(vm, 300, 300);    // 140x80
        var touched = Place<TimerControl>(vm, 500, 300);   // overlaps the box's right edge
        var edge = Place<TimerControl>(vm, 300, 500);      // its top lies on the box's bottom edge
        var outside = Place<TimerControl>(vm, 900, 300);
        var top = CurrentSpace(view).TranslatePoint(new Point(0, 0), window).Value;

        Drag(window, top + new Point(250, 250), top + new Point(550, 500));

        Assert.Equal(new Control[] { inside, touched }, vm.SelectedItemsList);
        Assert.True(inside.isModeEnable(inside.Allocation));
        Assert.False(edge.isModeEnable(edge.Allocation));
        Assert.DoesNotContain(CurrentSpace(view).Children, c => c is Views.Controls.LineControls.AllocationControl);

        // Dragging one selected block moves them all, and each keeps its own new position.
        Drag(window, Centre(window, inside), Centre(window, inside) - new Point(0, 100));
        Assert.Equal(new[] { new Point(300, 200), new Point(500, 200) }, new[] { inside.Bounds.Position, touched.Bounds.Position });
        Assert.Equal(new[] { inside.Bounds.Position, touched.Bounds.Position }, new[] { inside.Coordinate, touched.Coordinate });

        view.FindControl<Button>("ClearButton").Focus();
        window.KeyPress(Key.Delete, RawInputModifiers.None, PhysicalKey.Delete, null);
        Assert.Equal(new BaseCreateControl[] { edge, outside }, vm.UserItems);
        Assert.Equal(new Control[] { edge, outside }, CurrentSpace(view).Children);
    }

    [AvaloniaFact]
    public void MiddleDragPansEveryBlock()
    {
        var (window, _, vm, _) = OpenEditor();
        var a = Place<TimerControl>(vm, 300, 300);
        var b = Place<StartControl>(vm, 600, 100);
        Drag(window, new Point(800, 500), new Point(700, 550), MouseButton.Middle);
        Assert.Equal(new Point(200, 350), a.Bounds.Position);
        Assert.Equal(new Point(500, 150), b.Bounds.Position);
    }

    [AvaloniaFact]
    public void WorkspacesAreAddedUpToFiveAndDeletedWithTheirBlocks()
    {
        var (_, _, vm, view) = OpenEditor();
        var slides = view.FindControl<Carousel>("Slides");
        var tabs = view.FindControl<ToggleSpacePanel>("SpacesPanel");
        var pencil = view.GetVisualDescendants().OfType<Button>().Single(b => b.Content is MaterialIcon { Kind: MaterialIconKind.Pencil });

        pencil.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(1, slides.SelectedIndex);
        var second = Place<TimerControl>(vm, 300, 300);
        Assert.Same(slides.Items[1], second.Parent);
        for (int i = 0; i < 5; i++) pencil.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(5, slides.Items.Count);
        Assert.Equal(new[] { "Space 1", "Space 2", "Space 3", "Space 4", "Space 5" },
            tabs.Children.Select(t => t.FindControl<TextBlock>("TextBlock").Text));

        var firstTab = tabs.Children[0].FindControl<ToggleButton>("Toggle");
        firstTab.IsChecked = true;
        firstTab.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(0, slides.SelectedIndex);

        tabs.Children[1].GetVisualDescendants().OfType<Button>().Single(b => b is not ToggleButton).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
        Assert.Equal(4, slides.Items.Count);
        Assert.Empty(vm.UserItems);
        Assert.Equal("Space 2", tabs.Children[1].FindControl<TextBlock>("TextBlock").Text);
    }
}
