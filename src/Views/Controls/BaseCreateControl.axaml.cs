/*
 * Base Avalonia user control for blocks placed on a project canvas. It handles dragging, either
 * alone or as part of a selection, a stack of display modes, and line links between connector
 * borders on its left and right sides. Modes are changed only through the Modes list, whose change
 * handler runs each mode's on/off delegates, so adding or removing a mode applies or reverts it at
 * once. A link is made in two clicks, with state held in ProjectViewModel: a right-side connector
 * fills the first slot and a left-side connector fills the second. Once both are set,
 * CreateBinding builds a LineBinding, stores it on both BindingItems and in vm.LineBindings, and
 * clears the slots; moving a block calls RewriteBindings so its attached lines update.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reactive.Subjects;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using EduControl.Localization;
using EduControl.ViewModels;
using EduControl.Views.Controls;


namespace EduControl.Views.Controls;

/// <summary>
/// Pairs one connector Border with its owning block, a selection flag and the LineBinding attached
/// to it, which stays null while the connector is unlinked.
/// </summary>
public class BindingItem : ReactiveUI.ReactiveObject
{
    public BaseCreateControl parent;

    /// <summary>
    /// Changed only by SelectItemBinding and DeselectItemBinding in this code, which also recolour
    /// the border to match.
    /// </summary>
    public bool isSelect = false;
    public Border item;
    public LineBinding lineBinding;

    public BindingItem(Border border, BaseCreateControl parent)
    {
        this.parent = parent;
        item = border;
        // A new connector starts unlinked; the click handlers compare lineBinding with null to
        // tell a free connector from a linked one.
        lineBinding = null;
    }
}

public partial class BaseCreateControl : UserControl
{
    /// <summary>
    /// The constructor reads it from the application resources under the key Localizer.
    /// </summary>
    public readonly LocalizationService _localizer;

    public LocalizationService Localizer => _localizer;

    /// <summary>
    /// This is a separate enum from Avalonia.Layout.Orientation, which is why SetTooltip spells out
    /// the Avalonia type in full.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public delegate void ControlModeOn();

    public delegate void ControlModeOff();

    /// <summary>
    /// Holds the callbacks run when a mode enters and leaves Modes; the constructor builds six
    /// instances bound to virtual hooks, so subclasses change a mode's effect by overriding the
    /// hook.
    /// </summary>
    public class ControlMode
    {
        public ControlModeOn ModeOn;
        public ControlModeOff ModeOff;

        public ControlMode(ControlModeOn modeOn, ControlModeOff modeoff)
        {
            ModeOn = modeOn;
            ModeOff = modeoff;
        }
    }

    /// <summary>
    /// Top-left of the block on the canvas, kept in step with Canvas.Left and Canvas.Top while
    /// dragging and set to drop point minus ClickCoord when an item is dropped onto Canvas2.
    /// </summary>
    public Point Coordinate = new();
    /// <summary>
    /// Pointer offset inside the control at press time. Subtracting it keeps the grab point under
    /// the cursor: grabbed at (10,5) with the pointer at canvas (110,55) gives Left 100 and Top 50.
    /// </summary>
    public Point ClickCoord = new();
    public bool isBindingCreatingMode = false;
    public bool isOpacityModeOn = false;
    /// <summary>
    /// When true, a drag moves every item in vm.SelectedItemsList by the same offset instead of
    /// moving this control alone.
    /// </summary>
    public bool isAllocationModeOn = false;

    /// <summary>
    /// Connectors on the left side form the second end of a link; GetCurrentBindingItem searches
    /// this list and RightLineBindings.
    /// </summary>
    public AvaloniaList<BindingItem> LeftLineBindings;

    public AvaloniaList<BindingItem> RightLineBindings;

    private AvaloniaList<ControlMode> _Modes;
    private Orientation _orientation;

    public ControlMode Allocation;
    public ControlMode Running;
    public ControlMode Setting;
    public ControlMode Transparency;
    public ControlMode Block;
    public ControlMode Error;

    private Point _pos;

    private string _command = "default";

    /// <summary>
    /// The ControlMode objects must exist before any mode is added, and the handler is attached to
    /// the new list. A list assigned later through the Modes setter would not have this handler,
    /// and modes added to it would not take effect.
    /// </summary>
    public BaseCreateControl()
    {
        _localizer = (LocalizationService)Application.Current.Resources["Localizer"];

        InitializeComponent();

        Allocation = new ControlMode(AllocationModeOn, AllocationModeOff);
        Running = new ControlMode(RunningModeOn, RunningModeOff);
        Setting = new ControlMode(SettingModeOn, SettingModeOff);
        Transparency = new ControlMode(TransparencyModeOn, TransparencyModeOff);
        Block = new ControlMode(BlockModeOn, BlockModeOff);
        Error = new ControlMode(ErrorModeOn, ErrorModeOff);

        Modes = new AvaloniaList<ControlMode>();
        Modes.CollectionChanged += ControlModesOnCollectionChanged;
    }


    /// <summary>
    /// Builds a two-line tooltip with a 16-point heading and 14-point text; pressing or dragging
    /// the block clears it.
    /// </summary>
    public void SetTooltip(string heading, string text)
    {
        var headingBlock = new TextBlock {Text = heading, FontSize = 16};
        var textBlock = new TextBlock {Text = text, FontSize = 14};

        var stackPanel = new StackPanel {Orientation = Avalonia.Layout.Orientation.Vertical};
        stackPanel.Children.Add(headingBlock);
        stackPanel.Children.Add(textBlock);

        ToolTip.SetTip(this, stackPanel);
    }

    public void ResetTooltip() => ToolTip.SetTip(this, null);

    public virtual string command { get; set; }

    /// <summary>
    /// The setter calls ChangeOrientationBindingItems on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public Orientation orientation
    {
        get => _orientation;
        set
        {
            _orientation = value;
            ChangeOrientationBindingItems();
        }
    }

    public AvaloniaList<ControlMode> Modes
    {
        get => _Modes;
        set => _Modes = value;
    }

    /// <summary>
    /// Modes works as a stack, and only the first entry of NewItems or OldItems is handled. While
    /// Block is listed, any added mode other than Block, Running or Error is removed at once. That
    /// removal re-enters this handler as a Remove. For example, with Modes=[Block], ModeOn(Setting)
    /// adds and then removes Setting, runs SettingModeOff, and runs BlockModeOn again.
    /// </summary>
    private void ControlModesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action.Equals(NotifyCollectionChangedAction.Add))
        {
            if (isModeEnable(Block))
            {
                if (e.NewItems?[0] != Block && e.NewItems?[0] != Running && e.NewItems?[0] != Error)
                {
                    Modes.Remove(e.NewItems[0] as ControlMode);
                    return;
                }
            }

            (e.NewItems?[0] as ControlMode)?.ModeOn();
        }

        // The removed mode is reverted, then the last remaining mode is applied again so it wins
        // over the reverted state: removing Setting from [Transparency, Setting] runs
        // SettingModeOff and then TransparencyModeOn.
        if (e.Action.Equals(NotifyCollectionChangedAction.Remove))
        {
            (e.OldItems?[0] as ControlMode)?.ModeOff();

            if (Modes.Count > 0)
                Modes[^1]?.ModeOn();
        }
    }

    /// <summary>
    /// Adding a mode that is already listed adds a second entry; ModeOff removes one entry at a
    /// time, so the mode stays enabled until every copy is gone.
    /// </summary>
    public void ModeOn(ControlMode mode)
    {
        Modes.Add(mode);
    }

    public void ModeOff(ControlMode mode)
    {
        Modes.Remove(mode);
    }

    /// <summary>
    /// IndexOf compares by reference because ControlMode does not override Equals, so only the
    /// instances created in the constructor match.
    /// </summary>
    public bool isModeEnable(ControlMode mode)
    {
        return Modes.IndexOf(mode) > -1;
    }

    /// <summary>
    /// Opacity 0.6 marks the mode; TransparencyModeOff sets 1 whatever the opacity was before.
    /// </summary>
    public void TransparencyModeOn()
    {
        isOpacityModeOn = true;
        this.Opacity = 0.6;
    }

    public void TransparencyModeOff()
    {
        isOpacityModeOn = false;
        this.Opacity = 1;
    }

    /// <summary>
    /// Empty hooks for subclasses; the Modes change handler runs them when the matching ControlMode
    /// is added or removed.
    /// </summary>
    public virtual void RunningModeOn()
    {
    }

    public virtual void RunningModeOff()
    {
    }

    public virtual void SettingModeOn()
    {
    }

    public virtual void SettingModeOff()
    {
    }

    public virtual void AllocationModeOn()
    {
    }

    public virtual void AllocationModeOff()
    {
    }

    public virtual void BlockModeOn()
    {
    }

    public virtual void BlockModeOff()
    {
    }

    public virtual void ErrorModeOn()
    {
    }

    public virtual void ErrorModeOff()
    {
    }


    /// <summary>
    /// A left press starts a drag unless Block is active and records ClickCoord relative to the
    /// sender. Left and middle presses are marked handled, while a right press is left unhandled so
    /// it can bubble. base.OnPointerPressed runs for every non-null sender.
    /// </summary>
    public void InputElement_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
        if (sender != null)
        {
            if (e.GetCurrentPoint(null).Properties.IsLeftButtonPressed)
            {
                if (ToolTip.GetTip(this) != null) ResetTooltip();
                
                if (!isModeEnable(Block))
                {
                    _isDrag = true;
                    ClickCoord = e.GetPosition(sender as Control);
                }

                e.Handled = true;
            }
            else if (e.GetCurrentPoint(null).Properties.IsRightButtonPressed)
            {
            }
            else if (e.GetCurrentPoint(null).Properties.IsMiddleButtonPressed)
            {
                e.Handled = true;
            }

            base.OnPointerPressed(e);
        }
    }

    /// <summary>
    /// The sender must be a Control. If its parent is named Canvas2, the release drops a new item:
    /// with the pointer at (300,200) in top-level coordinates and ClickCoord (20,10), Coordinate
    /// becomes (280,190) and the control is added to vm.UserItems. Otherwise the release ends an
    /// ordinary drag and refreshes its lines.
    /// </summary>
    public void InputElement_OnPointerReleased(object sender, PointerReleasedEventArgs e)
    {
        if ((sender as Control)!.Parent?.Name == "Canvas2")
        {
            _isDrag = false;
            if (sender is BaseCreateControl control && DataContext is ProjectViewModel vm)
            {
                vm.coordNewItem = e.GetPosition(null);

                Coordinate = vm.coordNewItem - ClickCoord;
                vm.UserItems.Add(control);
            }
        }
        else
        {
            if (sender != null)
            {
                if (!isModeEnable(Block))
                {
                    _isDrag = false;
                    RewriteBindings(sender);
                }
            }
        }

        e.Handled = true;
    }

    /// <summary>
    /// Hovering over a control whose parent is a Space pushes Setting onto Modes; leaving pops it,
    /// and the Modes handler applies both changes.
    /// </summary>
    public void InputElement_OnPointerEntered(object sender, PointerEventArgs e)
    {
        if ((sender as Control)!.Parent is Space)
        {
            ModeOn(Setting);
            e.Handled = true;
        }
    }

    public void InputElement_OnPointerExited(object sender, PointerEventArgs e)
    {
        if ((sender as Control)!.Parent is Space)
        {
            ModeOff(Setting);
        }
    }


    /// <summary>
    /// Set by a left press unless Block is active and cleared on release; OnPointerMoved does
    /// nothing while it is false.
    /// </summary>
    public bool _isDrag = false;

    public bool _isSettingMode = false;

    /// <summary>
    /// In a single drag, the sender is placed relative to the parent Canvas, Coordinate is updated
    /// to match, and its lines are rewritten on every move event.
    /// </summary>
    public void InputElement_OnPointerMoved(object sender, PointerEventArgs e)
    {
        if (_isDrag)
        {
            if (ToolTip.GetTip(this) != null) ResetTooltip();
            
            if (!isAllocationModeOn)
            {
                Canvas.SetLeft(sender as AvaloniaObject, e.GetPosition(Parent as Canvas).X - ClickCoord.X);
                Canvas.SetTop(sender as AvaloniaObject, e.GetPosition(Parent as Canvas).Y - ClickCoord.Y);
                Coordinate =
                    new Point(e.GetPosition(Parent as Canvas).X - ClickCoord.X,
                        e.GetPosition(Parent as Canvas).Y - ClickCoord.Y);
                RewriteBindings(sender);
            }
            else
            {
                if (DataContext is ProjectViewModel vm)
                {
                    // The offset is the pointer position inside this control minus the grab point.
                    // Because the control itself moves, each event yields the movement since its
                    // last laid-out position, which is added to each item's current Bounds:
                    // pointer (14,7) with ClickCoord (10,10) shifts every selected item by
                    // (+4,-3).
                    var coord = e.GetPosition(this);
                    var deltaX = coord.X - ClickCoord.X;
                    var deltaY = coord.Y - ClickCoord.Y;

                    var selectItems = vm.SelectedItemsList;
                    foreach (var item in selectItems)
                    {
                        Canvas.SetLeft(item, item.Bounds.X + deltaX);
                        Canvas.SetTop(item, item.Bounds.Y + deltaY);

                        if (item is BaseCreateControl block)
                        {
                            // Each selected block keeps its own new position.
                            block.Coordinate = new Point(item.Bounds.X + deltaX, item.Bounds.Y + deltaY);
                        }
                    }

                    // Lines are rewritten in a second pass, after every selected block has its new
                    // Coordinate, so no line is redrawn while only some of the selection has
                    // moved.
                    foreach (var item in selectItems)
                    {
                        (item as BaseCreateControl).RewriteBindings(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only when sender is a BaseCreateControl and DataContext is a ProjectViewModel. It calls
    /// Update on every attached line on both sides and passes firstbuild, which defaults to true;
    /// null entries and unlinked connectors are skipped.
    /// </summary>
    public virtual void RewriteBindings(object sender, bool firstbuild = true)
    {
        if (sender is BaseCreateControl control && DataContext is ProjectViewModel vm)
        {
            foreach (var item in LeftLineBindings) item?.lineBinding?.Update(firstbuild);

            foreach (var item in RightLineBindings) item?.lineBinding?.Update(firstbuild);
        }
    }

    /// <summary>
    /// For each linked connector, clears the other end's link and deselects it on the other block.
    /// It then removes from vm.LineBindings every line whose end on this side is that connector,
    /// iterating backward so RemoveAt does not skip entries.
    /// </summary>
    public virtual void DeleteBindings(ProjectViewModel vm)
    {
        foreach (var item in LeftLineBindings)
            if (item?.lineBinding is not null)
            {
                item.lineBinding.LeftBindingItem.lineBinding = null;
                item.lineBinding?.LeftItem?.DeselectItemBinding(item.lineBinding.LeftBindingItem);
                for (var i = vm.LineBindings.Count - 1; i >= 0; i--)
                {
                    if (vm.LineBindings[i].RightBindingItem == item)
                    {
                        item.lineBinding = null;
                        vm.LineBindings.RemoveAt(i);
                    }
                }
            }

        foreach (var item in RightLineBindings)
            if (item?.lineBinding is not null)
            {
                item.lineBinding.RightBindingItem.lineBinding = null;
                item.lineBinding?.RightItem?.DeselectItemBinding(item.lineBinding.RightBindingItem);
                for (var i = vm.LineBindings.Count - 1; i >= 0; i--)
                    if (vm.LineBindings[i].LeftBindingItem == item)
                    {
                        item.lineBinding = null;
                        vm.LineBindings.RemoveAt(i);
                    }
            }
    }

    /// <summary>
    /// Linear search of both lists that returns null for an unregistered border; if a border were
    /// in both lists, the right-side match wins because that list is checked last.
    /// </summary>
    public BindingItem GetCurrentBindingItem(Border border)
    {
        BindingItem bindingItem = null;

        foreach (var item in LeftLineBindings)
            if (item.item == border)
                bindingItem = item;

        foreach (var item in RightLineBindings)
            if (item.item == border)
                bindingItem = item;

        return bindingItem;
    }

    public virtual bool IsItemBindingSelected(BindingItem item)
    {
        return item.isSelect;
    }

    /// <summary>
    /// Brown marks a selected or linked connector, and DarkBlue a free one.
    /// </summary>
    public virtual void SelectItemBinding(BindingItem item)
    {
        item.isSelect = true;
        item.item.BorderBrush = Brushes.Brown;
    }

    public virtual void DeselectItemBinding(BindingItem item)
    {
        item.isSelect = false;
        item.item.BorderBrush = Brushes.DarkBlue;
    }

    /// <summary>
    /// All four view-model slots must be set. The slots are read first, the line is attached to
    /// both connectors and registered, and then the slots are cleared so the next click starts a
    /// new link.
    /// </summary>
    public void CreateBinding()
    {
        if (this.DataContext is ProjectViewModel vm)
        {
            var line = new LineBinding(vm.FirstElementOfBinding, vm.FirstBindingItem, vm.SecondElementOfBinding,
                vm.SecondBindingItem, vm);

            vm.FirstBindingItem.lineBinding = line;
            vm.SecondBindingItem.lineBinding = line;

            vm.LineBindings.Add(line);

            vm.FirstElementOfBinding = null;
            vm.FirstBindingItem = null;
            vm.SecondElementOfBinding = null;
            vm.SecondBindingItem = null;
        }
    }

    /// <summary>
    /// Performs the same steps as CreateBinding, reading and then clearing the same four slots.
    /// </summary>
    public void CreateBindingFromProject()
    {
        if (this.DataContext is ProjectViewModel vm)
        {
            var line = new LineBinding(vm.FirstElementOfBinding, vm.FirstBindingItem, vm.SecondElementOfBinding,
                vm.SecondBindingItem, vm);

            vm.FirstBindingItem.lineBinding = line;
            vm.SecondBindingItem.lineBinding = line;

            vm.LineBindings.Add(line);

            vm.FirstElementOfBinding = null;
            vm.FirstBindingItem = null;
            vm.SecondElementOfBinding = null;
            vm.SecondBindingItem = null;
        }
    }

    public virtual void ChangeOrientationBindingItems()
    {
        if (orientation == Orientation.Horizontal)
        {
            
        }
        else if (orientation == Orientation.Vertical)
        {
            
        }
    }

    /// <summary>
    /// A left click on a left connector is ignored while the second slot is already filled. A
    /// selected, unlinked connector cancels: it is deselected, the second slot is cleared, and the
    /// cursor line stops. Otherwise, if this block is not the first end, the connector fills the
    /// second slot and either completes the link or starts the cursor line.
    /// </summary>
    public void LeftBindingCreator_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
        if (e.GetCurrentPoint(null).Properties.IsLeftButtonPressed)
        {
            if (this.DataContext is ProjectViewModel vm)
            {
                if (vm.SecondElementOfBinding == null)
                {
                    var item = GetCurrentBindingItem(sender as Border);

                    if (IsItemBindingSelected(item))
                    {
                        if (item.lineBinding == null)
                        {
                            DeselectItemBinding(item);

                            vm.SecondElementOfBinding = null;
                            vm.SecondBindingItem = null;

                            ModeOff(Setting);
                            vm.drowCursorLine = false;
                        }
                    }
                    else
                    {
                        // Refusing the block that already holds the first slot prevents a link
                        // from a block to itself.
                        if (vm.FirstElementOfBinding != this)
                        {
                            SelectItemBinding(item);

                            vm.SecondElementOfBinding = this; //Отправляем это на View Model
                            vm.SecondBindingItem = item;

                            if (vm.FirstElementOfBinding != null)
                            {
                                vm.FirstElementOfBinding.ModeOff(vm.FirstElementOfBinding.Setting);
                                vm.drowCursorLine = false;
                                CreateBinding();
                            }
                            else
                            {
                                vm.drowCursorLine = true;
                                ModeOn(Setting);
                            }
                        }
                    }
                }
            }
        }
        else if (e.GetCurrentPoint(null).Properties.IsRightButtonPressed)
        {
            // A right click unlinks: it deselects this connector, finds the matching connector
            // among the other block's RightLineBindings, clears and deselects it, then removes the
            // lines whose right end is this connector.
            var item = GetCurrentBindingItem(sender as Border);
            if (item.lineBinding != null)
            {
                if (this.DataContext is ProjectViewModel vm)
                {
                    DeselectItemBinding(item);

                    foreach (var rightItem in item.lineBinding.LeftItem.RightLineBindings)
                    {
                        if (rightItem.lineBinding == item.lineBinding)
                        {
                            rightItem.lineBinding = null;
                            DeselectItemBinding(rightItem);
                        }
                    }

                    item.lineBinding = null;

                    for (var i = vm.LineBindings.Count - 1; i >= 0; i--)
                    {
                        if (vm.LineBindings[i].RightBindingItem == item)
                        {
                            vm.LineBindings.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of the left-side handler, but it fills the first slot and refuses the block already
    /// chosen as the second end.
    /// </summary>
    public void RightBindingCreator_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
        if (e.GetCurrentPoint(null).Properties.IsLeftButtonPressed)
        {
            if (this.DataContext is ProjectViewModel vm)
            {
                if (vm.FirstElementOfBinding == null)
                {
                    var item = GetCurrentBindingItem(sender as Border);

                    if (IsItemBindingSelected(item))
                    {
                        if (item?.item == null)
                        {
                            DeselectItemBinding(item);

                            vm.FirstElementOfBinding = null;

                            ModeOff(Setting);
                            vm.drowCursorLine = false;
                        }
                    }
                    else
                    {
                        if (this != vm.SecondElementOfBinding)
                        {
                            SelectItemBinding(item);

                            vm.FirstElementOfBinding = this;
                            vm.FirstBindingItem = item;

                            if (vm.SecondElementOfBinding != null)
                            {
                                vm.SecondElementOfBinding.ModeOff(vm.SecondElementOfBinding.Setting);
                                vm.drowCursorLine = false;
                                CreateBinding();
                            }
                            else
                            {
                                vm.drowCursorLine = true;
                                ModeOn(Setting);
                            }
                        }
                    }
                }
            }
        }
        else if (e.GetCurrentPoint(null).Properties.IsRightButtonPressed)
        {
            // Mirror of the left-side unlink, searching the other block's LeftLineBindings and
            // removing lines whose left end is this connector.
            var item = GetCurrentBindingItem(sender as Border);

            if (item.lineBinding != null)
            {
                if (this.DataContext is ProjectViewModel vm)
                {
                    DeselectItemBinding(item);

                    foreach (var leftItem in item.lineBinding.RightItem.LeftLineBindings)
                    {
                        if (leftItem.lineBinding == item.lineBinding)
                        {
                            leftItem.lineBinding = null;
                            DeselectItemBinding(leftItem);
                        }
                    }

                    item.lineBinding = null;

                    for (var i = vm.LineBindings.Count - 1; i >= 0; i--)
                    {
                        if (vm.LineBindings[i].LeftBindingItem == item)
                        {
                            vm.LineBindings.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centre of the connector: its position inside the block plus the block position plus half its
    /// size. A 10x10 connector at (0,20) in a block at (100,50) gives (105,75).
    /// </summary>
    public virtual Point GetBindingCreatorCoordinate(BindingItem item)
    {
        var point = new Point();

        point = item.item.Bounds.Position + this.Bounds.Position +
                new Avalonia.Vector(item.item.Bounds.Width / 2, item.item.Bounds.Height / 2);

        return point;
    }

    /// <summary>
    /// Works only from the connector's alignment and the owning block's bounds. Left and Right sit
    /// 5 in from the edges, Top and Bottom 5 in, and Center at the middle; Stretch leaves 0. Block
    /// bounds (100,50,80,40) with Left and Center give (105,70).
    /// </summary>
    public virtual Point FirstBuild_GetBindingCreatorCoordinate(BindingItem item)
    {
        var point = new Point();

        var X = (double)0;
        var Y = (double)0;

        var verticalAlign = item.item.VerticalAlignment;
        var horizontalAlign = item.item.HorizontalAlignment;

        if (horizontalAlign == HorizontalAlignment.Left)
            X = item.parent.Bounds.Left + 5;
        else if (horizontalAlign == HorizontalAlignment.Center)
            X = item.parent.Bounds.Center.X;
        else if (horizontalAlign == HorizontalAlignment.Right)
            X = item.parent.Bounds.Right - 5;

        if (verticalAlign == VerticalAlignment.Top)
            Y = item.parent.Bounds.Top + 5;
        else if (verticalAlign == VerticalAlignment.Center)
            Y = item.parent.Bounds.Center.Y;
        else if (verticalAlign == VerticalAlignment.Bottom)
            Y = item.parent.Bounds.Bottom - 5;

        point = new Point(X, Y);

        return point;
    }

    //This block describes common methods of project


    public void DeleteItem_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
        // Links are removed before the block leaves UserItems, so vm.LineBindings no longer holds
        // lines that end on it.
        var vm = this.DataContext as ProjectViewModel;

        if (vm is not null)
        {
            DeleteBindings(vm);
            vm.UserItems.Remove(this);
        }
    }

    /// <summary>
    /// Toggles orientation, whose setter calls ChangeOrientationBindingItems.
    /// </summary>
    public void ChangeBindingItemsPosition_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
        if (orientation == Orientation.Horizontal)
        {
            orientation = Orientation.Vertical;
        }
        else if (orientation == Orientation.Vertical)
        {
            orientation = Orientation.Horizontal;
        }
    }

    public void ErrorItem_OnPointerPressed(object sender, PointerPressedEventArgs e)
    {
    }

    /// <summary>
    /// Current size as a percentage, where 100 means the starting size.
    /// </summary>
    public int scale = 100;

    /// <summary>
    /// Multiplies Width and Height by the ratio of new to current scale, so calls compose: from
    /// 100, setScale(150) gives ×1.5 and then setScale(75) gives ×0.5, which is 75 percent of the
    /// start.
    /// </summary>
    public void setScale(int scale)
    {
        var currentScale = this.scale;
        var difScale = scale / (double)currentScale;

        this.Width *= difScale;
        this.Height *= difScale;

        this.scale = scale;
    }
}
