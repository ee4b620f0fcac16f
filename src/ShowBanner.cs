/*
 * Gives SecondActivity, ThirdActivity and MainActivity one ShowBanner method each, which keeps
 * whatever CommonFunctions.ShowBanner returns for that activity in the activity's adView field.
 */
namespace App2
{
    public partial class App
    {
        public partial class SecondActivity
        {
            void ShowBanner()
            {
                adView = CommonFunctions.ShowBanner(this);
            }
        }
    }

    public partial class ThirdActivity
    {
        void ShowBanner()
        {
            adView = CommonFunctions.ShowBanner(this);
        }
    }

    public partial class MainActivity
    {
        void ShowBanner()
        {
            adView = CommonFunctions.ShowBanner(this);
        }
    }
}
