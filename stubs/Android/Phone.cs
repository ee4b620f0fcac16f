// Stand-in phone: not Android. It runs an app's activities from its assembly and its resource files, reads
// typed commands (tap, menu, drawer, back, allow, deny) and prints each screen and event as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Xamarin.Facebook.Ads;

namespace Stubs
{
    public class Phone
    {
        internal static Phone Current;
        static readonly XNamespace AndroidSchema = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace AppSchema = "http://schemas.android.com/apk/res-auto";
        internal readonly string Storage;
        internal readonly HashSet<string> Granted = new HashSet<string>();
        internal readonly Queue<Action> Later = new Queue<Action>();
        internal InterstitialAd Covering;
        readonly string folder;
        readonly TextWriter output;
        readonly List<Activity> stack = new List<Activity>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        string[] asked;

        public Phone(Assembly app, string storage, TextWriter output)
        {
            Current = this;
            Storage = Directory.CreateDirectory(storage).FullName;
            folder = Path.GetDirectoryName(app.Location);
            this.output = output;
            var resource = app.GetType(app.GetCustomAttribute<ResourceDesignerAttribute>().FullName);
            foreach (var kind in resource.GetNestedTypes())
                foreach (var field in kind.GetFields())
                {
                    string name = kind.Name.ToLower() + "/" + field.Name;
                    names[(int)field.GetValue(null)] = name;
                    ids[name] = (int)field.GetValue(null);
                }
            var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Start(new Intent(null, main));
            Step();
        }

        /// <summary>Carries out one typed command, then prints the screen.</summary>
        public void Do(string command)
        {
            string[] words = command.Trim().Split(' ', 2);
            if (!Carry(words[0], words.Length > 1 ? words[1] : null, stack.LastOrDefault()))
                Print("no such: " + command);
            Step();
        }

        bool Carry(string verb, string name, Activity top)
        {
            if (verb == "allow" || verb == "deny")
            {
                if (asked == null)
                    return false;
                if (verb == "allow")
                    Granted.UnionWith(asked.Where(Declared().Contains));
                asked = null;
                return true;
            }
            if (top == null)
                return false;
            switch (verb)
            {
                case "back":
                    if (Covering != null)
                        Covering.Dismiss();
                    else
                        top.OnBackPressed();
                    return true;
                case "drawer":
                    var drawer = top.Views(false).OfType<DrawerLayout>().FirstOrDefault();
                    if (drawer != null)
                        drawer.Open = true;
                    return drawer != null;
                case "tap":
                    var view = top.Views(true).FirstOrDefault(v => Name(v.Id) == name || (v as TextView)?.Text == name);
                    bool found = view != null;
                    while (view != null && !view.Tap())
                        view = view.Parent;
                    return found;
                case "menu":
                    foreach (var shown in top.Views(true))
                    {
                        if (shown is NavigationView navigation && navigation.Menu.Find(i => i.TitleFormatted == name) is IMenuItem entry)
                        {
                            navigation.Listener.OnNavigationItemSelected(entry);
                            return true;
                        }
                        if (shown is ActionMenuView bar && bar.Items.Find(i => i.TitleFormatted == name) is IMenuItem button)
                        {
                            bar.Select(button);
                            return true;
                        }
                    }
                    var item = top.Options.Find(i => i.TitleFormatted == name);
                    if (item != null)
                        top.OnOptionsItemSelected(item);
                    return item != null;
            }
            return false;
        }

        /// <summary>
        /// Runs queued callbacks, such as interstitial loads, only here between commands, where
        /// Android would run them from its message loop.
        /// </summary>
        void Step()
        {
            while (Later.Count > 0)
                Later.Dequeue()();
            var top = stack.LastOrDefault();
            if (top == null)
                return;
            Print("screen: " + top.GetType().Name);
            foreach (var view in top.Views(true))
            {
                string text = (view as TextView)?.Text, image = view is ImageView i && names.ContainsKey(i.Drawable) ? "@" + names[i.Drawable] : null;
                if (view.Id != 0 || text != null || image != null)
                    Print(string.Join(" ", new[] { Name(view.Id) ?? view.GetType().Name, text == null ? null : "\"" + text + "\"", image }.Where(s => s != null)));
            }
        }

