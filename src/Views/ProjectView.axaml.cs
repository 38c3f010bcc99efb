/*
 * Code-behind for a project editor: a Slides selector holds one Space canvas per slide, and the
 * view mirrors the view model's UserItems and LineBindings collections onto the children of the
 * selected Space. SetReactions runs on each DataContext change and subscribes the collection
 * handlers. When a Project is added to openProject, OpenProjectCollectionChanged rebuilds the
 * slides, controls and links by feeding them through UserItems and binding calls, so loading
 * reuses the same add path as manual editing. Canvas2 is a short-lived overlay: hovering a palette
 * control puts a copy there, and the UserItems add handler moves a dropped copy onto the Space.
 * Each StartControl is a key in vm.deviceHandler.algoritms, and UpdateAlgoritm rebuilds its list
 * of controls whenever links that touch it change.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using Avalonia.Styling;
using Avalonia.Threading;
using EduControl.DataModel;
using EduControl.Services;
using EduControl.Views.Controls;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Avalonia.Input;
using EduControl.ViewModels;

namespace EduControl.Views;

public partial class ProjectView : UserControl
{
    private bool _isNewItem = false;
    private BaseCreateControl _newItem;
    private Point cursorCoordinate = new Point();
    private Point _addItemClickCoord = new Point();
    private Point _canvasAllocation_endCoord = new Point();

    private bool _isReferencePanelOpen = false;
    private bool _isSettingsPanelOpen = false;
    
    public ProjectView()
    {
        InitializeComponent();
        // Slides starts with exactly one empty Space, so a loaded project only has to add the
        // remaining ones. SpacesPanel is then initialised against this same selector.
        Slides.Items.Clear();
        Slides.Items.Add(new Space());
        SpacesPanel.InitSpaces(Slides);
    }

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        // SetReactions is rerun for every new DataContext. A context that is null or not a
        // ProjectViewModel subscribes nothing.
        SetReactions();
    }

    private void Button123_OnClick(object? sender, RoutedEventArgs e)
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            // The selector is passed along so the view model can work with the slides when going
            // back.
            vm.BackToMainPage(Slides);
        }
    }
    
    public void SetReactions()
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            vm.LineBindings.CollectionChanged += LineBindingsOnCollectionChanged;
            vm.UserItems.CollectionChanged += UserItemsOnCollectionChanged;
            vm.openProject.CollectionChanged += OpenProjectCollectionChanged;
            Slides.Items.CollectionChanged += ItemsOnCollectionChanged;
            Slides.SelectionChanged += SlidesOnSelectionChanged;
        }
    }

    private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }

    private void OpenProjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Only Add actions load a project, and only the first item in NewItems is used.
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            var vm_ = DataContext as ProjectViewModel;
            if (vm_ is not null)
            {
                // A project is loaded only into an empty editor. If UserItems already holds
                // controls, the whole load is skipped.
                if (vm_.UserItems.Count > 0) return;
            }


            var newProject = (Project)e.NewItems[0];
            if (newProject is not null)
            {
                var project = newProject.GetProject();
                
                // The loop runs Count - 1 times because the constructor already created one Space.
                // For example, a project with 3 spaces adds 2, leaving 3 slides with matching
                // SpacesPanel entries.
                for (int i = 0; i < project.spaces.Count - 1; i++)
                {
                    Slides.Items.Add(new Space());
                    SpacesPanel.AddSpace();
                }

                for (int i = 0; i < project.spaces.Count; i++)
                {
                    // The slide is selected first because UserItemsOnCollectionChanged adds each
                    // new control to whichever Space is currently selected.
                    Slides.SelectedItem = Slides.Items[i];
                    foreach (var el in project.spaces[i].space)
                    {
                        string typeName = el.type;
                        // The stored type name is resolved by reflection. Names that do not
                        // resolve, or that resolve to a type outside BaseCreateControl, are
                        // skipped without error.
                        Type type = Type.GetType(typeName);
                        if (type is null || !typeof(BaseCreateControl).IsAssignableFrom(type)) continue;
                        BaseCreateControl createControl = (Control)Activator.CreateInstance(type) as BaseCreateControl;
                        if (createControl is not null)
                        {
                            var vm = DataContext as ProjectViewModel;
                            if (vm is not null)
                            {
                                // coordNewItem is set before the add because the UserItems add
                                // handler reads it as the canvas position when Canvas2 is empty,
                                // which it is during a load.
                                vm.coordNewItem = new Point(el.Position_X, el.Position_Y);
                                createControl.Coordinate = vm.coordNewItem;
                                // The saved orientation is applied before the control is added to
                                // UserItems.
                                createControl.orientation = el.orientation;
                                createControl.ChangeOrientationBindingItems();
                                if (ToolTip.GetTip(createControl) != null) createControl.ResetTooltip();
                                vm.UserItems.Add(createControl);
                            }
                        }
                    }
                    
                }

                
                // Links are restored in a second pass, after every control exists, because a link
                // may point to a control that appears later in the same space. UserItems is flat
                // across spaces in load order, so j is the number of items in all earlier spaces.
                // For example, with spaces of 3 and 2 items, item 1 of the second space is
                // UserItems[1 + 3] = UserItems[4]. This indexing holds when every saved element
                // was created in the first pass.
                var j = 0;
                foreach (var space in project.spaces)
                {
                    // The slide is reselected because LineBindingsOnCollectionChanged draws each
                    // new link's line on the selected Space.
                    Slides.SelectedItem = Slides.Items[project.spaces.IndexOf(space)];
                    List<ControlToSave> space_ = space.space;
                    for (int i = 0; i < space_.Count; i++)
                    {
                        var vm = DataContext as ProjectViewModel;
                        if (vm is not null)
                        {
                            var elControlToSave = space_[i];
                   
                            for (int k = 0; k < elControlToSave.rightLines.Count; k++)
                            {
                                // k indexes the source's RightLineBindings. targetControl is an
                                // index within the same space, and targetItemBinding indexes the
                                // target's LeftLineBindings. The value -1 marks an unconnected
                                // output.
                                int targetControl = elControlToSave.rightLines[k].targetControl;
                                int targetItemBinding = elControlToSave.rightLines[k].targetItemBinding;
                                if (targetControl == -1 | targetControl == -1) continue;

                                // This fills the view model's first and second binding selection
                                // the same way an interactive link would, then asks the first
                                // element to create the binding.
                                vm.FirstElementOfBinding = vm.UserItems[i+j];
                                vm.FirstBindingItem = vm.FirstElementOfBinding.RightLineBindings[k];
                    
                                vm.SecondElementOfBinding = vm.UserItems[targetControl+j];
                                vm.SecondBindingItem = vm.SecondElementOfBinding.LeftLineBindings[targetItemBinding];

                       
                                vm.FirstElementOfBinding.SelectItemBinding(vm.FirstBindingItem);
                                vm.SecondElementOfBinding.SelectItemBinding(vm.SecondBindingItem);

                                vm.FirstElementOfBinding.CreateBinding();
                            }
                        }
                        
                    }
                    // After each space, its element count is added to the offset j for the next
                    // space.
                    j += space_.Count;
                }
            }
            
        }
    }
    
    private void UserItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Only the first item in OldItems is handled. A removed StartControl is also dropped from
        // the algorithm table.
        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            var vm = DataContext as ProjectViewModel;
            if (vm is not null)
            {
                var oldItem = e.OldItems?[0] as BaseCreateControl;
                if (oldItem is not null)
                {
                    var item = oldItem as StartControl;
                    if (item is not null)
                    {
                        vm.deviceHandler.algoritms.Remove(item);
                    }
                    
                    (Slides.SelectedItem as Space).Children.Remove(oldItem);
                    // While a link is being drawn (drowCursorLine) and the removed control is one
                    // of its ends, the preview lines named "cursorLine" are removed and the
                    // pending selection is cleared. The loop runs in reverse so each removal does
                    // not shift the indexes still to be checked.
                    if (vm.drowCursorLine) if (vm.FirstElementOfBinding == oldItem | vm.SecondElementOfBinding == oldItem)
                    {
                        for (int i = (Slides.SelectedItem as Space).Children.Count - 1; !(i < 0); i--)
                            if ((Slides.SelectedItem as Space).Children[i].Name == "cursorLine")
                            {
                                (Slides.SelectedItem as Space).Children.Remove((Slides.SelectedItem as Space).Children[i]);
                            }
                        vm.FirstElementOfBinding = null;
                        vm.FirstBindingItem = null;
                        vm.SecondElementOfBinding = null;
                        vm.SecondBindingItem = null;
                    }
                }
            }
        }
        
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            var vm = DataContext as ProjectViewModel;
            if (vm is not null)
            {
                var newItem = new BaseCreateControl();
                bool isNewItem = false;
                Point coordinate = new();
                
                // An empty Canvas2 means the item was added from code, as during a project load,
                // so it is placed at vm.coordNewItem as given.
                if (Canvas2.Children.Count == 0)
                {
                    var newI = e.NewItems?[0] as BaseCreateControl;
                    if (newI is not null)
                    {
                        newItem = newI;
                        coordinate = vm.coordNewItem;
                    }
                }


                // If the added item is the hover copy in Canvas2, it was dragged from the palette.
                // The drop point is converted to Space coordinates by subtracting the grab offset
                // and the position of Slides. For example, a drop at (500,300) with grab offset
                // (20,10) and Slides at (200,50) gives (280,240).
                foreach (var el in Canvas2.Children)
                {
                    if (e.NewItems?[0] == el)
                    {
                        var one = el as BaseCreateControl;
                        if (one is not null)
                        {
                            isNewItem = true;
                            newItem = one;
                            coordinate = vm.coordNewItem-one.ClickCoord-Slides.Bounds.Position;
                        }
                    }
                }
                // The overlay is emptied in both cases, since its copy either moves to the Space
                // or is abandoned.
                Canvas2.Children.Clear();

                // A dragged copy whose X lies left of the scroll viewer's right edge is not placed
                // on the Space.
                if (isNewItem)
                    if (coordinate.X < scrollViewer.Bounds.Right)
                        return;
                
                // Every control except a StartControl arrives in its Transparency mode. The
                // LineBindings handler treats a control outside that mode as already part of some
                // algorithm.
                if (newItem is not Controls.StartControl)
                    newItem.ModeOn(newItem.Transparency);
                
                var startControl = newItem as StartControl;
                if (startControl is not null)
                {
                    // Each StartControl gets an empty algorithm list. Its button starts disabled
                    // if the device handler is currently running commands.
                    vm.deviceHandler.algoritms.Add(startControl, new AvaloniaList<BaseCreateControl>());
                    if (vm.deviceHandler.isRunCommandHandler) startControl.Button_Disactive();
                    else startControl.Button_Active();
                }
                
                (Slides.SelectedItem as Space).Children.Add(newItem);
                // _isDrag is cleared once the control is placed, because Canvas2_OnPointerExited
                // only keeps an overlay child while that flag is set.
                newItem._isDrag = false;
                Canvas.SetLeft(newItem, coordinate.X);
                Canvas.SetTop(newItem, coordinate.Y);
            }
        }
    }

    private void LineBindingsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            // A committed link replaces the preview: every "cursorLine" child is removed in
            // reverse order, and then the real line is added.
            for (int i = (Slides.SelectedItem as Space).Children.Count - 1; !(i < 0); i--)
            {
                if ((Slides.SelectedItem as Space).Children[i].Name == "cursorLine")
                {
                    (Slides.SelectedItem as Space).Children.Remove((Slides.SelectedItem as Space).Children[i]);
                }
            }

            var newI = e.NewItems?[0] as LineBinding;
            if (newI is not null)
            {
                (Slides.SelectedItem as Space).Children.Add(newI.Line);
                // A link leaving a StartControl rebuilds that start's list. A link leaving any
                // other control matters only when that control is out of Transparency mode. In
                // that case every start whose list contains it is rebuilt, so the newly linked
                // control joins those lists.
                StartControl item = newI?.LeftItem as StartControl;
                if (item is not null)
                {
                    UpdateAlgoritm(item);
                }
                else
                {
                    if (!newI.LeftItem.isModeEnable(newI.LeftItem.Transparency))
                    {
                        var vm = DataContext as ProjectViewModel;
                        if (vm is not null)
                        {
                            List<StartControl> linesW = new List<StartControl>();
                            foreach (var algoritm in vm.deviceHandler.algoritms.Keys)
                            {
                                foreach (var lines in vm.deviceHandler.algoritms[algoritm])
                                {
                                    if (lines == newI.LeftItem)
                                    {
                                        linesW.Add(algoritm);
                                    }
                                }
                            }

                            foreach (var line in linesW)
                            {
                                UpdateAlgoritm(line);
                            }
                        }
                    }
                }
            }
        }
        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            // The link's line is removed from the selected Space before the algorithm lists are
            // adjusted.
            var oldI = e.OldItems?[0] as LineBinding;
            if (oldI is not null)
            {
                (Slides.SelectedItem as Space).Children.Remove(oldI.Line);

                StartControl item = oldI?.LeftItem as StartControl;
                if (item is not null)
                {
                    var vm = DataContext as ProjectViewModel;
                    if (vm is not null)
                    {
                        // When a start's outgoing link goes, each control in its list is put back
                        // into Transparency mode. Then all algorithms are rebuilt, so controls
                        // still reached from another start are processed again.
                        foreach (var item1 in vm.deviceHandler.algoritms[item])
                        {
                            item1.ModeOn(item1.Transparency);
                        }
                 
                        foreach (var algoritm in vm.deviceHandler.algoritms.Keys)
                        {
                            UpdateAlgoritm(algoritm);
                        }
                   
                    }
                }
                else
                {
                    // The same reset applies when a link leaves a control that belongs to some
                    // algorithm. Every list containing that control is reset, and then all
                    // algorithms are rebuilt.
                    if (!oldI.LeftItem.isModeEnable(oldI.LeftItem.Transparency))
                    {
                        var vm = DataContext as ProjectViewModel;
                        if (vm is not null)
                        {
                            List<StartControl> linesW = new List<StartControl>();
                            foreach (var algoritm in vm.deviceHandler.algoritms.Keys)
                            {
                                foreach (var lines in vm.deviceHandler.algoritms[algoritm])
                                {
                                    if (lines == oldI.LeftItem)
                                        linesW.Add(algoritm);
                                }
                            }

                            foreach (var line in linesW)
                            {
                                foreach (var lineL in vm.deviceHandler.algoritms[line])
                                {
                                    lineL.ModeOn(lineL.Transparency);
                                }
                            }

                            foreach (var algoritm in vm.deviceHandler.algoritms.Keys)
                            {
                                UpdateAlgoritm(algoritm);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The list is derived from RightLineBindings[0], the start's only output. If that output has a
    /// link, AddAllChild fills a fresh list, beginning at the control on the other end and using an
    /// empty WhileControl stack. If not, the stored list becomes empty. The result replaces the
    /// start's entry in the table.
    /// </summary>
    private void UpdateAlgoritm(BaseCreateControl item)
    {
        var b = item as StartControl;
        if (b is not null)
        {
            var whileStack = new List<WhileControl>();
            var algoritm = new AvaloniaList<BaseCreateControl>();

            if (b.RightLineBindings[0].lineBinding is not null) 
                AddAllChild(b.RightLineBindings[0].lineBinding.RightItem, algoritm, whileStack);
            
            var vm = DataContext as ProjectViewModel;
            if (vm is not null)
            {
                vm.deviceHandler.algoritms[b] = algoritm;
            }
        }
    }

    private void Canvas2_OnPointerExited(object? sender, PointerEventArgs e)
    {
        // A pressed pointer raises PointerExited on every move; the copy being dragged stays.
        if (Canvas2.Children.Count > 0 && Canvas2.Children[0] is BaseCreateControl { _isDrag: true }) return;
        Canvas2.Children.Clear();
    }

    private void ItemControl_OnPointerEntered(object? sender, PointerEventArgs e)
    {
        // Hovering a palette control creates a new instance of the same type through its
        // parameterless constructor. A sender that is not a BaseCreateControl produces an instance
        // that is never shown.
        var type = sender?.GetType();
        var create = Activator.CreateInstance(type);
 
        Point curPointCanvas = e.GetPosition(Canvas2);
        Point curPointScroll = e.GetPosition(sender as Control);
        // Canvas-relative pointer minus sender-relative pointer gives the sender's top-left corner
        // in Canvas2, so the copy sits exactly over the original. For example, (120,340) - (20,15)
        // = (100,325).
        Point coord = curPointCanvas - curPointScroll;
        
        var control = create as BaseCreateControl;
        if (control is not null)
        {
            Canvas.SetLeft(control, coord.X);
            Canvas.SetTop(control, coord.Y);
            Canvas2.Children.Add(control);
        }
    }

    private void StopButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            vm.Finish();
        }
    }

    private void ThemeButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var app = Application.Current;
        if (app is not null)
        {
            var theme = app.ActualThemeVariant;
            // The choice is based on ActualThemeVariant, the theme currently in effect. The top
            // and bottom panel backgrounds are set by hand to match it.
            if (theme == ThemeVariant.Dark)
            {
                app.RequestedThemeVariant = ThemeVariant.Light;
                ThemeIcon.Kind = Material.Icons.MaterialIconKind.WhiteBalanceSunny;
                TopPanel.Background = Brushes.LightGray;
                BottomPanel.Background = Brushes.LightGray;
            }
            else
            {
                app.RequestedThemeVariant = ThemeVariant.Dark;
                ThemeIcon.Kind = Material.Icons.MaterialIconKind.WeatherNight;
                TopPanel.Background = Brushes.DimGray;
                BottomPanel.Background = Brushes.DimGray;
            }
        }
    }

    private void ClearLogButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            vm.deviceHandler.ClearLog();
        }
    }

    private void ClearButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            // Only controls on the selected slide are cleared. The loop runs in reverse because
            // each removal from UserItems, through its Remove handler, also removes the control
            // from this children list.
            var list = (Slides.SelectedItem as Space).Children;
            for (int i = list.Count - 1; !(i < 0); i--)
            {

                var control = list[i] as BaseCreateControl;
                if (control is not null)
                {
                    // Bindings are deleted while both ends still exist, before the control leaves
                    // UserItems.
                    control.DeleteBindings(vm);
                    vm.UserItems.Remove(control);
                    
                }
            }

            if (vm.drowCursorLine)
                vm.drowCursorLine = false;
                
            // Any half-made link selection is dropped, since its controls may no longer exist.
            vm.FirstBindingItem = null;
            vm.FirstElementOfBinding = null;
            vm.SecondBindingItem = null;
            vm.SecondElementOfBinding = null;
        }
    }

    private void InputElement_OnKeyDown(object? sender, KeyEventArgs e)
    {
        // A key pressed with exactly the Control modifier is ignored here. Other modifier
        // combinations fall through. A plain S is ignored as well.
        if (e.KeyModifiers == KeyModifiers.Control)
        {
            return;
        }
        if (e.Key == Key.S)
            return;

        if (e.Key == Key.Delete)
        {
            var vm = DataContext as ProjectViewModel;
            if (vm is not null)
            {
                // Delete removes every control in its Allocation mode. Iterating backwards keeps
                // the remaining indexes valid as items are removed.
                for (int i = vm.UserItems.Count - 1; !(i < 0); i--)
                {
                    if (vm.UserItems[i].isModeEnable(vm.UserItems[i].Allocation))
                    {
                        vm.UserItems[i].DeleteBindings(vm);
                        vm.UserItems.Remove(vm.UserItems[i]);
                    }
                }
            }
        }
    }

    private void DeletePhotosButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var vm = DataContext as ProjectViewModel;
        if (vm is not null)
        {
            vm.DeletePhotos();
        }
    }

    private async void SavePhotosButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var i = DataContext;
        var vm = i as ProjectViewModel;
        if (vm is not null)
        {
            // Only the first selected photo is saved. The file at its url is copied to the picked
            // path, overwriting any existing file there, and nothing happens if the source file is
            // missing or the picker is cancelled.
            var savePhoto = vm.SelectedPhotos[0];
            var topLevel = TopLevel.GetTopLevel(this);
            var result = topLevel.StorageProvider;
            var file = await result.SaveFilePickerAsync(new FilePickerSaveOptions()
            {
                Title = "Save image",
                SuggestedFileName = savePhoto.name
            });
            
            if (file is not null)
            {
                Uri fileUri = file.Path;
                string newPath = fileUri.LocalPath;
                FileInfo fileInf = new FileInfo(savePhoto.url);
                if (fileInf.Exists) 
                {
                    fileInf.CopyTo(newPath, true);
                }
            }
        }
    }
    
    private void PhotoButton_OnClick(object? sender, RoutedEventArgs e)
    {
        // Photos are reloaded only when the pane opens, not when it closes.
        PhotoPanel.IsPaneOpen = !PhotoPanel.IsPaneOpen;
        if (PhotoPanel.IsPaneOpen)
        {
            var vm = DataContext as ProjectViewModel;
            if (vm is not null)
            {
                vm.ReloadPhotos();
            }
        }
    }

    private void SXE_logo_OnPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // Only a left-button press toggles the control panel.
        if (e.GetCurrentPoint(null).Properties.IsLeftButtonPressed)
            ControlPanel.IsPaneOpen = !ControlPanel.IsPaneOpen;
    }

    private void ScrollViewer_OnScrollChanged(object? sender, ScrollChangedEventArgs e)
    {
        // Scrolling would leave the hover copy misaligned with the palette item, so the overlay is
        // emptied.
        Canvas2.Children.Clear();
    }
    
    private void SunButton_OnIsCheckedChanged(object? sender, RoutedEventArgs e)
    {
        // Expanding or collapsing a palette group moves its items, so any hover copy is discarded
        // first. The More and Less buttons swap visibility with the panel.
        Canvas2.Children.Clear();
        if (SunButton.IsChecked.GetValueOrDefault())
        {
            SunControlsPanel.IsVisible = true;
            SunButtonMore.IsVisible = false;
            SunButtonLess.IsVisible = true;
        }
        else
        {
            SunControlsPanel.IsVisible = false;
            SunButtonMore.IsVisible = true;
            SunButtonLess.IsVisible = false;
        }
    }
    
    private void SystemButton_OnIsCheckedChanged(object? sender, RoutedEventArgs e)
    {
        // Same as the Sun group: the overlay is cleared, and the System panel and its More/Less
        // buttons follow IsChecked, with null treated as unchecked.
        Canvas2.Children.Clear();
        if (SystemButton.IsChecked.GetValueOrDefault())
        {
            SystemControlsPanel.IsVisible = true;
            SystemButtonMore.IsVisible = false;
            SystemButtonLess.IsVisible = true;
        }
        else
        {
            SystemControlsPanel.IsVisible = false;
            SystemButtonMore.IsVisible = true;
            SystemButtonLess.IsVisible = false;
        }
    }


}
