using System;
using System.IO;
using System.Linq;
using Stubs;
using Xunit;

namespace App2.Tests
{
    /// <summary>Drives App2 through the stand-in phone with the typed commands a user gives at the start.</summary>
    public class JobTests
    {
        readonly string storage = Path.Combine(Path.GetTempPath(), "app2-" + Guid.NewGuid());

        /// <summary>Starts the app, gives the commands and returns the lines the phone printed for the last of them.</summary>
        string[] Run(params string[] commands)
        {
            var output = new StringWriter();
            var phone = new Phone(typeof(ThirdActivity).Assembly, storage, output);
            foreach (string command in commands)
            {
                output.GetStringBuilder().Clear();
                phone.Do(command);
            }
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void J1_StartShowsTheFiveCardsAndABannerAndAsksForStorage()
        {
            string[] shown = Run();
            Assert.Contains("ad: banner YOUR_PLACEMENT_ID", shown);
            Assert.Contains("asked: android.permission.WRITE_EXTERNAL_STORAGE", shown);
            Assert.Contains("screen: ThirdActivity", shown);
            foreach (string card in new[] { "cardHand", "cardFoot", "cardFinger", "cardArm", "cardLeg" })
                Assert.Contains(card, shown);
        }
    }
}
