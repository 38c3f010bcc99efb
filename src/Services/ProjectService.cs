/*
 * Supplies project lists to callers; GetProjects returns a new, empty AvaloniaList on every call.
 */
using Avalonia.Collections;
using EduControl.DataModel;
using ReactiveUI;

namespace EduControl.Services
{
    public class ProjectService
    {
        public AvaloniaList<Project> GetProjects()
        {
            return new AvaloniaList<Project>();
        }

        public ProjectService()
        {
        }
    }
}
