/*
 * Holds a project's description and the path of its file. GetText reads that whole file as text,
 * and GetProject deserializes the same text as JSON into a ProjectToSave. Only the two-argument
 * constructor sets the path, so objects built with the other constructors keep an empty path when
 * either method is called.
 */
using EduControl.Resourses;
using EduControl.Services;
using ReactiveUI;
using System.IO;
using System.Text.Json;

namespace EduControl.DataModel
{
    public class Project : ReactiveObject
    {
        string FullName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public Project(string Description, string FullName, string User = "default")
        {
            this.Description = Description;
            this.FullName = FullName;
        }

        public Project(string Description)
        {
            this.Description = Description;
        }

        public Project()
        {
        }

        public string GetText()
        {
            return File.ReadAllText(FullName);
        }

        public ProjectToSave GetProject()
        {            
            return JsonSerializer.Deserialize<ProjectToSave>(GetText());
        }
    }
}
