/*
 * Shows body-part categories and a grid of images for the chosen category. The launcher screen,
 * ThirdActivity, shows five cards. Tapping a card starts SecondActivity with a "type" extra, and
 * SecondActivity fills a three-column RecyclerView with a RecyclerAdapter for that type. Each grid
 * cell loads its image through Glide, and tapping a cell opens MainActivity with the cell's label
 * and type. Both activities use the same drawer, back-button and menu handling, and hand menu
 * choices to CommonFunctions. The adapter holds a TypedArray of image resources from construction
 * until it is detached from its RecyclerView.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using System;
using Xamarin.Facebook.Ads;
using Java.Lang;
using static Android.Support.V7.Widget.RecyclerView;
using Com.Bumptech.Glide;


namespace App2
{
    public partial class App
    {
        [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar",
       ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
        public partial class SecondActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
        {
            /// <summary>
            /// Destroyed in OnDestroy only when non-null, so a screen that never got a banner view
            /// skips that call.
            /// </summary>
            AdView adView;
            protected override void OnDestroy()
            {
                if (adView != null) adView.Destroy();
                base.OnDestroy();

                // Setting the adapter to null detaches the old one, which runs
                // RecyclerAdapter.OnDetachedFromRecyclerView and recycles its image TypedArray.
                RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView2);
                recyclerView.SetAdapter(null);
                System.GC.Collect();
            }
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                // This layout must contain toolbar, drawer_layout, nav_view and recyclerView2,
                // because the lookups below and in the other handlers use them without null
                // checks.
                SetContentView(Resource.Layout.activity_main123);
                Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                ShowBanner();
                DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
                // The toggle ties the toolbar's drawer icon to the drawer, and SyncState makes the
                // icon match whether the drawer is currently open.
                ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, drawer, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
                drawer.AddDrawerListener(toggle);
                toggle.SyncState();

                NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
                navigationView.SetNavigationItemSelectedListener(this);
                // Any failure while building the grid, such as a missing resource, is shown as a
                // long toast instead of ending the activity.
                try
                {
                    // This is null when the activity was started without the extra, and the
                    // adapter then falls back to the finger images.
                    var type = Intent.GetStringExtra("type");
                    RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView2);
                    recyclerView.SetAdapter(new RecyclerAdapter(type, this));
                    // With three columns, an array of 10 images gives four rows, and the last row
                    // holds one cell.
                    GridLayoutManager layoutManager = new GridLayoutManager(this, 3);
                    recyclerView.SetLayoutManager(layoutManager);
                }
                catch (System.Exception x)
                {
                    Toast.MakeText(this, x.Message, ToastLength.Long).Show();
                }
            }
            public override void OnBackPressed()
            {
                DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
                // Back closes an open drawer first. The screen is left only when the drawer is
                // already closed.
                if (drawer.IsDrawerOpen(GravityCompat.Start))
                {
                    drawer.CloseDrawer(GravityCompat.Start);
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            public override bool OnCreateOptionsMenu(IMenu menu)
            {
                // Both activities inflate the same menu resource, so OnOptionsItemSelected must
                // handle the same item ids in each.
                MenuInflater.Inflate(Resource.Menu.menu_main2, menu);
                return true;
            }
            public bool OnNavigationItemSelected(IMenuItem item)
            {
                // The selected item is identified to CommonFunctions by its displayed title text,
                // not by its id.
                var intent = new Intent(this, typeof(SecondActivity));
                CommonFunctions.NavigationItemSelected(this, intent, item.TitleFormatted.ToString(), activity: this);
                DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
                // The drawer is closed after the choice is handled, and returning true marks the
                // item as handled.
                drawer.CloseDrawer(GravityCompat.Start);
                return true;
            }

            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                // The value from CommonFunctions decides whether Android treats the menu item as
                // consumed.
                return CommonFunctions.OptionsItemSelected(item.ItemId, this);
            }
        }
    }

    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar",
   ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, MainLauncher = true)]
    public partial class ThirdActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
    {
        AdView adView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This layout must contain the five card ids wired up below, and the drawer views.
            SetContentView(Resource.Layout.activity_main3);
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            ShowBanner();
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, drawer, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
            drawer.AddDrawerListener(toggle);
            toggle.SyncState();

            NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            navigationView.SetNavigationItemSelectedListener(this);
            // All five cards share one handler, which tells them apart by view id.
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardHand).Click += Card_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardFoot).Click += Card_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardFinger).Click += Card_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardArm).Click += Card_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardLeg).Click += Card_Click;

            try
            {
                // Runtime permission requests only exist from Android 6.0 (API 23). On older
                // versions this block does nothing.
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    if (CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                    {
                        RequestPermissions(new string[] { Manifest.Permission.WriteExternalStorage }, 1);
                    }
                }
            }
            catch { };
        }

        void Card_Click(object sender, EventArgs e)
        {
            // The cast holds because Card_Click is only attached to the five CardViews above.
            Android.Support.V7.Widget.CardView cardView = sender as Android.Support.V7.Widget.CardView;
            var intent = new Intent(Android.App.Application.Context, typeof(App.SecondActivity));
            // For example, tapping cardLeg puts "leg" in the extra, so the adapter loads legimgs.
            // An id matching none of these adds no extra at all.
            if (cardView.Id == Resource.Id.cardHand)
            {
                intent.PutExtra("type", "hand");
            }
            else if (cardView.Id == Resource.Id.cardFoot)
            {
                intent.PutExtra("type", "foot");
            }
            else if (cardView.Id == Resource.Id.cardFinger)
            {
                intent.PutExtra("type", "finger");
            }
            else if (cardView.Id == Resource.Id.cardArm)
            {
                intent.PutExtra("type", "arm");
            }
            else if (cardView.Id == Resource.Id.cardLeg)
            {
                intent.PutExtra("type", "leg");
            }
            StartActivity(intent);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

        }
        public override void OnBackPressed()
        {
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            if (drawer.IsDrawerOpen(GravityCompat.Start))
            {
                drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {

                // The ad library's back-press hook runs before the base handler leaves the
                // activity.
                Com.Startapp.Android.Publish.AdsCommon.StartAppAd.OnBackPressed(this);
                base.OnBackPressed();
            }
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_main2, menu);
            return true;
        }
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            var intent = new Intent(this, typeof(App.SecondActivity));
            CommonFunctions.NavigationItemSelected(this, intent, item.TitleFormatted.ToString(), activity: this);
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawer.CloseDrawer(GravityCompat.Start);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return CommonFunctions.OptionsItemSelected(item.ItemId, this);
        }

    }

    public class RecyclerHolder : ViewHolder
    {
        /// <summary>
        /// The three views are found once per holder and reused each time the holder is bound to
        /// another position.
        /// </summary>
        public Android.Widget.ImageView image { get; private set; }
        public TextView text { get; private set; }
        public TextView type { get; private set; }
        public RecyclerHolder(View itemView) : base(itemView)
        {
            image = (Android.Widget.ImageView)itemView.FindViewById(Resource.Id.imageView);
            text = (Android.Widget.TextView)itemView.FindViewById(Resource.Id.tvName);
            type = (TextView)this.ItemView.FindViewById(Resource.Id.tvType);
            // The handler is attached once, when the holder is created, but it reads the text
            // views only when tapped. It therefore sends whatever the latest bind wrote, for
            // example "Image#4" as id2 and "hand" as type.
            itemView.Click += (sender, e) =>
            {
                var context = itemView.Context;
                var intent = new Intent(context, typeof(MainActivity));
                intent.PutExtra("id2", text.Text);
                intent.PutExtra("type", type.Text);
                context.StartActivity(intent);

            };
        }
    }
    public class RecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The category string is written into every row's type view, which is how a row click
        /// carries the category to MainActivity.
        /// </summary>
        string itemstype;
        Context context;
        TypedArray imgs;
        public RecyclerAdapter(string type,Context context)
        {
            itemstype = type;
            this.context = context;
            // Only four strings are matched. "finger", any other value and null all fall through
            // to fingerimgs.
            if (type == "hand")
            {
                imgs = context.Resources.ObtainTypedArray(Resource.Array.handimgs);
            }
            else if (type == "foot")
            {
                imgs = context.Resources.ObtainTypedArray(Resource.Array.footimgs);
            }
            else if (type == "leg")
            {
                imgs = context.Resources.ObtainTypedArray(Resource.Array.legimgs);
            }
            else if (type == "arm")
            {
                imgs = context.Resources.ObtainTypedArray(Resource.Array.armimgs);
            }
            else
            {
                imgs = context.Resources.ObtainTypedArray(Resource.Array.fingerimgs);
            }


        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot leaves it to the RecyclerView to attach the row
            // itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row, parent, false);
            return new RecyclerHolder(itemView);
        }

        public override void OnBindViewHolder(ViewHolder viewHolder, int position)
        {
            // This cast holds because OnCreateViewHolder only ever creates RecyclerHolder
            // instances.
            var myHolder = viewHolder as RecyclerHolder;
            // Positions start at zero, so the first cell reads "Image#0" and the fifth "Image#4".
            myHolder.text.SetText("Image#" + position, TextView.BufferType.Normal);
            myHolder.type.Text = itemstype;
            // The resource id is taken from the TypedArray at the same position. The -1 default is
            // what GetResourceId returns when that entry is not a resource reference.
            Glide.With(context)
                .Load(imgs.GetResourceId(position, -1))
                .Into(myHolder.image);


        }

        public override int ItemCount
        {
            // The number of grid cells equals the number of entries in the chosen image array. An
            // array of 12 entries gives positions 0 through 11.
            get { return imgs.Length(); }
        }

        public override void OnDetachedFromRecyclerView(RecyclerView recyclerView)
        {
            // The screen drops the adapter when it is destroyed, and the image array goes back
            // with it.
            imgs.Recycle();
            base.OnDetachedFromRecyclerView(recyclerView);
        }
    }

    internal interface IRecyclerViewClickListener
    {
        void onclick(View view, int position);
    }
}
