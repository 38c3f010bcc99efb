/*
 * Pairs a user's name with their list of projects. Both setters go through RaiseAndSetIfChanged,
 * so listeners on this object are notified only when a different list instance or name is
 * assigned, not when items are added to the list.
 */
using Avalonia.Collections;
using EduControl.Services;
using ReactiveUI;

namespace EduControl.DataModel
{
    public class User : ReactiveObject
    {
        AvaloniaList<Project> _projects = new AvaloniaList<Project>();
        string _name = string.Empty;

        public AvaloniaList<Project> Projects 
        { 
            get => _projects; 
            set => this.RaiseAndSetIfChanged(ref _projects, value); 
        }

        public string Name 
        { 
            get => _name; 
            set => this.RaiseAndSetIfChanged(ref _name, value); 
        }

        public User(AvaloniaList<Project> projects, string name)
        {
            Projects = projects;
            Name = name;
        }
    }
}
