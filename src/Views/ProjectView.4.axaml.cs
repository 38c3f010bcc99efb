using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace EduControl.Views;

public partial class ProjectView : UserControl
{
    public ProjectView()
    {
        this.InitializeComponent();
    }

    private static FuncTemplate<Panel?> CreateImagesPanel()
    {
        // A horizontal StackPanel never wraps, keeping all items in one row.
        return new FuncTemplate<Panel?>(() => new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(0, 0, 0, 0)
        });
    }

    private static FuncDataTemplate<object> CreateImageTemplate()
    {
        return new FuncDataTemplate<object>((_, _) =>
        {
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };

            // UniformToFill covers the 200x200 square and crops overflow; with the 2-pixel margin
            // each item takes 204x204.
            var image = new Image
            {
                Margin = new Thickness(2, 2, 2, 2),
                Height = 200,
                Width = 200,
                Stretch = Stretch.UniformToFill
            };
            // The path resolves against each item, so items need an Image property.
            image.Bind(Image.SourceProperty, new Binding("Image"));

            panel.Children.Add(image);
            return panel;
        });
    }
}
