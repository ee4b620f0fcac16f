// Stand-in for Java's File, Android's bitmaps and the media store, on the folder that Stubs.Phone uses as
// the phone's external storage: only what App2 calls. Not their code.
using System.IO;
using Stubs;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    public class File : Lang.Object
    {
        public static readonly string Separator = "/";
        readonly string path;

        public File(string pathname)
        {
            path = pathname;
        }

        public string AbsolutePath => Path.GetFullPath(path);

        public bool Exists()
        {
            return Directory.Exists(path) || System.IO.File.Exists(path);
        }

        /// <summary>Makes one folder, in a folder that is there, and only with the storage permission.</summary>
        public bool Mkdir()
        {
            if (Exists() || !Directory.Exists(Path.GetDirectoryName(AbsolutePath)) || !Phone.Current.Granted.Contains(Android.Manifest.Permission.WriteExternalStorage))
                return false;
            Directory.CreateDirectory(path);
            return true;
        }
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        internal byte[] Bytes;
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Content.Res.Resources res, int id)
        {
            return new Bitmap { Bytes = System.IO.File.ReadAllBytes(Phone.Current.File(id, ".png")) };
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                /// <summary>Writes the bitmap to DCIM/Camera/N.png and gives its content URI, or null when that folder is missing.</summary>
                public static string InsertImage(Content.ContentResolver cr, Graphics.Bitmap source, string title, string description)
                {
                    string camera = Path.Combine(Phone.Current.Storage, "DCIM", "Camera");
                    if (!Directory.Exists(camera))
                        return null;
                    int n = Directory.GetFiles(camera).Length + 1;
                    System.IO.File.WriteAllBytes(Path.Combine(camera, n + ".png"), source.Bytes);
                    Phone.Current.Print("saved: DCIM/Camera/" + n + ".png");
                    return "content://media/external/images/media/" + n;
                }
            }
        }
    }
}
