/*
 * Tests App2 end to end by feeding typed commands to a Phone built over a fresh temporary storage
 * folder and checking the lines it prints. xUnit builds a new instance for each test, so each test
 * gets its own Phone and folder, and Dispose deletes the folder afterwards. The Do helper clears
 * the shared writer before every command, so it returns only what the last command printed.
 * Assertions check screens, views, ads, started intents and saved file bytes against expected
 * text.
 */
using System;
using System.IO;
using System.Linq;
using Stubs;
using Xunit;

namespace App2.Tests
{
    /// <summary>Drives App2 through the stand-in phone with the typed commands a user gives at the start.</summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// The line printed when the app requests storage write access. Tests check whether it is
        /// the first printed line to see that a request happened.
        /// </summary>
        const string Ask = "asked: android.permission.WRITE_EXTERNAL_STORAGE";
        /// <summary>
        /// A unique folder under the temp path for each test instance, so saved images never carry
        /// over between tests.
        /// </summary>
        readonly string storage = Path.Combine(Path.GetTempPath(), "app2-" + Guid.NewGuid());
        readonly StringWriter output = new StringWriter();
        readonly Phone phone;

        public JobTests()
        {
            // Building the phone already starts the app, so its start output is in the writer
            // before any Do call.
            phone = new Phone(typeof(ThirdActivity).Assembly, storage, output);
        }

        public void Dispose()
        {
            // The recursive delete also removes saved images and any subfolders.
            Directory.Delete(storage, true);
        }

