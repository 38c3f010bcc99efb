/*
 * A canvas that turns pointer gestures into workspace actions. Left press starts a rubber-band
 * selection and clears the previous one, middle press pans every BaseCreateControl child, and
 * right press cancels a binding line that is being drawn. The press handler sets a flag and a
 * reference point, and the move handler reads them on each event to redraw the selection
 * rectangle, shift the controls or redraw the "cursorLine" preview. The release handler ends
 * panning, or it selects the controls that overlap the rectangle and then removes the rectangle.
 * Selection and binding state live in the ProjectViewModel found through DataContext.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input;
using EduControl.Localization;
using EduControl.ViewModels;
using EduControl.Views.Controls.LineControls;
using Avalonia;
using Avalonia.Layout;

namespace EduControl.Views.Controls {
    public partial class Space : Canvas {
        /// <summary>
        /// Corner where the left press landed; it stays fixed while the other corner follows the
        /// pointer.
        /// </summary>
        private Point _canvasAllocation_startCoord;
        private bool _canvasAllocation = false;
        /// <summary>
        /// Last pointer position seen while panning; it is moved forward on every move event so
        /// each shift is only the change since the previous event.
        /// </summary>
        private Point _canvasClickCoord;
        private bool isCoping = false;
        private bool _canvasMoving = false;

        public Space() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Name is assigned before InitializeComponent runs.
        /// </summary>
        public Space(string name) {
            this.Name = name;
            this.InitializeComponent();
        }

        public void Canvas_OnPointerPressed(object sender, PointerPressedEventArgs e) {
            // The left and middle checks are separate ifs, but the right-button branch is an else
            // of the middle check, so right is acted on only when middle is not also down.
            if (e.GetCurrentPoint(null).Properties.IsLeftButtonPressed)
            {
                ProjectViewModel? project = this.DataContext as ProjectViewModel;
                if (project is not null)
                {
                    // The rubber band starts even if no item is selected, and any earlier
                    // selection is dropped by the loop and Clear below.
                    _canvasAllocation = true;
                    _canvasAllocation_startCoord = e.GetPosition(this);
                    foreach (var item in project.SelectedItemsList)
                    {
                        var selectedControl = item as BaseCreateControl;
                        if(selectedControl != null){
                            // Each selected control's Allocation mode is turned off before the
                            // list is emptied, so no control keeps showing as selected once it
                            // leaves the list.
                            selectedControl.ModeOff(selectedControl.Allocation);
                        }
                    }
                    isCoping = false;
                    project.SelectedItemsList.Clear();
                }
            }
            if (e.GetCurrentPoint(null).Properties.IsMiddleButtonPressed)
            {
                _canvasMoving = true;
                _canvasClickCoord = e.GetPosition(this);
            } else if (e.GetCurrentPoint(null).Properties.IsRightButtonPressed)
            {
                ProjectViewModel? project = this.DataContext as ProjectViewModel;
                if (project is not null)
                {
                    // Cancelling only happens while a binding line is being drawn. If neither
                    // binding end is set, only the flag is cleared.
                    if (project.drowCursorLine)
                    {
                        project.drowCursorLine = false;
                        if (project.FirstElementOfBinding is not null)
                        {
                            project.FirstElementOfBinding.DeselectItemBinding(project.FirstBindingItem);

                            project.FirstElementOfBinding.ModeOff(project.FirstElementOfBinding.Setting);

                            project.FirstElementOfBinding = null;
                            project.FirstBindingItem = null;
                            // Walks backwards so that removing a child does not shift the indexes
                            // still to be visited.
                            for (int i = Children.Count-1; i >= 0; i--)
                            {
                                if (Children[i].Name == "cursorLine")
                                {
                                    Children.Remove(Children[i]);
                                }
                            }
                        } else if (project.SecondElementOfBinding is not null)
                        {
                            project.SecondElementOfBinding.DeselectItemBinding(project.SecondBindingItem);
                            project.SecondElementOfBinding.ModeOff(project.SecondElementOfBinding.Setting);

                            project.SecondElementOfBinding = null;
                            project.SecondBindingItem = null;
                            for (int i = Children.Count-1; i >= 0; i--)
                            {
                                if (Children[i].Name == "cursorLine")
                                {
                                    Children.Remove(Children[i]);
                                }
                            }
                        }
                    }
                }
            }
            // Marked handled for every button, including presses that changed nothing.
            e.Handled = true;
        }
        private Point addLineCursorCoordinate = new Point(0,0);

        private void Canvas_OnPointerMoved(object sender, PointerEventArgs e) {
            if (_canvasAllocation)
            {
                // The rectangle is rebuilt on every move: the old AllocationControl children are
                // removed and a new one is added at the current size.
                if(Children.Count != 0){
                    for (int i = Children.Count-1; i >= 0; i--)
                    if (Children[i] is AllocationControl)
                        Children.Remove(Children[i]);
                }

                Point currentPosition = e.GetPosition(this);
                double leftTopX, leftTopY, width, height;

                // Uses the smaller coordinate on each axis as the top-left corner, so dragging in
                // any direction works. For example, a start of (100,50) and a pointer at (40,80)
                // give a corner of (40,50), width 60 and height 30.
                if(currentPosition.X < _canvasAllocation_startCoord.X)
                    leftTopX = currentPosition.X;
                else
                    leftTopX = _canvasAllocation_startCoord.X;
                    
                if(currentPosition.Y < _canvasAllocation_startCoord.Y)
                    leftTopY = currentPosition.Y;
                else
                    leftTopY = _canvasAllocation_startCoord.Y;

                width = Math.Abs(currentPosition.X - _canvasAllocation_startCoord.X);
                height = Math.Abs(currentPosition.Y - _canvasAllocation_startCoord.Y);

                // The constructor takes height first, then width.
                var allocationControl = new AllocationControl(height, width);
                Canvas.SetLeft(allocationControl, leftTopX);
                Canvas.SetTop(allocationControl, leftTopY);

                Children.Add(allocationControl);
            }
            if (_canvasMoving)
            {
                Point currentPoint = e.GetPosition(this);
                // Delta from the previous event. With a last point of (10,10) and the pointer now
                // at (15,12), every control moves by 5 and 2.
                double moveX = currentPoint.X - _canvasClickCoord.X;
                double moveY = currentPoint.Y - _canvasClickCoord.Y;

                var children = this.Children;
                foreach (var item in children)
                     {
                        var control = item as BaseCreateControl;
                        if (control != null)
                        {
                            // The new position is taken from the control's current Bounds plus the
                            // delta, not from its stored Canvas.Left or Canvas.Top.
                            Canvas.SetLeft(control, control.Bounds.X + moveX);
                            Canvas.SetTop(control, control.Bounds.Y + moveY);

                            // Called after the move so the control's bindings are redrawn at the
                            // new position.
                            control.RewriteBindings(control, true);
                        }
                }
                _canvasClickCoord = e.GetPosition(this);
            } else{

                ProjectViewModel? project = this.DataContext as ProjectViewModel;
                if (project is not null)
                {
                    // When not panning, any existing preview line is always removed first, so at
                    // most one follows the pointer.
                    for (int i = Children.Count-1; i >= 0; i--)
                    if (Children[i].Name == "cursorLine")
                        Children.Remove(Children[i]);


                    if (project.drowCursorLine)
                    {
                        if (project.FirstElementOfBinding is not null)
                        {
                            // A pending first end draws from that element to the pointer. A
                            // pending second end draws from the pointer to the element, so the
                            // argument order differs.
                            var line = new LineCursor(project.FirstElementOfBinding,project.FirstBindingItem,e.GetPosition(this));
                            // A ZIndex of -1 draws the preview behind children left at the default
                            // ZIndex of 0.
                            line.Line.ZIndex = -1;
                            Children.Add(line.Line);
                        } else if (project.SecondElementOfBinding is not null)
                        {
                            var line = new LineCursor(e.GetPosition(this),project.SecondElementOfBinding,project.SecondBindingItem);
                            line.Line.ZIndex = -1;
                            Children.Add(line.Line);
                        }
                    }
                        
                }
            }
            
            addLineCursorCoordinate = e.GetPosition(sender as Canvas);
            e.Handled = true;
        }

        private void Canvas_OnPointerReleased(object sender, PointerReleasedEventArgs e) {
            // Only the middle-button release is marked handled; ending a selection leaves the
            // event unhandled.
            if (_canvasMoving)
            {
                _canvasMoving = false;
                e.Handled = true;
            }
            if (_canvasAllocation)
            {
                // A fresh AllocationControl is the fallback when no rectangle was ever drawn. The
                // loop then takes the last AllocationControl found among the children.
                AllocationControl alloc = new AllocationControl();
                foreach (var item in this.Children)
                {
                    var control = item as AllocationControl;
                    if (control != null)
                        alloc = control;
                }

                foreach (var item in this.Children)
                {
                    ProjectViewModel? project;
                    var control = item as BaseCreateControl;
                    if (control is not null && (project = this.DataContext as ProjectViewModel) != null){
                        double left1 = control.Bounds.Left;
                        double right1 = control.Bounds.Right;
                        double top1 = control.Bounds.Top;
                        double bottom1 = control.Bounds.Bottom;
                        double left2 = alloc.Bounds.Left;
                        double right2 = alloc.Bounds.Right;
                        double top2 = alloc.Bounds.Top;
                        double bottom2 = alloc.Bounds.Bottom;

                        // On each axis the control overlaps if one of its edges lies strictly
                        // inside the rectangle or it spans the rectangle. For example, a control
                        // from 10 to 50 and a rectangle from 30 to 80 overlap because 50 lies in
                        // (30,80). An edge that only touches the rectangle's edge does not count.
                        bool intersect = ((left1 > left2 && left1 < right2 || right1 > left2 && right1 < right2 || left1 < left2 && right1 > right2) && (top1 > top2 && top1 < bottom2 || bottom1 > top2 && bottom1 < bottom2 || top1 < top2 && bottom1 > bottom2));
                        
                        if (intersect)
                        {
                            // Controls with Block mode on are never selected by the rectangle.
                            if (!control.isModeEnable(control.Block))
                            {
                                project.SelectedItemsList.Add(control);
                                control.ModeOn(control.Allocation);
                            }
                        }
                    }
                    
                }
                _canvasAllocation = false;
                var children = this.Children;

                // The rectangle is removed only after the overlap test, because that test reads
                // its Bounds.
                if(children.Count != 0){
                    for (int i = Children.Count-1; i >= 0; i--)
                    if (Children[i] is AllocationControl)
                        Children.Remove(Children[i]);
                }
            }
        }
    }
}
