// Stand-in for Android's views and menus, the support library's widgets (toolbar, cards, grid, drawer,
// navigation view), Glide and PhotoView: only what App2 calls, run by Stubs.Phone. Not their code.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Stubs;

namespace Android.Views
{
    public interface IMenu
    {
    }

    public interface IMenuItem
    {
        string TitleFormatted { get; }
        int ItemId { get; }
    }

    internal record MenuItem(string TitleFormatted, int ItemId) : IMenuItem;

    internal class MenuItems : List<IMenuItem>, IMenu
    {
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            Phone.Current.InflateMenu(menuRes, (MenuItems)menu);
        }
    }

    public class LayoutInflater
    {
        Context context;

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater { context = context };
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // Ignores root and attachToRoot and never adds the view to root, unlike Android, which
            // attaches it when attachToRoot is true.
            return Phone.Current.Inflate(resource, context);
        }
    }

    public class View
    {
        internal ViewGroup Parent;

        public int Id { get; internal set; }
        public Context Context { get; internal set; }
        public event EventHandler Click;

        internal bool Tap()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        internal virtual IEnumerable<View> Tree(bool shown)
        {
            yield return this;
        }

        public View FindViewById(int id)
        {
            return Tree(false).FirstOrDefault(v => v.Id == id);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        internal void RemoveAllViews()
        {
            children.Clear();
        }

        internal override IEnumerable<View> Tree(bool shown)
        {
            return children.SelectMany(c => c.Tree(shown)).Prepend(this);
        }
    }
}

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
    }

    public class TextView : View
    {
        public enum BufferType
        {
            Normal
        }

        public string Text { get; set; }

        public void SetText(string text, BufferType type)
        {
            Text = text;
        }
    }

    public class ImageView : View
    {
        internal int Drawable;
    }

    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast { text = text };
        }

        public void Show()
        {
            // Prints at once instead of showing a timed popup; the duration is ignored.
            Phone.Current.Print("toast: " + text);
        }
    }
}

namespace ImageViews.Photo
{
    public class PhotoView : ImageView
    {
    }
}

namespace Com.Bumptech.Glide
{
    public class Glide
    {
        int resourceId;

        public static Glide With(Context context)
        {
            return new Glide();
        }

        public Glide Load(int resourceId)
        {
            this.resourceId = resourceId;
            return this;
        }

        public void Into(ImageView view)
        {
            // Only stores the id at once, where Glide loads and sets the image in the background.
            view.Drawable = resourceId;
        }
    }
}

namespace Android.Support.V4.Widget
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public class DrawerLayout : ViewGroup
    {
        internal bool Open;

        public interface IDrawerListener
        {
        }

        /// <summary>
        /// Drops the listener, so nothing hears the drawer open or close.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener)
        {
        }

        public bool IsDrawerOpen(int gravity)
        {
            // Gravity is ignored; the layout keeps one open flag.
            return Open;
        }

        public void CloseDrawer(int gravity)
        {
            Open = false;
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : ViewGroup
    {
        internal readonly MenuItems Menu = new MenuItems();
        internal IOnNavigationItemSelectedListener Listener;

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener)
        {
            Listener = listener;
        }

        internal override IEnumerable<View> Tree(bool shown)
        {
            return shown && !((V4.Widget.DrawerLayout)Parent).Open ? Enumerable.Empty<View>() : base.Tree(shown);
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
    }

    public class CardView : ViewGroup
    {
    }

    public class ActionMenuView : ViewGroup
    {
        public IMenu Menu { get; } = new MenuItems();
        internal MenuItems Items => (MenuItems)Menu;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public class MenuItemClickEventArgs : EventArgs
        {
            public IMenuItem Item { get; init; }
        }

        internal void Select(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs { Item = item });
        }
    }

    public class GridLayoutManager : RecyclerView.LayoutManager
    {
        /// <summary>
        /// Ignores the span count; items are just listed in order.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount)
        {
        }
    }

    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layout;

        public abstract class LayoutManager
        {
        }

        public abstract class ViewHolder
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
        }

        public abstract class Adapter
        {
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }
        }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.OnDetachedFromRecyclerView(this);
            this.adapter = adapter;
            Fill();
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            this.layout = layout;
            Fill();
        }

        void Fill()
        {
            RemoveAllViews();
            // Binds every position at once, each to a new holder of view type 0, unlike
            // RecyclerView, which binds only what is on screen and reuses holders.
            for (int position = 0; adapter != null && layout != null && position < adapter.ItemCount; position++)
            {
                var holder = adapter.OnCreateViewHolder(this, 0);
                adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }
    }
}
