/*
 * Routes and holds a right-angled gray connector between two binding items that sit on two
 * controls, as a point list fed to a BindingLine. The constructor computes the first route, and
 * Update recomputes it later from the stored items, optionally using the first-build coordinates.
 * GetRoundLinePoints pushes a stub out from each item on the side its alignment names. It asks
 * DrawOrigo which of twenty regions around the start item's parent the incoming stub falls in,
 * then adds zero to three bend points chosen by start side, end side and region. Whenever a region
 * is computed it is also written to the DataContext if that is a ProjectViewModel, and all spacing
 * comes from the shared static margin.
 */
using System.Collections.Generic;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using EduControl.ViewModels;
using Splat;

namespace EduControl.Views.Controls;

public partial class LineBinding : UserControl {
    // pozicio elemente amelyik a NYILbol lép ki
    public BaseCreateControl LeftItem;
    /// <summary>
    /// Connector on LeftItem where the route starts. Update passes it to GetRoundLinePoints as the
    /// start item, so its alignment picks the side the outgoing stub leaves from.
    /// </summary>
    public BindingItem      LeftBindingItem;

    // pozicio elemente amelyik a NYILba LÉPIK
    public BaseCreateControl RightItem;
    /// <summary>
    /// Connector on RightItem where the route ends. Its alignment picks the side from which the
    /// last stub enters the end point.
    /// </summary>
    public BindingItem      RightBindingItem;

    /// <summary>
    /// The shape that is actually drawn. The constructor gives it its first points and styling, and
    /// Update pushes recomputed points into it through its update method.
    /// </summary>
    public BindingLine Line;

    /// <summary>
    /// Stores both controls and connectors and routes the line once. The dataContext is assigned
    /// before that first routing so the sector found there can already reach a ProjectViewModel;
    /// any other IEnableLogger is still kept as DataContext but receives no sector.
    /// </summary>
    public LineBinding(BaseCreateControl start, BindingItem itemStart, BaseCreateControl end, 
        BindingItem    itemEnd, IEnableLogger              dataContext) {
        InitializeComponent();
        // ubdatelose hozzaallitani a DataContextet mivel a hozza kapcsolodo ViewModelben mindent oda iranyitunk
        this.DataContext = dataContext;
        Line             = new BindingLine();
        // The first route uses the regular coordinates (firstbuild false). It reads the connector
        // arguments directly, because the binding-item fields are only filled further down.
        Line.Points      = GetRoundLinePoints(itemStart, itemEnd);
        // A negative ZIndex draws the line beneath siblings left at the default ZIndex of 0, so it
        // runs behind the controls it joins.
        Line.ZIndex      = -1;
        Line.StrokeThickness = 2;
        Line.Stroke      = Brushes.Gray;
        LeftItem         = start;
        // Both controls get property-change handlers, but those only read the sender. Moving a
        // control does not reroute the line by itself; only a call to Update does.
        this.LeftItem.PropertyChanged += LeftItemOnPropertyChanged;
        this.LeftBindingItem          =  itemStart;
        this.RightItem                =  end;
        this.RightItem.PropertyChanged += RightItemOnPropertyChanged;
        this.RightBindingItem          =  itemEnd;

    }

    private void RightItemOnPropertyChanged(object sender, AvaloniaPropertyChangedEventArgs e) {
        var a = sender;
        
    }

    /// <summary>
    /// Same as the right-side handler: the sender is read into a local and nothing else happens.
    /// </summary>
    private void LeftItemOnPropertyChanged(object sender, AvaloniaPropertyChangedEventArgs e) {
        var a = sender;
    }

    /// <summary>
    /// Recomputes the whole route from the stored connectors and replaces the line's points. With
    /// firstbuild true, both end coordinates come from FirstBuild_GetBindingCreatorCoordinate
    /// instead of GetBindingCreatorCoordinate. The corner helpers used for detours still read the
    /// parent's Bounds either way.
    /// </summary>
    public void Update(bool firstbuild=false) {
        Line.update(GetRoundLinePoints(LeftBindingItem, RightBindingItem, firstbuild));
    }