        /// <summary>Gives the commands and returns the lines the phone printed for the last of them.</summary>
        string[] Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                // Clearing before each command drops the output of earlier commands. With no
                // commands nothing is cleared, so Do() returns the start output.
                output.GetStringBuilder().Clear();
                phone.Do(command);
            }
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void StartShowsTheFiveCardsAndABannerAndAsksForStorage()
        {
            string[] shown = Do();
            // The order is checked: the banner comes first, then the permission request, then the
            // screen line.
            Assert.Equal(new[] { "ad: banner YOUR_PLACEMENT_ID", Ask, "screen: ThirdActivity" }, shown.Take(3));
            Assert.Equal(new[] { "cardHand", "cardFoot", "cardFinger", "cardArm", "cardLeg" }, shown.Where(l => l.StartsWith("card")));
        }

        [Fact]
        public void EachCardOpensTheGalleryOfItsCategory()
        {
            foreach (string type in new[] { "hand", "foot", "finger", "arm", "leg" })
            {
                // Capitalises the first letter to build the card id, so "hand" becomes "cardHand".
                string[] shown = Do("tap card" + char.ToUpper(type[0]) + type.Substring(1));
                Assert.Contains("screen: SecondActivity", shown);
                // Takes the three lines after "recyclerView2", which hold the first row: row
                // Image#0 shows image 1 of the type.
                Assert.Equal(new[] { "imageView @drawable/" + type + "1", "tvName \"Image#0\"", "tvType \"" + type + "\"" }, shown.SkipWhile(l => l != "recyclerView2").Skip(1).Take(3));
                // Returns to the start screen so the next card is tapped from there.
                Do("back");
            }
        }

        [Fact]
        public void TheGalleryShowsTheCategoryRowByRowWithABanner()
        {
            string[] shown = Do("tap cardArm");
            Assert.Equal("ad: banner YOUR_PLACEMENT_ID", shown[0]);
            // Keeps the second word of each imageView line, so "imageView @drawable/arm1" gives
            // "@drawable/arm1".
            Assert.Equal(new[] { "@drawable/arm1", "@drawable/arm2", "@drawable/arm3" }, shown.Where(l => l.StartsWith("imageView")).Select(l => l.Split(' ')[1]));
            Assert.Equal(new[] { "tvName \"Image#0\"", "tvName \"Image#1\"", "tvName \"Image#2\"" }, shown.Where(l => l.StartsWith("tvName")));
        }

        [Fact]
        public void GalleryWithoutATypeShowsFingerImagesAndItsViewerLegImages()
        {
            // Starts the gallery directly with an intent that has no type, outside the command
            // stream. The "drawer" command then supplies the printed lines.
            Android.App.Application.Context.StartActivity(new Android.Content.Intent(null, typeof(App.SecondActivity)));
            string[] shown = Do("drawer");
            Assert.Contains("imageView @drawable/finger1", shown);
            // A bare "tvType" line means the type field is empty.
            Assert.Contains("tvType", shown);
            // Tapping the second row here opens leg2, not finger2.
            Assert.Contains("myImage @drawable/leg2", Do("tap Image#1"));
        }

        [Fact]
        public void ARowOpensTheViewerOnItsImage()
        {
            string[] shown = Do("tap cardFinger", "tap Image#1");
            Assert.Contains("screen: MainActivity", shown);
            Assert.Contains("h_fval \"Image#1\"", shown);
            Assert.Contains("myImage @drawable/finger2", shown);
        }

        [Fact]
        public void ForwardAndBackStepThroughTheCategory()
        {
            // Image#1 is foot2: Forward goes to foot3, and two Backs return to foot1.
            Do("tap cardFoot", "tap Image#1");
            Assert.Contains("myImage @drawable/foot3", Do("menu Forward"));
            Assert.Contains("myImage @drawable/foot2", Do("menu Back"));
            string[] shown = Do("menu Back");
            // After stepping back, the name field reads "0" rather than "Image#0".
            Assert.Contains("h_fval \"0\"", shown);
            Assert.Contains("myImage @drawable/foot1", shown);
        }

        [Fact]
        public void ForwardOnTheLastImageAndBackOnTheFirstChangeNothing()
        {
            // Image#2 is the last of three, so Forward keeps leg3.
            Do("tap cardLeg", "tap Image#2");
            Assert.Contains("myImage @drawable/leg3", Do("menu Forward"));
            Do("back", "back", "tap Image#0");
            // Back on the first image keeps leg1 and its name.
            string[] shown = Do("menu Back");
            Assert.Contains("h_fval \"Image#0\"", shown);
            Assert.Contains("myImage @drawable/leg1", shown);
        }

        [Fact]
        public void SaveWritesTheShownImageToThePictures()
        {
            // "allow" answers the storage request the app makes at start.
            string[] shown = Do("allow", "tap cardHand", "tap Image#2", "menu Save");
            Assert.Equal(new[] { "saved: DCIM/Camera/1.png", "toast: Image is saved successfully." }, shown.Take(2));
            string image = Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "hand3.png");
            // The saved file must match the hand3 resource copied to the test output folder byte
            // for byte.
            Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(Path.Combine(storage, "DCIM", "Camera", "1.png")));
        }

        [Fact]
        public void ShareOffersTheSavedImageToOtherApps()
        {
            string[] shown = Do("allow", "tap cardHand", "tap Image#0", "menu Share");
            Assert.Equal("saved: DCIM/Camera/1.png", shown[0]);
            // Share saves first, then starts a chooser over a SEND intent for the saved image's
            // content URI.
            Assert.Equal("started: android.intent.action.CHOOSER \"Share\" android.intent.action.SEND image/png content://media/external/images/media/1", shown[1]);
        }

        [Fact]
        public void SaveAndShareWithoutThePermissionOnlyAskUntilAllowed()
        {
            // After "deny", Save and Share only repeat the request and write nothing until "allow"
            // is given.
            Do("deny", "tap cardHand", "tap Image#0");
            Assert.Equal(Ask, Do("menu Save")[0]);
            Assert.Equal(Ask, Do("deny", "menu Share")[0]);
            Assert.False(Directory.Exists(Path.Combine(storage, "DCIM", "Camera")));
            Assert.Equal("saved: DCIM/Camera/1.png", Do("allow", "menu Save")[0]);
        }

        [Fact]
        public void TheDrawerOnEveryScreenOpensGalleriesAndExits()
        {
            foreach (string type in new[] { "Hand", "Foot", "Arm", "Finger", "Leg" })
            {
                // Each drawer item opens the gallery of its type, and "back" then leaves it.
                Assert.Contains("tvType \"" + type.ToLower() + "\"", Do("drawer", "menu " + type + " Designs"));
                Do("back");
            }
            string[] shown = Do("drawer", "menu Privacy Policy");
            // Privacy Policy starts a VIEW intent and the start screen stays shown.
            Assert.Equal(new[] { "started: android.intent.action.VIEW https://policy.example/privacy-policy", "screen: ThirdActivity" }, shown.Take(2));
            Do("tap cardHand", "drawer");
            Assert.Contains("tvType \"arm\"", Do("menu Arm Designs"));
            Do("tap Image#0", "drawer");
            Assert.Equal("app closed", Do("menu Exit")[0]);
            // After Exit the phone has no screen to handle "back".
            Assert.Equal("no such: back", Do("back")[0]);
        }

        [Fact]
        public void RateFallsBackToTheStoresWebPage()
        {
            // The first printed line is a VIEW intent for the store's search web page.
            Assert.Equal("started: android.intent.action.VIEW http://play.google.com/store/search?q=pub:Example+Studio", Do("menu Rate")[0]);
        }

        [Fact]
        public void BackClosesAnOpenDrawerFirstThenLeavesTheScreen()
        {
            // With the drawer open, "back" first closes the drawer and keeps the gallery. The next
            // "back" leaves the gallery.
            Assert.Contains("nav_view", Do("tap cardFoot", "drawer"));
            string[] shown = Do("back");
            Assert.Contains("screen: SecondActivity", shown);
            Assert.DoesNotContain("nav_view", shown);
            Assert.Contains("screen: ThirdActivity", Do("back"));
            Assert.Contains("screen: ThirdActivity", Do("drawer", "back"));
            // Back on the start screen shows a StartApp ad, then closes the app.
            Assert.Equal(new[] { "ad: StartApp back", "app closed" }, Do("back").Take(2));
        }

        [Fact]
        public void TheViewerShowsAnInterstitialAtStartAndAfterEveryEighthTap()
        {
            // Opening the viewer shows an interstitial first. "back" closes it and reveals the
            // viewer with its banner.
            Assert.Equal("ad: interstitial YOUR_PLACEMENT_ID", Do("tap cardHand", "tap Image#0")[0]);
            string[] shown = Do("back");
            Assert.Equal(new[] { "ad: banner YOUR_PLACEMENT_ID", "screen: MainActivity" }, shown.Take(2));
            // Forward and Back taps are counted together: the seven Forwards show no interstitial,
            // and the eighth tap, a Back, shows one.
            for (int tap = 1; tap < 8; tap++)
                Assert.DoesNotContain("ad: interstitial YOUR_PLACEMENT_ID", Do("menu Forward"));
            Assert.Equal("ad: interstitial YOUR_PLACEMENT_ID", Do("menu Back")[0]);
        }
    }
}
