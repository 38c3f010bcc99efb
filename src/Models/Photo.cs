/*
 * Wraps one image file. Setting url also derives name from the part of the path starting at
 * "image_", and GetPicture loads the bitmap from that path. Photos sort by name, and each one
 * carries a DeletePhoto command.
 */
using Avalonia.Media.Imaging;
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace EduControl.Models
{
    public class Photo : ReactiveObject, IComparable
    {
        private string _name;
        private string _url;
        private Bitmap _image;

        public string name
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _name, value, nameof(name));
            }
            get => _name;
        }

        public string url
        {
            set
            {
                // name is set before url. For "photos/image_3.jpg" the name becomes "image_3.jpg".
                // A url without "image_" makes IndexOf return -1, and Substring then throws.
                setName(value);
                this.RaiseAndSetIfChanged(ref _url, value, nameof(url));
            }
            get => _url;
        }

        public Bitmap image
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _image, value, nameof(image));
            }
            get => _image;
        }

        public Photo(string url)
        {
            this.url = url;
            DeletePhoto = ReactiveCommand.Create<Photo>(_deletePhoto);
        }

        public void GetPicture()
        {
            // Loads from the url path only when called; the constructor does not load the image.
            image = new Bitmap(url);
        }

        void setName(string url)
        {
            name = url.Substring(url.IndexOf("image_"));
        }

        public void SavePhoto()
        {

        }
        public ReactiveCommand<Photo, System.Reactive.Unit> DeletePhoto { get; }

        // сравнение через name
        public int CompareTo(object obj)
        {
            // Null or non-Photo objects compare as equal (0) instead of throwing.
            if (obj == null || !(obj is Photo)) return 0;
            else return String.Compare(this.name, ((Photo)obj).name);
        }

        private void _deletePhoto(Photo photo)
        {

        }
    }
}
