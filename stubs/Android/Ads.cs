// Stand-in for the Audience Network and StartApp ad SDKs: no ad is fetched. Loads and shows are printed by
// Stubs.Phone, and an interstitial covers the screen until back. Only what App2 calls; not their code.
using Android.Content;
using Android.Views;
using Stubs;

namespace Xamarin.Facebook.Ads
{
    public interface IAd
    {
    }

    public class AdError
    {
    }

    public interface IInterstitialAdListener
    {
        void OnAdLoaded(IAd ad);
        void OnInterstitialDismissed(IAd ad);
    }

    public static class AudienceNetworkAds
    {
        /// <summary>
        /// Empty here; the Audience Network SDK initializes itself.
        /// </summary>
        public static void Initialize(Context context)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize BannerHeight50 = new AdSize();
    }

    public class AdView : ViewGroup
    {
        readonly string placementId;

        public AdView(Context context, string placementId, AdSize adSize)
        {
            Context = context;
            this.placementId = placementId;
        }

        /// <summary>
        /// Only prints the placement; the SDK would fetch and show a banner.
        /// </summary>
        public void LoadAd()
        {
            Phone.Current.Print("ad: banner " + placementId);
        }

        public void Destroy()
        {
        }
    }

    public class InterstitialAd : IAd
    {
        readonly string placementId;
        IInterstitialAdListener listener;

        public InterstitialAd(Context context, string placementId)
        {
            this.placementId = placementId;
        }

        public void SetAdListener(IInterstitialAdListener adListener)
        {
            listener = adListener;
        }

        public void LoadAd()
        {
            // Always reports a load, on the next Step, and never an error.
            Phone.Current.Later.Enqueue(() => listener.OnAdLoaded(this));
        }

        public void Show()
        {
            Phone.Current.Print("ad: interstitial " + placementId);
            Phone.Current.Covering = this;
        }

        internal void Dismiss()
        {
            Phone.Current.Covering = null;
            listener.OnInterstitialDismissed(this);
        }
    }
}

namespace Com.Startapp.Android.Publish.AdsCommon
{
    public class StartAppAd
    {
        public static void OnBackPressed(Context context)
        {
            Phone.Current.Print("ad: StartApp back");
        }
    }
}
