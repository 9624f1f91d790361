using System;
using RSSAutoGen.Repository.Concrete;
using RSSAutoGen.Types;
using UI.Theme;

namespace RSSAutoGen.Example
{
    /// <summary>
    /// What a host program does with the libraries: keeps its pages and option, then asks UIManager
    /// for the trial state, a licence key and the tagline on the vendor's web server.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // With fewer than two arguments it prints the usage line and stops before any
            // repository or the server is touched.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: mono Example.exe SERVER_URL LICENCE_KEY");
                return;
            }
            string serverUrl = args[0];
            string licenceKey = args[1];

            var pages = new WebPageDataRepository();
            pages.Add(new WebPageData("http://news.example/"));
            pages.Add(new WebPageData("http://blog.example/"));
            pages.SaveChanges();
            var options = new OptionRepository();
            options.Add(new Option { Title = "My feed", Url = "http://news.example/feed.xml" });
            options.SaveChanges();
            // A new repository reads the saved file rather than the objects above, so these lines
            // show only what SaveChanges wrote.
            foreach (WebPageData page in new WebPageDataRepository().GetAll())
            {
                Console.WriteLine("Page: " + page.Url + ", generated " + page.DateLastGenerated);
            }
            foreach (Option option in new OptionRepository().GetAll())
            {
                Console.WriteLine("Option: " + option.Title + ", " + option.Url + ", " + option.MaxUrlsPerFeed + " urls a feed");
            }

            var uiManager = new UIManager(new UIManager.UIManagerType
            {
                ApplicationName = CommonUI.ApplicationTitle,
                Presenter = "RSSAutoGen example",
                CheckSum1 = '{',
                CheckSum2 = '}',
                DrawPeriod = 30,
                Version = 1.0,
                RegisterCheckUrl = serverUrl + "register?key=",
                UpgradeCheckUrl = serverUrl + "upgrade.txt",
                TaglineUrl = serverUrl + "tagline.txt"
            });
            uiManager.OnTheme += delegate { Console.WriteLine("Registered."); };
            Console.WriteLine("Registered: " + uiManager.Redrawable + ", trial over: " + uiManager.TreeOver + ", day " + uiManager.PixelsOpen + " of " + uiManager.Pixels);
            if (uiManager.CheckDateMessage.Length > 0)
            {
                Console.WriteLine(uiManager.CheckDateMessage);
            }

            string message;
            // message is read after the call whatever the result; refused, illegal and unchecked
            // keys each give their own text.
            uiManager.SetWindowTitle(licenceKey, out message);
            Console.WriteLine("Licence key " + licenceKey + ": " + message);

            UIManager.TagLineType tagline = uiManager.GetTaglineText();
            Console.WriteLine("Tagline: " + tagline.Text + " (" + tagline.Url + ")");
        }
    }
}
