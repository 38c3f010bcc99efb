/*
 * A polyline whose vertices are replaced wholesale by update, which then forces the line's shape
 * to be rebuilt.
 */
using System.Collections.Generic;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.LogicalTree;
using Avalonia.Media;

namespace EduControl.Views.Controls;

public class BindingLine : Polyline
{
    public BindingLine()
    {
    }

    public void update(List<Point> points)
    {
        Points = points;
        // Rebuilds the geometry so the newly assigned points appear on screen.
        InvalidateGeometry();
    }
}
