/*
 * Lists project files for the main page: shared projects from a "projects" folder and, on request,
 * per-user projects under "users/<name>/projects". Each loader creates a missing folder and
 * returns an empty list. Otherwise it sorts the paths and turns each ".json" file into a Project
 * named after the file. The constructor fills only Projects, so Users stays empty until
 * UpdateUsers runs. ChangeLanguage just forwards to the owning window view model.
 */
using Avalonia;
using Avalonia.Collections;
using EduControl.DataModel;
using EduControl.Localization;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Text.Json;

namespace EduControl.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public void ChangeLanguage()
        {
            mvvm.ChangeLanguage();
        }

        public MainWindowViewModel mvvm { get; private set; }

        private User _selectedUser;

        private AvaloniaList<User> _users = new AvaloniaList<User>();

        private AvaloniaList<Project> _projects;

        public MainPageViewModel(MainWindowViewModel vm)
        {
            mvvm = vm;

            UpdateProjects();
        }

        public User SelectedUser
        {
            get => _selectedUser;
            set => this.RaiseAndSetIfChanged(ref _selectedUser, value);
        }
        public AvaloniaList<User> Users
        {
            get => _users;
            set => this.RaiseAndSetIfChanged(ref _users, value);
        }

        public AvaloniaList<Project> Projects
        {
            get => _projects;
            set => this.RaiseAndSetIfChanged(ref _projects, value);
        }

        /// <summary>
        /// Users are rebuilt as new objects, so the selection is restored by position, not
        /// identity. With an empty list the index stays 0, so the first loaded user becomes
        /// selected. If the old selection is not in the list, IndexOf gives -1 and no user is
        /// selected anew.
        /// </summary>
        public void UpdateUsers()
        {
            int indx = 0;
            if (Users.Count > 0) indx = Users.IndexOf(SelectedUser);
            Users = LoadUsers();
            if (indx >= 0 && indx < Users.Count) SelectedUser = Users[indx];
        }

        private AvaloniaList<User> LoadUsers()
        {
            AvaloniaList<User> users = new AvaloniaList<User>();
            if (!Directory.Exists("users"))
            {
                Directory.CreateDirectory("users");
                return users;
            }
            // Each subfolder is one user, and its folder name becomes both the user's name and the
            // owner of that user's projects.
            List<string> dirs = new List<string>(Directory.GetDirectories(Environment.CurrentDirectory + "/users/"));

            dirs.Sort();
            foreach(string url in dirs)
            {
                DirectoryInfo dir = new DirectoryInfo(url);
                var projects = LoadProjects(url, dir.Name);
                User user = new User(projects, dir.Name);
                users.Add(user);
            }

            return users;
        }
        public void UpdateProjects()
        {
            // Runs at construction and again when a project is closed, so files saved since then
            // show up in the list.
            Projects = LoadProjects();
        }
        /// <summary>
        /// Files of other types in the folder are skipped. A file "lesson1.json" gives a project
        /// named "lesson1" whose owner is the given user name.
        /// </summary>
        private AvaloniaList<Project> LoadProjects(string userUrl, string user) 
        {

            AvaloniaList<Project> projectinfos = new AvaloniaList<Project>();
            if (!Directory.Exists(userUrl + "/projects"))
            {
                Directory.CreateDirectory(userUrl + "/projects");
                return projectinfos;
            }
            List<string> files = new List<string>( Directory.GetFiles(userUrl + "/projects/"));

            files.Sort();
            foreach(string url in files)
            {
                FileInfo file = new FileInfo(url);
                if(file.Extension == ".json")
                {
                    projectinfos.Add(new Project(file.Name.Replace(file.Extension, ""), file.FullName, user));
                }
            }
            return projectinfos;
        }
        private AvaloniaList<Project> LoadProjects()
        {

            AvaloniaList<Project> projectinfos = new AvaloniaList<Project>();
            if (!Directory.Exists("projects"))
            {
                Directory.CreateDirectory("projects");
                return projectinfos;
            }
            List<string> files = new List<string>( Directory.GetFiles(Environment.CurrentDirectory + "/projects/"));

            files.Sort();
            foreach(string url in files)
            {
                FileInfo file = new FileInfo(url);
                if(file.Extension == ".json")
                {
                    // Projects from the shared folder all get the owner name "default".
                    projectinfos.Add(new Project(file.Name.Replace(file.Extension, ""), file.FullName, "default"));
                }
            }
            return projectinfos;
        }
    }
}
