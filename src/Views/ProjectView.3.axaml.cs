using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Avalonia.Threading;
using EduControl.ViewModels;
using EduControl.Views.Controls;
using ReactiveUI;

namespace EduControl.Views;

public partial class ProjectView : UserControl
{
    #region Строки
    
    String projectPath = "";

    #endregion
    
    public ProjectView()
    {
        InitializeComponent();
        IListBoxItemSelect();
        IToggleSpacePanelSelect();

        BottomPanel.PointerMoved += OpenBottomPanel;
        TopPanel.PointerMoved += OpenTopPanel;
        ExitSputnik_Click();

        this.KeyDown += InputElement_OnKeyDown;
    }

    #region KeyDowns

    private void InputElement_OnKeyDown(object? sender, KeyEventArgs e)
    {
        // Delete removes a slide only while the photo list has items.
        if (List.ItemCount > 0)
        {
            if (e.Key == Key.Delete)
            {
                this.ClearButton_OnClick(sender, e); 
            }
        }
    }

    #endregion

    #region Анимации верхней и нижней панели

    bool PanelIsOpen = false;
    private void OpenBottomPanel(object? sender, PointerEventArgs e)
    {
        // The slide-in animation runs only while PanelIsOpen is false, and PanelIsOpen is set to
        // true after the first pointer move.
        if (PanelIsOpen == false)
        {
            BottomPanel.Opacity = 1;

            var animation = new Avalonia.Animation.Animation
            {
                FillMode = FillMode.Forward,
                Duration = TimeSpan.FromSeconds(0.5),
                Children =
                {
                    new KeyFrame
                    {
                        // The height goes from 0 to 40 over half a second. FillMode.Forward keeps
                        // the bar at 40 once the animation ends.
                        Cue =  new Cue(0),
                        Setters = {
                            new Setter(Panel.HeightProperty , 0.0),
                        }
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(1),
                        Setters =
                        {
                            new Setter(Panel.HeightProperty, 40.0),
                        }
                    },
                }
            };

            animation.RunAsync(BottomPanel);
        
            // The continuation runs on a thread-pool thread, so the opacity change has to go
            // through the UI dispatcher.
            Task.Delay(5000).ContinueWith(t =>
            {
                // The bottom bar is hidden again five seconds after the first pointer move, unless
                // PanelIsOpen is still false at that point.
                if (PanelIsOpen == false)
                    Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        BottomPanel.Opacity = 0;
                    });
            });
        }

        PanelIsOpen = true;
    }
    
    private void OpenTopPanel(object? sender, PointerEventArgs e)
    {
        TopPanel.Opacity = 1;
        var animation = new Avalonia.Animation.Animation
        {
            FillMode = FillMode.Forward,
            Duration = TimeSpan.FromSeconds(0.1),
            Children =
            {
                new KeyFrame
                {
                    Cue =  new Cue(0),
                    Setters = {
                        new Setter(Panel.HeightProperty , 40.0),
                    }
                },
            }
        };

        animation.RunAsync(TopPanel);
        
        // Every later pointer move schedules its own one-second check. The controls are touched
        // only inside the dispatcher call.
        Task.Delay(1000).ContinueWith(t =>
        {
            Dispatcher.UIThread.InvokeAsync(() =>
            {
                // The top bar collapses only when the block palette is closed and at least one
                // slide exists.
                if (ControlPanel.IsPaneOpen == false && Slides.Items.Count > 0)
                {
                    // slideID is 1-based, so 0 means no slide. The current zoom is saved to the
                    // slide before the bar hides.
                    if (slideID > 0)
                        SlideScale[slideID - 1] = ScaleMatrix.Matrix;
                    
                    var animation = new Avalonia.Animation.Animation
                    {
                        FillMode = FillMode.Forward,
                        Duration = TimeSpan.FromSeconds(0.1),
                        Children =
                        {
                            new KeyFrame
                            {
                                Cue =  new Cue(0),
                                Setters = {
                                    new Setter(Panel.HeightProperty , 0.0),
                                }
                            },
                        }
                    };

                    animation.RunAsync(TopPanel);
                    // The collapse animation is not awaited, so the bar becomes transparent at
                    // once.
                    TopPanel.Opacity = 0;
                }
            });
        });
    }

    #endregion
    
    #region Системное меню выезжающее справа

    /// <summary>
    /// If another group toggle is checked, it is unchecked and this call returns without opening a
    /// menu. Unchecking it raises that button's own handler.
    /// </summary>
    private void SystemButton_OnIsCheckedChanged(object? sender, RoutedEventArgs e)
    {
        if (SunButton.IsChecked == true)
        {
            SunButton.IsChecked = false;
            return;
        }

        if (CameraButton.IsChecked == true)
        {
            CameraButton.IsChecked = false;
            return;
        }
        
        if (SystemButton.IsChecked == true)
        {
            SystemMenu();
        }
        else
        {
            CloseSystemMenu();
        }
    }

    private bool SystemIsOpen = false;

    /// <summary>
    /// SputnikStart runs only when the panel goes from closed to open. The chevrons are set on
    /// every call.
    /// </summary>
    public void SystemMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (SystemIsOpen == false)
        {
            SystemControlsPanel.IsVisible = true;
            SystemIsOpen = true;
            
            SputnikStart();
        }
        
        SystemButtonLess.IsVisible = true;
        SystemButtonMore.IsVisible = false;
    }
    
    public void CloseSystemMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (SystemIsOpen == true)
        {
            SystemControlsPanel.IsVisible = false;
            SystemIsOpen = false;
        }
        SystemButtonLess.IsVisible = false;
        SystemButtonMore.IsVisible = true;
    }

    #endregion

    #region Системное меню выезжающее сверху

    private void SunButton_OnIsCheckedChanged(object? sender, RoutedEventArgs e)
    {
        if (SystemButton.IsChecked == true)
        {
            SystemButton.IsChecked = false;
            return;
        }

        if (CameraButton.IsChecked == true)
        {
            CameraButton.IsChecked = false;
            return;
        }
        
        if (SunButton.IsChecked == true)
        {
            SunMenu();
        }
        else
        {
            CloseSunMenu();
        }
    }

    private bool SunIsOpen = false;

    public void SunMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (SunIsOpen == false)
        {
            SunControlsPanel.IsVisible = true;
            SunIsOpen = true;
        }
        
        SunButtonMore.IsVisible = false;
        SunButtonLess.IsVisible = true;
    }

    public void CloseSunMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (SunIsOpen == true)
        {
            SunControlsPanel.IsVisible = false;
            SunIsOpen = false;
        }

        SunButtonLess.IsVisible = false;
        SunButtonMore.IsVisible = true;
    }

    #endregion

    #region Системное меню выезжающее снизу
    
    private void CameraButton_OnIsCheckedChanged(object? sender, RoutedEventArgs e)
    {
        if (SystemButton.IsChecked == true)
        {
            SystemButton.IsChecked = false;
            return;
        }

        if (SunButton.IsChecked == true)
        {
            SunButton.IsChecked = false;
            return;
        }
        
        if (CameraButton.IsChecked == true)
        {
            CameraMenu();
        }
        else
        {
            CloseCameraMenu();
        }
    }
    
    private bool CameraIsOpen = false;

    public void CameraMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (CameraIsOpen == false)
        {
            CameraControlsPanel.IsVisible = true;
            CameraIsOpen = true;
        }
        
        CameraButtonMore.IsVisible = false;
        CameraButtonLess.IsVisible = true;
    }
    
    public void CloseCameraMenu(object? p = null, PointerEventArgs? e = null)
    {
        if (CameraIsOpen == true)
        {
            CameraControlsPanel.IsVisible = false;
            CameraIsOpen = false;
        }
        CameraButtonMore.IsVisible = true;
        CameraButtonLess.IsVisible = false;
    }
    #endregion

    #region Левый меню
    private int i = 0;
    
    public void IListBoxItemSelect()
    {
        List.DoubleTapped += (sender, e) =>
        {
            SlideShow(i);
            
            // Each double-tap adds another copy of every photo to Carousel1. Hit testing is off so
            // the copies do not take pointer input.
            foreach (var image in List.Items)
            {
                Carousel1.Children.Add( new Image()
                {
                    Source = ((Image)image).Source,
                    Stretch  = Stretch.Uniform,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Stretch,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Stretch,
                    IsHitTestVisible = false
                });
            }
        };
    }

    private String path;
    
    private void IToggleSpacePanelSelect()
    {
        SpacesPanel.PropertyChanged += (sender, args) =>
        {
            // PropertyChanged fires for every property, and only a new selection should switch the
            // slide.
            if (args.Property.Name != "IsSelected") return;
            if (SpacesPanel.IsSelected == false) return;
            
            Slides.Items.Clear();
            // The previous slide's zoom must be stored while slideID still points to it. Without a
            // guard here, slideID must already be at least 1.
            SlideScale[slideID - 1] = ScaleMatrix.Matrix;

            slideID = SpacesPanel.selectedSpace;

            List.ItemsSource = SlideItems[slideID - 1];

            // Select the first photo only when nothing is selected, so an existing selection is
            // kept.
            if (List.Items.Count > 0 && List.SelectedItems.Count <= 0) List.SelectedIndex = 0;

            // List items are cast to Image, so any other item type throws here.
            if (List.ItemCount > 0) this.path = ((Image)List.Items[0])?.Name;

            // Restoring after slideID changes gives each slide back its own zoom.
            ScaleMatrix.Matrix = SlideScale[slideID - 1];
        };
    }
    #endregion
    

    #region Костыль, для того чтобы можно было настроить масштабирование программы
    
    private Button? _SelectButton = null;
    
    
    public void Button_OnClick(object sender, RoutedEventArgs e)
    {
        // Only the last clicked button stays disabled. The button three levels above the clicked
        // one must be a Panel, or the cast throws.
        if (sender is Button button)
        {
            // Снова включаем предыдущую выбранную кнопку, если она есть
            if (_SelectButton != null && _SelectButton != button)
            {
                ((Panel)button.Parent!.Parent!.Parent!).Background = new ImmutableSolidColorBrush(new Color(0, 0, 0, 0));
                
                ((Control)button.Parent!.Parent!.Parent!).ZIndex = 0;
                ((Control)_SelectButton.Parent!.Parent!.Parent!).ZIndex = 1;
                
                _SelectButton.SetValue(Button.IsEnabledProperty, true);
            }

            // The clicked button stays disabled until a different button is clicked.
            button.SetValue(Button.IsEnabledProperty, false);
            
            // Запоминаем текущую выбранную кнопку
            _SelectButton = (Button)sender;
        }
    }

    #endregion
}
