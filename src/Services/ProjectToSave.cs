/*
 * Converts the editor's block layout into plain serializable records. Each space in an
 * ItemCollection becomes a SpaceToSave, which holds one ControlToSave per BaseCreateControl on
 * that canvas with its type name, position, orientation and connections. Connections are stored as
 * indices rather than references. An OutLine names the target control by its position in the same
 * space's control list, and the target slot by its position in the target's binding list on the
 * opposite side. Either index is -1 for an unconnected slot. Parameterless constructors and public
 * get/set properties let System.Text.Json rebuild these objects, as Project.GetProject does.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using EduControl.DataModel;
using EduControl.Views.Controls;
using ReactiveUI;
using System;
using System.Collections.Generic;

namespace EduControl.Services
{
    public class ProjectToSave : ReactiveObject
    {
        public List<SpaceToSave> spaces { get; set; } = new List<SpaceToSave>();

        public ProjectToSave() { }

        /// <summary>
        /// Each item is cast with as Canvas, so an item that is not a Canvas yields null and the
        /// Children access throws NullReferenceException.
        /// </summary>
        public ProjectToSave(ItemCollection spaces) //Для сборки проекта!!!
        {
            foreach (var space in spaces)
            {
                SpaceToSave SpaceToSave = new SpaceToSave();
                // Controls are collected first so that IndexOf below counts positions only among
                // BaseCreateControls, ignoring other canvas children; the saved order matches this
                // list.
                List<BaseCreateControl> controls = new List<BaseCreateControl>();

                foreach (var control in (space as Canvas).Children)
                {
                    if (control is BaseCreateControl control1) controls.Add(control1);
                }

                foreach (BaseCreateControl control in controls)
                {
                    string type = control.GetType().ToString();                                     //Тип
                    Point points = control.Bounds.Position;                                         //Координаты
                    BaseCreateControl.Orientation Orientation =
                                    control.orientation;                                            //Ориентация

                    ControlToSave BaseControl =
                                        new ControlToSave(type, points.X, points.Y, Orientation);   //Шаблон под сохранение                     

                    int LineCount = control.RightLineBindings.Count;

                    // One OutLine is added per right slot, whether connected or not, so slot count
                    // and order are kept. For example, a control with three right slots where only
                    // the second is wired to slot 1 of the fourth control saves (-1,-1), (3,1),
                    // (-1,-1).
                    for (int j = 0; j < LineCount; j++)
                    {
                        int IndexTargetControl = -1;

                        int IndexTargetItemBinding = -1;

                        LineBinding lb = control.RightLineBindings[j].lineBinding;

                        if (lb != null)
                        {
                            // IndexOf gives -1 if the target is not among this canvas's collected
                            // controls.
                            IndexTargetControl = controls.IndexOf(lb.RightItem);

                            IndexTargetItemBinding = lb.RightItem.LeftLineBindings.IndexOf(lb.RightBindingItem);
                        }

                        BaseControl.rightLines.Add(new OutLine(IndexTargetControl, IndexTargetItemBinding));
                    }

                    LineCount = control.LeftLineBindings.Count;

                    // The left side mirrors the right side: it stores the source control's index
                    // and the slot the line leaves from in that control's RightLineBindings.
                    for (int k = 0; k < LineCount; k++)
                    {
                        int IndexTargetControl = -1;

                        int IndexTargetItemBinding = -1;

                        LineBinding lb = control.LeftLineBindings[k].lineBinding;

                        if (lb != null)
                        {
                            IndexTargetControl = controls.IndexOf(lb.LeftItem);

                            IndexTargetItemBinding = lb.LeftItem.RightLineBindings.IndexOf(lb.LeftBindingItem);
                        }

                        BaseControl.leftLines.Add(new OutLine(IndexTargetControl, IndexTargetItemBinding));
                    }

                    SpaceToSave.space.Add(BaseControl);
                }

                this.spaces.Add(SpaceToSave);
            }
        }

        public string GetJson()
        {
            return "";
        }
    }

    public class SpaceToSave
    {
        public List<ControlToSave> space { get; set; }

        public SpaceToSave()
        {            
            this.space = new List<ControlToSave>();
        }
    }

    public class OutLine
    {
        public int targetControl { get; set; }

        public int targetItemBinding { get; set; }

        public OutLine(int targetControl, int targetItemBinding)
        {
            this.targetControl = targetControl;

            this.targetItemBinding = targetItemBinding;
        }

        public OutLine()
        {
        }
    }

    public class ControlToSave
    {
        public string type { get; set; }

        public List<OutLine> rightLines { get; set; }

        public List<OutLine> leftLines { get; set; }

        public double Position_X { get; set; }

        public double Position_Y { get; set; }

        public BaseCreateControl.Orientation orientation { get; set; }

        /// <summary>
        /// Used when deserializing. rightLines and leftLines stay null unless the JSON supplies
        /// them, unlike the other constructor, which creates empty lists.
        /// </summary>
        public ControlToSave()
        {
        }

        public ControlToSave(string type, double position_X, double position_Y, BaseCreateControl.Orientation orientation)
        {
            this.type = type;
            this.Position_X = position_X;
            this.Position_Y = position_Y;

            rightLines = new List<OutLine>();
            leftLines = new List<OutLine>();

            this.orientation = orientation;
        }
    }
}
