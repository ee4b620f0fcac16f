/*
 * Shows one design image at a time from a resource array chosen by the "type" extra, starting at
 * the index parsed from the "id2" extra. A bottom toolbar steps forward or back through the array,
 * or saves or shares the current image through the media store. Every toolbar tap is counted
 * toward reloading an interstitial ad. Each finished load shows the ad straight away through
 * OnAdLoaded. Drawer and options menu taps are passed to CommonFunctions.
 */
using System;
using Android.App;

using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;

using System.IO;
using Xamarin.Facebook.Ads;
using ImageViews.Photo;



namespace App2
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar")]
    public partial class MainActivity : AppCompatActivity, IInterstitialAdListener, NavigationView.IOnNavigationItemSelectedListener
    {
             AdView adView;
    /// <summary>
    /// Loaded in OnCreate and again on every eighth toolbar tap; each completed load is shown at
    /// once in OnAdLoaded.
    /// </summary>
    InterstitialAd interstitialAd;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            // The SDK is initialized before any ad object is created or loaded.
            AudienceNetworkAds.Initialize(this);
            interstitialAd = new InterstitialAd(this, "YOUR_PLACEMENT_ID");
            interstitialAd.SetAdListener(this);
            interstitialAd.LoadAd();
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            var drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            var toggle = new ActionBarDrawerToggle(this, drawer, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
            drawer.AddDrawerListener(toggle);
            toggle.SyncState();
     

            var navigation = FindViewById<Android.Support.V7.Widget.ActionMenuView>(Resource.Id.toolbar_bottom);
            var myImageView = FindViewById<PhotoView>(Resource.Id.myImage);


            IMenu menu = navigation.Menu;
            this.MenuInflater.Inflate(Resource.Menu.second_menu, menu);
            TypedArray imgs = null;
            // Any type other than hand, foot, finger or arm, including a missing extra, falls
            // through to the leg array.
            string type = this.Intent.GetStringExtra("type");
            if(type=="hand")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.imgs);

            }
            else if (type == "foot")
            {
                 imgs = Resources.ObtainTypedArray(Resource.Array.imgs_foot);
            }
            else if (type == "finger")
            {
                 imgs = Resources.ObtainTypedArray(Resource.Array.imgs_finger);
            }
            else if (type == "arm")
            {
                 imgs = Resources.ObtainTypedArray(Resource.Array.imgs_arm);
            }
            else 
            {
                 imgs = Resources.ObtainTypedArray(Resource.Array.imgs_leg);
            }
            var hfval = FindViewById<TextView>(Resource.Id.h_fval);
            // The id2 extra is expected to look like "Image#3"; removing the prefix leaves index
            // 3. Convert.ToInt32 throws if what remains is not a number.
            hfval.Text = this.Intent.GetStringExtra("id2");
            int i = Convert.ToInt32(hfval.Text.Replace("Image#", ""));
            Glide.With(this).Load(imgs.GetResourceId(i, -1)).Into(myImageView);
           // Captured by the click handler, so the tap count lasts as long as this activity.
           int interval = 0;
            navigation.MenuItemClick += (sender, e) =>
            {
                interval++;
                CheckInterval(interval);
                // The index is read back from the label on every tap. After a move the label holds
                // only the number, so the Replace changes nothing.
                i = Convert.ToInt32(hfval.Text.Replace("Image#", ""));
                if (e.Item.TitleFormatted.ToString() == "Forward")
                {
                    // Stops at the last entry: with 10 images, i=9 stays 9. Back likewise stays at
                    // 0.
                    if (i < imgs.Length() - 1)
                    {
                        hfval.Text = (i + 1).ToString();
                        Glide.With(this).Load(imgs.GetResourceId(i + 1, -1)).Into(myImageView);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Back")
                {
                    if (i != 0)
                    {
                        hfval.Text = (i - 1).ToString();
                        Glide.With(this).Load(imgs.GetResourceId(i - 1, -1)).Into(myImageView);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Share")
                {
                    CheckDir();
                    // Below Android M, write permission is granted at install, so sharing runs
                    // directly. On M and above without the permission, this tap only requests it
                    // with request code 1 and shares nothing.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                        {
                            RequestPermissions(new String[] { Android.Manifest.Permission.WriteExternalStorage }, 1);
                        }
                        else
                        {
                            ShareDesign(imgs, i);
                        }
                    }
                    else
                    {
                        ShareDesign(imgs, i);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Save")
                {
                    CheckDir();
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                        {
                            RequestPermissions(new String[] { Android.Manifest.Permission.WriteExternalStorage }, 1);
                        }
                        else
                        {
                            SaveDesign(imgs, i);
                        }
                    }
                    else
                    {
                        SaveDesign(imgs, i);
                    }
                }

            };


            
            FindViewById<NavigationView>(Resource.Id.nav_view).SetNavigationItemSelectedListener(this);

        }

        /// <summary>
        /// On tap counts 8, 16, 24 and so on the remainder is zero, so a new interstitial load
        /// starts; OnAdLoaded then shows it.
        /// </summary>
        void CheckInterval(int interval)
        {
            if (interval % 8 == 0)
            {
                interstitialAd.LoadAd();
            }
        }
        /// <summary>
        /// Decodes the drawable at index i and inserts it into MediaStore images, titled with the
        /// current date-time string. The returned content URI is then shared as image/png through a
        /// chooser.
        /// </summary>
        void ShareDesign(TypedArray imgs, int i)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Resources, imgs.GetResourceId(i, -1));
            Android.Net.Uri uri = Android.Net.Uri.Parse(Android.Provider.MediaStore.Images.Media.InsertImage(ContentResolver, imageBitmap, System.DateTime.Now.ToString(), null));
            Intent sharingIntent = new Intent(Intent.ActionSend);
            sharingIntent.SetType("image/png");
            sharingIntent.PutExtra(Android.Content.Intent.ExtraStream, uri);
            StartActivity(Intent.CreateChooser(sharingIntent, "Share"));
        }
        /// <summary>
        /// Inserts the image the same way as ShareDesign, then confirms with a toast instead of
        /// sharing.
        /// </summary>
        void SaveDesign(TypedArray imgs, int i)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Resources, imgs.GetResourceId(i, -1));
            MediaStore.Images.Media.InsertImage(ContentResolver, imageBitmap, System.DateTime.Now.ToString(), null);
            Toast.MakeText(this, "Image is saved successfully.", ToastLength.Long).Show();
        }
        protected override void OnDestroy()
        {
            // Destroys the banner only when one is held in adView.
            if (adView != null)
            {
                adView.Destroy();
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Creates DCIM and then DCIM/Camera under external storage when missing; Mkdir makes a
        /// single level, so the parent must come first. Any exception is swallowed, so a failure
        /// here never stops the save or share that follows.
        /// </summary>
        void CheckDir()
        {
            try
            {
                Java.IO.File f = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + Java.IO.File.Separator + "DCIM");
                if (!f.Exists()) { f.Mkdir(); }
                f = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + Java.IO.File.Separator + "DCIM" + Java.IO.File.Separator + "Camera");
                if (!f.Exists()) { f.Mkdir(); }
            }
            catch { }
            

        }
        public override void OnBackPressed()
        {
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // Back first closes an open drawer; only when the drawer is already closed does it
            // leave the activity.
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
            this.MenuInflater.Inflate(Resource.Menu.menu_main, menu);
            return true;
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            // The intent targets SecondActivity. CommonFunctions adds the type extra from the
            // drawer title and starts it, except for Privacy Policy and Exit.
            Intent intent = new Intent(this, typeof(App.SecondActivity));
           CommonFunctions.NavigationItemSelected(this, intent, item.TitleFormatted.ToString(),this);

            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawer.CloseDrawer(GravityCompat.Start);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
           return CommonFunctions.OptionsItemSelected(item.ItemId, this);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }
        public void OnInterstitialActivityDestroyed()
        {
        }

        public void OnInterstitialDismissed(Xamarin.Facebook.Ads.IAd p0)
        {
            ShowBanner();
        }

        public void OnInterstitialDisplayed(Xamarin.Facebook.Ads.IAd p0)
        {
        }

        public void OnAdClicked(Xamarin.Facebook.Ads.IAd p0)
        {
        }

        /// <summary>
        /// Shows the interstitial whenever a load completes, both the first load from OnCreate and
        /// each reload from CheckInterval.
        /// </summary>
        public void OnAdLoaded(Xamarin.Facebook.Ads.IAd p0)
        {
            if (interstitialAd != null)
            {
                interstitialAd.Show();


            }
        }

        /// <summary>
        /// Load failures are ignored; the next attempt comes with the next eighth toolbar tap.
        /// </summary>
        public void OnError(Xamarin.Facebook.Ads.IAd p0, AdError p1)
        {
            
        }

        public void OnLoggingImpression(Xamarin.Facebook.Ads.IAd p0)
        {
        }
    }
}
