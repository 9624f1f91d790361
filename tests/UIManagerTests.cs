using System;
using Microsoft.Win32;
using UI.Theme;
using Xunit;

namespace RSSAutoGen.Tests
{
    public class UIManagerTests : IDisposable
    {
        private const string Presenter = "test presenter";
        /// <summary>
        /// The PatchStart value of an open trial; an ended trial stores "35" alone.
        /// </summary>
        private const string PatchStartOfATrial = "35" + "005300740061007200740020004E006F000100";
        // each test its own application name, so that no two share registry values
        private readonly string applicationName = "RSSAutoGen-Test" + Guid.NewGuid().ToString("N");
        private readonly RegistryManager registry;

        public UIManagerTests()
        {
            registry = new RegistryManager(applicationName, "Guid");
        }

        public void Dispose()
        {
            // false: no exception when a test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + applicationName, false);
        }

        private UIManager.UIManagerType Type(string serverUrl)
        {
            return new UIManager.UIManagerType
            {
                ApplicationName = applicationName,
                Presenter = Presenter,
                CheckSum1 = '{',
                CheckSum2 = '}',
                DrawPeriod = 30,
                Version = 1.0,
                RegisterCheckUrl = serverUrl + "check.php?key=",
                UpgradeCheckUrl = serverUrl + "upgrade.txt",
                TaglineUrl = serverUrl + "tagline.txt"
            };
        }

        [Fact]
        public void FirstRunStoresTheTrialStartAndTheTrialIsOpen()
        {
            var manager = new UIManager(Type(null));

            Assert.False(manager.Redrawable);
            Assert.False(manager.TreeOver);
            Assert.Equal(30, manager.Pixels);
            Assert.Equal(0, manager.PixelsOpen);
            Assert.Equal(string.Empty, manager.CheckDateMessage);
            string guid = registry.Read("Guid");
            string time = registry.Read("Time");
            Assert.False(string.IsNullOrEmpty(guid));
            Assert.False(string.IsNullOrEmpty(registry.Read("Version")));
            // Stored values go through Placeholder with Presenter as key, so Decrypt with the same
            // Presenter reads them back.
            Assert.Equal(DateTime.Now.ToShortDateString(), Placeholder.Decrypt(time, Presenter));
            Assert.Equal(PatchStartOfATrial, Placeholder.Decrypt(registry.Read("PatchStart"), Presenter));
            Assert.Equal(DateTime.Now.ToShortDateString(), Placeholder.Decrypt(registry.Read("UpgradeStart"), Presenter));
            Assert.Null(registry.Read("PatchResult"));

            // A second run keeps Guid and Time, so the trial start is only set on the first run.
            new UIManager(Type(null));
            Assert.Equal(guid, registry.Read("Guid"));
            Assert.Equal(time, registry.Read("Time"));
        }

        [Theory]
        [InlineData(15, 15, "You only have 15 days left", false)]
        [InlineData(31, 31, "The 30 days trial period is over", true)]
        [InlineData(-2, -1, "The 30 days trial period is over", true)]
        public void StoredTrialStartGivesTheTrialState(int daysAgo, int daysUsed, string message, bool over)
        {
            // Written before the manager is built, so the constructor takes it as a stored trial
            // start instead of a first run.
            registry.Write("Time", Placeholder.Encrypt(DateTime.Now.AddDays(-daysAgo).ToShortDateString(), Presenter));

            var manager = new UIManager(Type(null));

            Assert.Equal(daysUsed, manager.PixelsOpen);
            Assert.StartsWith(message, manager.CheckDateMessage);
            Assert.Equal(over, manager.TreeOver);
            Assert.False(manager.Redrawable);
            Assert.Equal(over ? "35" : PatchStartOfATrial, Placeholder.Decrypt(registry.Read("PatchStart"), Presenter));
        }

        [Theory]
        [InlineData("ERROR", "The license number has an error.")]
        [InlineData("TITLE\nRSSAutoGen\nPro\nENDINFORMATION", "Title: \r\n  RSSAutoGen-Pro-")]
        public void KeyThatTheLicenceServerDoesNotAcceptIsRefused(string answer, string message)
        {
            using (var server = new LocalServer(answer))
            {
                var manager = new UIManager(Type(server.Url));
                string said;

                Assert.False(manager.SetWindowTitle("abcd-1234-efgh", out said));

                Assert.Equal(message, said);
                // The key is sent upper case with its dashes removed: "abcd-1234-efgh" becomes
                // "ABCD1234EFGH".
                Assert.Equal("/check.php?key=ABCD1234EFGH", Assert.Single(server.Requests));
                Assert.False(manager.Redrawable);
                Assert.Null(registry.Read("PatchResult"));
            }
        }

        [Fact]
        public void ShortKeyIsIllegalAndNoAnswerCannotBeChecked()
        {
            string said;
            using (var server = new LocalServer("ERROR"))
            {
                var manager = new UIManager(Type(server.Url));

                // Too short a key is refused before any request reaches the server.
                Assert.False(manager.SetWindowTitle("abc-1234", out said));
                Assert.Equal("Illegal registration.", said);
                Assert.Empty(server.Requests);

                // With the listener closed no answer comes back, which gives the "couldn't be
                // checked" message.
                server.Dispose();
                Assert.False(manager.SetWindowTitle("abcd-1234-efgh", out said));
                Assert.Equal("The license number couldn't be checked.", said);
                Assert.False(manager.Redrawable);
            }
        }

        [Fact]
        public void TaglineTextAndAddressAreRead()
        {
            string name = Type(null).TaglineApplicationName;
            // Lines are prefixed with TaglineApplicationName: ":text" is followed by the text and
            // its address; ":key" followed by "License:" leaves KeyDisabled false.
            using (var server = new LocalServer(name + ":text\nGenerate feeds for every page\nhttp://rssautogen.example/pro\n" + name + ":key\nLicense:\n"))
            {
                UIManager.TagLineType tagline = new UIManager(Type(server.Url)).GetTaglineText();

                Assert.Equal("Generate feeds for every page", tagline.Text);
                Assert.Equal("http://rssautogen.example/pro", tagline.Url);
                Assert.False(tagline.KeyDisabled);
                Assert.Equal("/tagline.txt", Assert.Single(server.Requests));
            }
        }
    }
}
