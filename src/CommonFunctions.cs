/*
 * Shared menu handlers and a banner helper for the app's screens. OptionsItemSelected opens the
 * publisher's store listing. NavigationItemSelected turns a drawer title into one of three
 * outcomes: a gallery intent with a "type" extra, a browser view of the privacy policy, or closing
 * the task. ShowBanner places an Audience Network banner in the calling screen.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using Xamarin.Facebook.Ads;

namespace App2
{
    class CommonFunctions
    {
        /// <summary>
        /// Returns true for every id, so the event counts as handled even when the id is not
        /// action_rate.
        /// </summary>
        internal static bool OptionsItemSelected(int id,Context context)
        {
            if (id == Resource.Id.action_rate)
            {
                // The market: URI opens the store app; if StartActivity throws, for example
                // because nothing handles that scheme, the catch retries with the web store URL.
                try
                {
                    context.StartActivity(new Intent("android.intent.action.VIEW", Uri.Parse("market://search?q=pub:Example+Studio")));
                }
                catch
                {
                    context.StartActivity(new Intent("android.intent.action.VIEW", Uri.Parse("http://play.google.com/store/search?q=pub:Example+Studio")));
                }
            }
            return true;
        }


        internal static Intent NavigationItemSelected(Context context, Intent intent,string title ,Activity activity)
        {
          
            // Titles must match exactly; "Foot Designs", for example, adds type=foot and then
            // reaches StartActivity below.
            if (title == "Hand Designs")
            {
                intent.PutExtra("type", "hand");

            }
            else if (title == "Foot Designs")
            {
                intent.PutExtra("type", "foot");

            }
            else if (title == "Arm Designs")
            {
                intent.PutExtra("type", "arm");

            }
            else if (title == "Finger Designs")
            {
                intent.PutExtra("type", "finger");

            }
            else if (title == "Leg Designs")
            {
                intent.PutExtra("type", "leg");

            }
            else if (title == "Privacy Policy")
            {
                context.StartActivity(new Intent("android.intent.action.VIEW", Uri.Parse("https://policy.example/privacy-policy")));
                // Returning here means the passed intent is never started for Privacy Policy.
                return intent;
            }
            // Exit finishes this activity and those below it in the task. Any other title,
            // including an unmatched one, starts the intent with whatever extras it already holds.
            if (title == "Exit")
            {
                activity.FinishAffinity();
            }
            else
            {
                context.StartActivity(intent);
            
            }
            return intent;
        }

        /// <summary>
        /// Adds an Audience Network banner to the layout's banner_container and loads it. The
        /// screen keeps the returned banner so that it can destroy it.
        /// </summary>
        internal static AdView ShowBanner(Activity activity)
        {
            AdView adView = new AdView(activity, "YOUR_PLACEMENT_ID", AdSize.BannerHeight50);
            // The current layout must contain a LinearLayout with the id banner_container.
            activity.FindViewById<LinearLayout>(Resource.Id.banner_container).AddView(adView);
            adView.LoadAd();
            return adView;
        }
    }
}
