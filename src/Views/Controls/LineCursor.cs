/*
 * Holds a dashed gray two-point Polyline between a free point and a connector's coordinate on a
 * control. One constructor runs from the point to the connector, the other from the connector to
 * the point.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace EduControl.Views.Controls;

public partial class LineCursor : UserControl {
    public BaseCreateControl LeftItem;
    public BaseCreateControl RightItem;
    public BindingItem       LeftBindingItem;
    public BindingItem       RightBindingItem;

    public Polyline Line;

    public LineCursor(Point cursor, BaseCreateControl end, BindingItem bindingItem) {
        Line = new Polyline();
        Line.Name   = "cursorLine";
        Line.ZIndex = -1;

        Line.Points.Add(cursor);

        // A single dash value sets the dash pattern; ZIndex -1 keeps the line behind siblings at
        // default ZIndex.
        AvaloniaList<double> dashes = new();
        dashes.Add(10.1);
        Line.StrokeDashArray = dashes;

        Line.Points.Add(end.GetBindingCreatorCoordinate(bindingItem));

        Line.StrokeThickness = 2;
        Line.Stroke          = Brushes.Gray;

        // Only the control on the connector side is stored; the other control and both
        // binding-item fields stay null.
        RightItem = end;
        InitializeComponent();
    }

    public LineCursor(BaseCreateControl start, BindingItem bindingItem, Point cursor) {
        Line = new Polyline();
        Line.Name = "cursorLine";
        Line.ZIndex = -1;
        Line.Points.Add(start.GetBindingCreatorCoordinate(bindingItem));
        Line.Points.Add(cursor);

        AvaloniaList<double> dashes = new();
        dashes.Add(10.1);
        Line.StrokeDashArray      = dashes;
        Line.StrokeThickness = 2;
        Line.Stroke          = Brushes.Gray;

        LeftItem = start;
        InitializeComponent();
    }

}
