// Stand-in for Android's activities, intents, permissions and resources, and the support library's
// AppCompatActivity: only what App2 calls, run by Stubs.Phone. Not Android's code.
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Stubs;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : System.Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Net
{
    public class Uri
    {
        string text;

        public static Uri Parse(string uriString)
        {
            return new Uri { text = uriString };
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at P here, whereas Android gives the device's own API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Phone.Current.Storage);
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public TypedArray ObtainTypedArray(int id)
        {
            return new TypedArray(Phone.Current.Array(id));
        }
    }

    public class TypedArray
    {
        int[] items;

        internal TypedArray(int[] items)
        {
            this.items = items;
        }

        public void Recycle()
        {
            items = null;
        }

        public int Length()
        {
            return items.Length;
        }

        public int GetResourceId(int index, int defValue)
        {
            return index >= 0 && index < items.Length ? items[index] : defValue;
        }
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : System.Exception
    {
    }

    public class ContentResolver
    {
    }

    public class Context
    {
        public Resources Resources { get; } = new Resources();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public void StartActivity(Intent intent)
        {
            // Launches the new activity before returning, unlike Android, which starts it later
            // from its message loop.
            Phone.Current.Start(intent);
        }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraStream = "android.intent.extra.STREAM";
        internal readonly string Action;
        internal readonly Net.Uri Data;
        internal readonly System.Type Class;
        internal string MimeType, Title;
        internal Intent Target;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action, Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            Class = type;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent("android.intent.action.CHOOSER") { Target = target, Title = title };
        }

        public Intent PutExtra(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        internal object GetExtra(string name)
        {
            return extras.GetValueOrDefault(name);
        }

        public string GetStringExtra(string name)
        {
            return GetExtra(name) as string;
        }

        public Intent SetType(string type)
        {
            MimeType = type;
            return this;
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : System.Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Application : Content.Context
    {
        public static Content.Context Context { get; } = new Application();
    }

    public class Activity : Content.Context
    {
        View content;
        internal readonly MenuItems Options = new MenuItems();

        public Content.Intent Intent { get; set; }
        public MenuInflater MenuInflater => new MenuInflater();

        internal void Launch()
        {
            // Android also calls OnStart and OnResume after OnCreate; this stub calls only
            // OnCreate, with null saved state, then OnCreateOptionsMenu.
            OnCreate(null);
            OnCreateOptionsMenu(Options);
        }

        internal void Destroy()
        {
            OnDestroy();
        }

        internal IEnumerable<View> Views(bool shown)
        {
            return content == null ? Enumerable.Empty<View>() : content.Tree(shown);
        }

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(OS.Bundle outState)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return false;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnBackPressed()
        {
            Phone.Current.Finish(this);
        }

        public void FinishAffinity()
        {
            Phone.Current.FinishAll();
        }

        public void SetContentView(int layoutResID)
        {
            content = Phone.Current.Inflate(layoutResID, this);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Views(false).FirstOrDefault(v => v.Id == id) as T;
        }

        public Permission CheckSelfPermission(string permission)
        {
            return Phone.Current.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Ignores the request code and reports no result to the activity, unlike Android,
            // which answers through OnRequestPermissionsResult; the phone's allow and deny
            // commands only update Granted.
            Phone.Current.Ask(permissions);
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>
        /// Ignores the toolbar, which AppCompat would make the activity's action bar.
        /// </summary>
        public void SetSupportActionBar(Widget.Toolbar toolbar)
        {
            SupportActionBar = new ActionBar();
        }
    }

    public class ActionBar
    {
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }

    public class ActionBarDrawerToggle : V4.Widget.DrawerLayout.IDrawerListener
    {
        /// <summary>
        /// Does nothing here, unlike the support library's toggle, which draws a button that opens
        /// the drawer; the phone's drawer command opens it instead.
        /// </summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, V4.Widget.DrawerLayout drawerLayout, Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
        }

        public void SyncState()
        {
        }
    }
}