        internal void Print(string line)
        {
            output.WriteLine(line);
        }

        string Name(int id)
        {
            return names.TryGetValue(id, out var name) ? name.Substring(name.IndexOf('/') + 1) : null;
        }

        int Id(string reference)
        {
            return reference == null ? 0 : ids[reference.Replace("@+", "@").Substring(1)];
        }

        internal string File(int id, string ending)
        {
            return Path.Combine(folder, "Resources", names[id] + ending);
        }

        HashSet<string> Declared()
        {
            var manifest = XElement.Load(Path.Combine(folder, "Properties", "AndroidManifest.xml"));
            return manifest.Elements("uses-permission").Select(e => (string)e.Attribute(AndroidSchema + "name")).ToHashSet();
        }

        internal void Start(Intent intent)
        {
            if (intent.Class != null)
            {
                var activity = (Activity)Activator.CreateInstance(intent.Class);
                activity.Intent = intent;
                stack.Add(activity);
                activity.Launch();
            }
            else if (intent.Target != null || intent.Data?.ToString().StartsWith("http") == true)
                Print("started: " + Describe(intent));
            else
                throw new ActivityNotFoundException();
        }

        static string Describe(Intent intent)
        {
            return string.Join(" ", new[] { intent.Action, intent.Data?.ToString(), intent.Title == null ? null : "\"" + intent.Title + "\"",
                intent.Target == null ? null : Describe(intent.Target), intent.MimeType, intent.GetExtra(Intent.ExtraStream)?.ToString() }.Where(s => s != null));
        }

        internal void Finish(Activity activity)
        {
            // Calls only OnDestroy, with no pause or stop, unlike Android.
            if (stack.Remove(activity))
                activity.Destroy();
            if (stack.Count == 0)
                Print("app closed");
        }

        internal void FinishAll()
        {
            while (stack.Count > 0)
                Finish(stack.Last());
        }

        internal void Ask(string[] permissions)
        {
            asked = permissions;
            foreach (var permission in permissions)
                Print("asked: " + permission);
        }

        internal View Inflate(int layout, Context context)
        {
            return Build(XElement.Load(File(layout, ".xml")), context);
        }

        /// <summary>
        /// Unlike Android's LayoutInflater, reads only id, text and a NavigationView's menu; every
        /// other attribute is ignored, and each view comes from its type's parameterless
        /// constructor.
        /// </summary>
        View Build(XElement element, Context context)
        {
            string type = element.Name.LocalName.Split('.').Last();
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == type && typeof(View).IsAssignableFrom(t)));
            view.Context = context;
            view.Id = Id((string)element.Attribute(AndroidSchema + "id"));
            if (view is TextView textView)
                textView.Text = (string)element.Attribute(AndroidSchema + "text");
            if (view is NavigationView navigation)
                InflateMenu(Id((string)element.Attribute(AppSchema + "menu")), navigation.Menu);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child, context));
            return view;
        }

        internal void InflateMenu(int menu, MenuItems items)
        {
            foreach (var item in XElement.Load(File(menu, ".xml")).Elements("item"))
                items.Add(new MenuItem((string)item.Attribute(AndroidSchema + "title"), Id((string)item.Attribute(AndroidSchema + "id"))));
        }

        internal int[] Array(int id)
        {
            var arrays = Directory.GetFiles(Path.Combine(folder, "Resources", "values"), "*.xml").SelectMany(f => XElement.Load(f).Elements("array"));
            return arrays.First(a => "array/" + (string)a.Attribute("name") == names[id]).Elements("item").Select(i => Id(i.Value)).ToArray();
        }
    }
}