        /// <summary>
        /// Shared by every instance. It sets the gap between a stub and its item, the band added
        /// around the start parent's bounds for the sector tests, and the outward offset of each
        /// corner point. Changing it moves all routes and all region boundaries at once.
        /// </summary>
        static double margin = 10;

        /// <summary>
        /// Builds an orthogonal point list in the order start, outgoing stub (fix), zero to three
        /// bends, incoming stub (pre), end. The start alignment is tested as Right, then Bottom,
        /// then Left, so an item both right- and bottom-aligned is treated as right. Inside each
        /// branch the end alignment is tested in the order written. If no start branch matches, the
        /// list is just start and end. If no end branch matches, it is start, fix and end.
        /// </summary>
        public List<Point> GetRoundLinePoints(BindingItem startItem, BindingItem endItem, bool firstbuild=false) {

            List<Point> lines = new();

            //START: START  Hatarol indul
            Point   start = startItem.parent.GetBindingCreatorCoordinate(startItem);
            // With firstbuild this overwrites the value just computed; GetBindingCreatorCoordinate
            // is still called first.
            if(firstbuild) start = startItem.parent.FirstBuild_GetBindingCreatorCoordinate(startItem);
            
            // The alignments of the connector's own item, not of its parent control, decide which
            // side the route leaves from and enters by.
            var startY = startItem.item.VerticalAlignment;
            var startX = startItem.item.HorizontalAlignment;

            //END:  HATAROL erkezik
            Point end  = endItem.parent.GetBindingCreatorCoordinate(endItem);
            if(firstbuild) end = endItem.parent.FirstBuild_GetBindingCreatorCoordinate(endItem);
            var endY = endItem.item.VerticalAlignment;
            var endX = endItem.item.HorizontalAlignment;

            // hozzaadom a kezdoos var pontot a listhez
            lines.Add(start);

            // FIX VONAL
            if (startX == HorizontalAlignment.Right) //START: RIGHT
            {
                // Outgoing stub to the right, margin plus half the item's width beyond start, at
                // the same height. Example with start (100,50), width 10 and margin 10: fix is
                // (115,50).
                var fix = new Point(start.X + margin + startItem.item.Width/2,
                    start.Y); // FIX: POINT KEZDOSZOGBOL KINYUJTOTT FIX VONAL

                lines.Add(fix);       // FIX HOZZAADAS LISTHEZ

                if (endX == HorizontalAlignment.Left) //END: LEFT
                {

                    #region Left

                    // Incoming stub left of end by margin plus half the end item's width, so the
                    // last segment enters end horizontally from the left. With end (300,80) and
                    // width 10, pre is (285,80).
                    var pre = new Point(end.X - margin - endItem.item.Width/2,
                        end.Y); // POINT VEGSOGSSZOBOL INDTOTT FIX VONAL

                    var currentSector = DrawOrigo(startItem, pre);

                    // The sector is published on every routing that reaches a switch, so each call
                    // overwrites the value left by the previous one.
                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    // Every switch in this method has a case for each of the twenty sectors
                    // DrawOrigo can return, so one bend set is added whenever a switch is reached.
                    switch (currentSector) {
                        case 1:
                        case 2:
                        case 3:
                        case 11:
                        case 16:
                        case 17:
                            // pre lies above, beside-left or far up-left of the start box. Go to
                            // the start parent's top-right corner point, then run horizontally to
                            // pre's column before dropping into pre.
                            Point pos1 = GetPoint_P10(startItem);
                            Point pos2 = new Point(pre.X, pos1.Y);
                            lines.Add(pos1);
                            lines.Add(pos2);
                            break;

                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 14:
                        case 15:
                        case 18:
                        case 19:
                            // pre lies right of the start box, so one bend at the stub's column
                            // and pre's row is enough. In the example this adds (115,80), giving
                            // (100,50),(115,50),(115,80),(285,80),(300,80).
                            Point pos3 = new Point(fix.X, pre.Y);
                            lines.Add(pos3);
                            break;

                        case 8:
                        case 9:
                        case 10:
                        case 12:
                        case 13:
                        case 20:
                            // Remaining sectors pass under the start box via its bottom-right
                            // corner point, then run horizontally to pre's column.
                            Point pos4 = GetPoint_P11(startItem);
                            Point pos5 = new Point(pre.X, pos4.Y);
                            lines.Add(pos4);
                            lines.Add(pos5);
                            break;
                    }
                    #endregion
                    
                    // Every bend above ends on pre's row or column, so the step into pre is a
                    // straight horizontal or vertical segment.
                    lines.Add(pre);
                } else // VEGSONAL
                    if (endY == VerticalAlignment.Top)
                {

                    #region Top

                    // Incoming stub above end by margin plus half the end item's height, so the
                    // final segment drops vertically into end.
                    var pre = new Point(end.X, end.Y - margin - endItem.item.Height/2);

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 1:
                        case 13:
                        case 17:
                            // One bend at the stub's column and pre's row: go up or down first,
                            // then across to pre.
                            Point pos1 = new Point(fix.X, pre.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 11:
                        case 12:
                            // Left of the box near centre height: go over via the top-right corner
                            // point, then across to pre's column.
                            Point pos2 = GetPoint_P10(startItem);
                            Point pos3 = new Point(pre.X, pos2.Y);
                            lines.Add(pos2);
                            lines.Add(pos3);
                            break;
                        
                        case 8:
                        case 9:
                        case 10:
                        case 16:
                        case 20:
                            // Below centre on the left, or just below the box: go under via the
                            // bottom-right corner point instead.
                            Point pos4 = GetPoint_P11(startItem);
                            Point pos5 = new Point(pre.X, pos4.Y);
                            lines.Add(pos4);
                            lines.Add(pos5);
                            break;
                        
                        case 6:
                        case 7:
                        case 15:
                        case 19:
                            // Right of the box, below the top band: go across first to pre's
                            // column, then vertically into pre.
                            Point pos6 = new Point(pre.X, fix.Y);
                            lines.Add(pos6);
                            break;
                        
                        case 4:
                        case 5:
                        case 14:
                            Point pos7 = new Point(fix.X, pre.Y);
                            lines.Add(pos7);
                            break;
                        
                        case 2:
                        case 3:
                        case 18:

                            // Sectors 2 and 3 put pre between the inner side lines above centre,
                            // and 18 is far above and just right. Go over the start's top-right
                            // corner point, across at that height to the column of the end
                            // parent's top-left corner point, then to that corner. Points are
                            // added in path order.
                            Point pos8 = GetPoint_P10(startItem);
                            Point pos9 = GetPoint_P01(endItem);
                            Point pos10 = new Point(pos9.X, pos8.Y);
                            lines.Add(pos8);
                            lines.Add(pos10);
                            lines.Add(pos9);
                            break;
                    }
                    #endregion

                    lines.Add(pre);
                } else
                if (endY == VerticalAlignment.Bottom)
                {
                    #region Bottom

                    // Incoming stub below end, so the final segment rises vertically into end.
                    var pre = new Point(end.X, end.Y + margin + endItem.item.Height/2);

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 1:
                        case 2:
                        case 3:
                        case 13:
                        case 17:
                            // At or above the start's centre height, or far up-left: go over the
                            // top-right corner point, then across to pre's column.
                            Point pos1 = GetPoint_P10(startItem);
                            Point pos2 = new Point(pre.X, pos1.Y);
                            lines.Add(pos1);
                            lines.Add(pos2);
                            break;
                    
                        case 11:
                        case 12:
                            // Left of the box below centre: go under the bottom-right corner point
                            // instead.
                            Point pos3 = GetPoint_P11(startItem);
                            Point pos4 = new Point(pre.X, pos3.Y);
                            lines.Add(pos3);
                            lines.Add(pos4);
                            break;

                        case 9:
                        case 10:
                        case 16:
                        case 20:
                            // One bend at the stub's column and pre's row.
                            Point pos5 = new Point(fix.X, pre.Y);
                            lines.Add(pos5);
                            break;

                        case 8:
                        case 19:
                            // Directly below (8) or far below-right (19): pass the bottom-right
                            // corner point, run left under the box to its bottom-left corner
                            // point, then straight along that column to pre's row.
                            Point pos6 = GetPoint_P11(startItem);
                            Point pos7 = GetPoint_P00(startItem);
                            Point pos8 = new Point(pos7.X, pre.Y);
                            lines.Add(pos6);
                            lines.Add(pos7);
                            lines.Add(pos8);
                            break;

                        case 6:
                        case 7:
                        case 15:
                            Point pos9 = new Point(fix.X, pre.Y);
                            lines.Add(pos9);
                            break;

                        case 4:
                        case 5:
                        case 14:
                        case 18:
                            // Right of the box at or above the lower band: go across first to
                            // pre's column, then vertically into pre.
                            Point pos10 = new Point(pre.X, fix.Y);
                            lines.Add(pos10);
                            break;
                    }
                    #endregion

                    lines.Add(pre);
                    
                       
                }
            } else
                if (startY == VerticalAlignment.Bottom) //START: BOTTOM
            {
                // Outgoing stub below start by margin plus half the item's height at the same X,
                // so routes from here begin heading down.
                var fix = new Point(start.X,
                    start.Y + margin + startItem.item.Height/2); // FIX: POINT KEZDOSZOGBOL KINYUJTOTT FIX VONAL

                lines.Add(fix);       // FIX HOZZAADAS LISTHEZ

                if (endX == HorizontalAlignment.Left) //END: LEFT
                {
                    #region Left

                    var pre = new Point(end.X - margin - endItem.item.Width/2,
                        end.Y); // POINT VEGSOGSSZOBOL INDTOTT FIX VONAL

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 1:
                        case 12:
                        case 13:
                        case 17:
                            // One bend: along the stub's row to pre's column, then vertically to
                            // pre.
                            Point pos1 = new Point(pre.X, fix.Y);
                            lines.Add(pos1);
                            break;
                        case 2:
                        case 3:
                            // Between the inner side lines above centre: go to the start's
                            // bottom-left corner point, then along that column to pre's row.
                            Point pos2 = GetPoint_P00(startItem);
                            Point pos3 = new Point(pos2.X, pre.Y);
                            lines.Add(pos2);
                            lines.Add(pos3);
                            break;
                        case 11:
                        case 16:
                            // Left of the box (11) or in the band below-left (16): go to the
                            // start's bottom-left corner point, then vertically to the row of the
                            // end parent's top-left corner point, then to that corner. Points are
                            // added in path order.
                            Point pos4 = GetPoint_P00(startItem);
                            Point pos5 = GetPoint_P01(endItem);
                            Point pos6 = new Point(pos4.X, pos5.Y);
                            lines.Add(pos4);
                            lines.Add(pos6);
                            lines.Add(pos5);
                            break;

                        case 9:
                        case 10:
                        case 20:
                            Point pos7 = new Point(pre.X, fix.Y);
                            lines.Add(pos7);
                            break;
                        case 7:
                        case 8:
                        case 15:
                        case 19:
                            // Below-right or just below the box: go vertically along the stub's
                            // column to pre's row.
                            Point pos8 = new Point(fix.X, pre.Y);
                            lines.Add(pos8);
                            break;
                        
                        case 4:
                        case 5:
                        case 6:
                        case 14:
                        case 18:
                            Point pos9 = new Point(pre.X, fix.Y);
                            lines.Add(pos9);
                            break;
                    }
                    #endregion

                    lines.Add(pre);
                } else
                    if (endY == VerticalAlignment.Top)
                {
                    #region TOP
                    var pre = new Point(end.X, end.Y - margin - endItem.item.Height/2);

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 15:
                        case 16:
                        case 19:
                        case 20:
                            // All these sectors are below centre height: go along the stub's
                            // column to pre's row.
                            Point pos1 = new Point(fix.X, pre.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 1:
                        case 3:
                        case 11:
                        case 12:
                        case 13:
                        case 18:
                            // Above-left or beside-left: go to the start's bottom-left corner
                            // point, then along its column to pre's row.
                            Point pos2 = GetPoint_P00(startItem);
                            Point pos3 = new Point(pos2.X, pre.Y);
                            lines.Add(pos2);
                            lines.Add(pos3);
                            break;
                        
                        case 2:
                        case 4:
                        case 5:
                        case 6:
                        case 14:
                        case 17:
                            // Above-right: go via the start's bottom-right corner point instead.
                            Point pos4 = GetPoint_P11(startItem);
                            Point pos5 = new Point(pos4.X, pre.Y);
                            lines.Add(pos4);
                            lines.Add(pos5);
                            break;
                    }
                    #endregion
                    
                    lines.Add(pre);
                } else
                if (endY == VerticalAlignment.Bottom)
                {
                    #region Bottom

                    var pre = new Point(end.X,
                        end.Y + margin + endItem.item.Height/2); // POINT VEGSOGSSZOBOL INDTOTT FIX VONAL

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 1:
                        case 11:
                        case 12:
                        case 13:
                        case 17:
                            // One bend along the stub's row to pre's column.
                            Point pos1 = new Point(pre.X, fix.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 7:
                        case 10:
                        case 15:
                        case 16:
                        case 19:
                        case 20:
                            Point pos2 = new Point(fix.X, pre.Y);
                            lines.Add(pos2);
                            break;
                        
                        case 2:
                            // Sector 2 alone goes around the start's bottom-left corner point.
                            Point pos3 = GetPoint_P00(startItem);
                            Point pos4 = new Point(pos3.X, pre.Y);
                            lines.Add(pos3);
                            lines.Add(pos4);
                            break;
                        
                        case 3:
                            // Sector 3 alone goes around the start's bottom-right corner point.
                            Point pos5 = GetPoint_P11(startItem);
                            Point pos6 = new Point(pos5.X, pre.Y);
                            lines.Add(pos5);
                            lines.Add(pos6);
                            break;
                        
                        case 4:
                        case 5:
                        case 6:
                        case 14:
                        case 18:
                            Point pos7 = new Point(pre.X, fix.Y);
                            lines.Add(pos7);
                            break;
                        
                        case 8:
                            // Sector 8 takes its corner from endItem: along the stub's row to the
                            // column of the end parent's bottom-right corner point, then to that
                            // corner.
                            Point pos8 = GetPoint_P11(endItem);
                            Point pos9 = new Point(pos8.X, fix.Y);
                            lines.Add(pos9);
                            lines.Add(pos8);
                            break;
                        
                        case 9:
                            // Sector 9 mirrors sector 8 using the end parent's bottom-left corner
                            // point.
                            Point pos10 = GetPoint_P00(endItem);
                            Point pos11 = new Point(pos10.X, fix.Y);
                            lines.Add(pos11);
                            lines.Add(pos10);
                            break;
                    }
                    #endregion
                    
                    lines.Add(pre);
                }
            } else
                if (startX == HorizontalAlignment.Left) //START: LEFT
            {
                // Outgoing stub left of start by margin plus half the item's width, at the same
                // height.
                var fix = new Point(start.X - margin - startItem.item.Width/2,
                    start.Y); // FIX: POINT KEZDOSZOGBOL KINYUJTOTT FIX VONAL

                lines.Add(fix);       // FIX HOZZAADAS LISTHEZ

                if (endY == VerticalAlignment.Top) //END: TOP
                {
                    #region TOP

                    // Incoming stub above end, so the route finishes moving down.
                    var pre = new Point(end.X, end.Y - margin - endItem.item.Height/2);

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 1:
                        case 12:
                        case 13:
                            Point pos1 = new Point(fix.X, pre.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 2:
                        case 17:
                            // Sectors 2 and 17: along the stub's row to the column of the end
                            // parent's top-left corner point, then to that corner.
                            Point pos2 = GetPoint_P01(endItem);
                            Point pos3 = new Point(pos2.X, fix.Y);
                            lines.Add(pos3);
                            lines.Add(pos2);
                            break;
                        
                        case 3:
                        case 4:
                        case 14:
                        case 18:
                            Point pos4 = new Point(fix.X, pre.Y);
                            lines.Add(pos4);
                            break;
                        
                        case 10:
                        case 11:
                        case 16:
                        case 20:
                            // Below-left of centre: along the stub's row to pre's column.
                            Point pos5 = new Point(pre.X, fix.Y);
                            lines.Add(pos5);
                            break;
                        
                        case 7:
                        case 8:
                        case 9:
                        case 15:
                        case 19:
                            Point pos6 = new Point(fix.X, pre.Y);
                            lines.Add(pos6);
                            break;
                        
                        case 5:
                        case 6:
                            // Sectors 5 and 6 lie right of the box at or above centre: go to the
                            // start's top-left corner point, over the top to its top-right corner
                            // point, then at that height to pre's column.
                            Point pos7 = GetPoint_P01(startItem);
                            Point pos8 = GetPoint_P10(startItem);
                            Point pos9 = new Point(pre.X, pos8.Y);
                            lines.Add(pos7);
                            lines.Add(pos8);
                            lines.Add(pos9);
                            break;
                    }
                    #endregion

                    lines.Add(pre);
                } else
                    if (endX == HorizontalAlignment.Left)
                {
                    #region Left

                    var pre = new Point(end.X - margin - endItem.item.Width/2,
                        end.Y); // POINT VEGSOGSSZOBOL INDTOTT FIX VONAL

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;
                    
                    switch (currentSector) {
                        case 10:
                        case 16:
                        case 20:
                            Point pos1 = new Point(pre.X, fix.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 7:
                        case 8:
                        case 9:
                        case 15:
                        case 19:
                            Point pos2 = new Point(fix.X, pre.Y);
                            lines.Add(pos2);
                            break;
                        
                        case 5:
                        case 6:
                            // Right of the box: over the top via the top-left and then top-right
                            // corner points, then along that column to pre's row.
                            Point pos3 = GetPoint_P01(startItem);
                            Point pos4 = GetPoint_P10(startItem);
                            Point pos5 = new Point(pos4.X, pre.Y);
                            lines.Add(pos3);
                            lines.Add(pos4);
                            lines.Add(pos5);
                            break;
                        
                        case 2:
                        case 3:
                        case 4:
                        case 14:
                        case 18:
                            // Upper-right sectors outside the near band: go vertically along the
                            // stub's column to pre's row.
                            Point pos6 = new Point(fix.X, pre.Y);
                            lines.Add(pos6);
                            break;
                        
                        case 1:
                        case 13:
                        case 17:
                            Point pos7 = new Point(pre.X, fix.Y);
                            lines.Add(pos7);
                            break;
                        
                        case 11:
                        case 12:
                            // Left of the box near centre height: along the stub's column to the
                            // row of the end parent's top-left corner point, then to that corner.
                            Point pos8 = GetPoint_P01(endItem);
                            Point pos9 = new Point(fix.X, pos8.Y);
                            lines.Add(pos9);
                            lines.Add(pos8);
                            break;
                    }
                    #endregion
                    
                    lines.Add(pre);
                } else //VEGSONAL
                if (endY == VerticalAlignment.Bottom)
                {
                    #region BOTTOM

                    // Incoming stub below end, so the route finishes moving up.
                    var pre = new Point(end.X,
                        end.Y + margin + endItem.item.Height/2); // POINT VEGSOGSSZOBOL INDTOTT FIX VONAL

                    var currentSector = DrawOrigo(startItem, pre);

                    var vm = base.DataContext as ProjectViewModel;
                    if (vm != null) vm.currentSector = currentSector;

                    switch (currentSector) {
                        case 1:
                        case 12:
                        case 13:
                        case 17:
                            Point pos1 = new Point(pre.X, fix.Y);
                            lines.Add(pos1);
                            break;
                        
                        case 10:
                        case 11:
                        case 16:
                            Point pos2 = new Point(fix.X, pre.Y);
                            lines.Add(pos2);
                            break;
                        
                        case 9:
                        case 20:
                            // Sectors 9 and 20: along the stub's row to the column of the end
                            // parent's bottom-left corner point, then to that corner.
                            Point pos3 = GetPoint_P00(endItem);
                            Point pos4 = new Point(pos3.X, fix.Y);
                            lines.Add(pos4);
                            lines.Add(pos3);
                            break;
                        
                        case 7:
                        case 8:
                        case 15:
                        case 19:
                            Point pos5 = new Point(fix.X, pre.Y);
                            lines.Add(pos5);
                            break;
                        
                        case 5:
                        case 6:
                            // Right of the box: under it via the bottom-left and then bottom-right
                            // corner points, then across to pre's column.
                            Point pos6 = GetPoint_P00(startItem);
                            Point pos7 = GetPoint_P11(startItem);
                            Point pos8 = new Point(pre.X, pos7.Y);
                            lines.Add(pos6);
                            lines.Add(pos7);
                            lines.Add(pos8);
                            break;
                        
                        case 2:
                        case 3:
                        case 4:
                        case 14:
                        case 18:
                            Point pos9 = new Point(fix.X, pre.Y);
                            lines.Add(pos9);
                            break;
                    }
                    #endregion
                    
                    lines.Add(pre);
                }
            }

            // sajat veg pont hozzaadasa a listhez koden kivul az if szerkezeten
            lines.Add(end);

            // A new list is returned on each call, holding at least start and end.
            return lines;
 
        }

    // A helyzetmeghatarozashoz szükséges képletek 
     static int DrawOrigo(BindingItem itemStart, Point end_d) {
        // Classifies a point into one of twenty regions around the start item's parent bounds. The
        // first two tests pick a quadrant about the centre, and points on a centre line count as
        // left or upper. Each quadrant then compares against an inner frame margin outside the
        // bounds and an outer frame half a width or height beyond that. The initial 0 is never
        // returned, because every path assigns a sector.
        var d = 0;
        if (end_d.X <= GetCenterPointX(itemStart)) {
            if (end_d.Y <= GetCenterPointY(itemStart)) {
                // With bounds (0,0), size 100x100 and margin 10, the left lines are -10 and -60
                // and the top lines are -10 and -60. (-80,-80) gives 1, (-30,-80) gives 17,
                // (-80,-30) gives 13, (-80,20) gives 12 and (20,-80) gives 2.
                if (end_d.X <= GetLeftSideX(itemStart)) {
                    if (end_d.Y <= GetTopSideY(itemStart)) {
                        if (end_d.Y <= GetTopSideYY(itemStart)) {
                            if (end_d.X <= GetLeftSideXX(itemStart))
                                d = 1;
                            else
                                d = 17;
                        }
                        else
                            d = 13;
                    }
                    else
                        d = 12;
                }
                else {
                    // Sector 2 covers everything between the inner left line and the centre at or
                    // above centre height, including points over the box itself.
                    d = 2;
                }
            }
            else {
                // Lower-left quadrant: 9 between the left line and centre, 11 left of the box
                // above the bottom line, 16 in the band below it, then 10 or 20 depending on the
                // outer left line.
                if (end_d.X <= GetLeftSideX(itemStart)) {
                    if (end_d.Y >= GetBottomSideY(itemStart)) {
                        if (end_d.Y >= GetBottomSideYY(itemStart)) {
                            if (end_d.X <= GetLeftSideXX(itemStart))
                                d = 10;
                            else
                                d = 20;
                        }
                        else
                            d = 16;
                    }
                    else
                        d = 11;
                }
                else
                    d = 9;
            }
        }
        else {
            // The right half mirrors the left using >= against lines outside the right and bottom
            // edges. Its upper part yields 3, 5, 14, 4 or 18.
            if (end_d.Y <= GetCenterPointY(itemStart)) {
                if (end_d.X >= GetRightSideX(itemStart)) {
                    if (end_d.Y <= GetTopSideY(itemStart)) {
                        if (end_d.Y <= GetTopSideYY(itemStart)) {
                            if (end_d.X >= GetRightSideXX(itemStart))
                                d = 4;
                            else
                                d = 18;
                        }
                        else
                            d = 14;
                    }

                    else {
                        // Right of the inner right line, below the top line, but at or above
                        // centre height.
                        d = 5;
                    }
                }
                else
                    d = 3;
            }
            else {
                // Lower-right quadrant: 8 between centre and the right line, 6 beside the box, 15
                // in the band below, then 7 or 19 beyond.
                if (end_d.X >= GetRightSideX(itemStart)) {
                    if (end_d.Y >= GetBottomSideY(itemStart)) {
                        if (end_d.Y >= GetBottomSideYY(itemStart)) {
                            if (end_d.X >= GetRightSideXX(itemStart))
                                d = 7;
                            else
                                d = 19;
                        }
                        else
                            d = 15;
                    }
                    else
                        d = 6;
                }
                else
                    d = 8;
            }
        }

        return d;
    }

    /// <summary>
    /// Centre of the parent control's Bounds, which DrawOrigo splits into quadrants. Bounds is
    /// expressed in the coordinate space of that control's own parent.
    /// </summary>
    static double GetCenterPointX(BindingItem item) {
        return item.parent.Bounds.Center.X;
    }

    static double GetCenterPointY(BindingItem item) {
        return item.parent.Bounds.Center.Y;
    }

    /// <summary>
    /// Inner frame: each side line sits margin outside the matching edge of the parent's bounds.
    /// </summary>
    static double GetLeftSideX(BindingItem item) {
        return item.parent.Bounds.Left - margin;
    }

    static double GetRightSideX(BindingItem item) {
        return item.parent.Bounds.Right + margin;
    }

    static double GetTopSideY(BindingItem item) {
        return item.parent.Bounds.Top - margin;
    }

    static double GetBottomSideY(BindingItem item) {
        return item.parent.Bounds.Bottom + margin;
    }

    /// <summary>
    /// Outer frame: the inner line moved out by another half of the parent's width. With Left 0,
    /// Width 100 and margin 10 this is -60.
    /// </summary>
    static double GetLeftSideXX(BindingItem item) {
        return GetLeftSideX(item) - item.parent.Bounds.Width / 2;
    }

    static double GetRightSideXX(BindingItem item) {
        return GetRightSideX(item) + item.parent.Bounds.Width / 2;
    }

    /// <summary>
    /// Top minus margin minus half the height. With Top 0, Height 100 and margin 10 this is -60.
    /// </summary>
    static double GetTopSideYY(BindingItem item) {
        return item.parent.Bounds.Top - margin - item.parent.Bounds.Height / 2;
    }

    /// <summary>
    /// Bottom plus margin plus half the height, giving 160 for bounds (0,0) 100x100.
    /// </summary>
    static double GetBottomSideYY(BindingItem item) {
        return item.parent.Bounds.Bottom + margin + item.parent.Bounds.Height / 2;
    }

    /// <summary>
    /// Detour corner points sit margin outside a corner of the parent's bounds on both axes. This
    /// one is bottom-left, so bounds (0,0) 100x100 give (-10,110).
    /// </summary>
    static Point GetPoint_P00(BindingItem item) {
        return item.parent.Bounds.BottomLeft + new Point(0-margin,0+margin);
    }

    /// <summary>
    /// Bottom-right corner point: (110,110) for the same bounds.
    /// </summary>
    static Point GetPoint_P11(BindingItem item) {
        return item.parent.Bounds.BottomRight + new Point(0+margin,0+margin);
    }

    /// <summary>
    /// Top-left corner point: (-10,-10) for the same bounds.
    /// </summary>
    static Point GetPoint_P01(BindingItem item) {
        return item.parent.Bounds.TopLeft + new Point(0-margin,0-margin);
    }

    /// <summary>
    /// Top-right corner point: (110,-10) for the same bounds.
    /// </summary>
    static Point GetPoint_P10(BindingItem item) {
        return item.parent.Bounds.TopRight + new Point(0+margin,0-margin);
    }
    
}
