using System;
using System.IO;
using System.Linq;
using RSSAutoGen.Repository.Concrete;
using RSSAutoGen.Types;
using Xunit;

namespace RSSAutoGen.Tests
{
    public class RepositoryTests : TemporaryFolder
    {
        public RepositoryTests()
        {
            // Mono takes the local application data folder from XDG_DATA_HOME: never a real user's folder here
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            // Fails early if the variable did not take effect, before any repository writes
            // outside Folder.
            Assert.Equal(Folder, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        }

        [Fact]
        public void WebPageDataRepositorySavesPagesThatANewRepositoryReadsBack()
        {
            var repository = new WebPageDataRepository();
            Assert.Empty(repository.GetAll());
            var first = new WebPageData("http://a.example/");
            first.FeedItems.Add(new FeedItem { Url = "http://a.example/1", Text = "First article" });
            repository.Add(first);
            repository.Add(new WebPageData("http://b.example/"));
            repository.Add(new WebPageData("http://c.example/"));
            var replacement = new WebPageData("http://b.example/");
            replacement.FeedItems.Add(new FeedItem { Url = "http://b.example/2", ImageUrl = "http://b.example/2.png" });
            // A page whose Url is already held replaces it in place: b stays ahead of c.
            repository.Add(replacement);
            // Delete matches by Url, so a new object with the same Url removes first; adding it
            // again puts it last, giving b, c, a.
            repository.Delete(new WebPageData("http://a.example/"));
            repository.Add(first);
            repository.SaveChanges();

            Assert.True(File.Exists(Path.Combine(Folder, "RSSAutoGen", "web_page_data.xml")));
            var read = new WebPageDataRepository().GetAll().ToList();
            Assert.Equal(new[] { "http://b.example/", "http://c.example/", "http://a.example/" }, read.Select(p => p.Url));
            Assert.Equal("http://b.example/2.png", read[0].FeedItems.Single().ImageUrl);
            // Text given on write comes back as Title, so an item written without Text reads back
            // with a null Title.
            Assert.Null(read[0].FeedItems.Single().Title);
            Assert.Empty(read[1].FeedItems);
            Assert.Equal("http://a.example/1", read[2].FeedItems.Single().Url);
            Assert.Equal("First article", read[2].FeedItems.Single().Title);
            Assert.Equal(first.DateLastGenerated, read[2].DateLastGenerated);
        }

        [Fact]
        public void OptionRepositoryKeepsTheLatestOptionThatANewRepositoryReadsBack()
        {
            var repository = new OptionRepository();
            repository.Add(new Option { Title = "First" });
            // Only the latest option is kept; a new repository reads back this one alone.
            repository.Add(new Option { Title = "Latest", Url = "http://a.example/feed.xml", MaxUrlsPerFeed = 10 });
            repository.SaveChanges();

            Assert.True(File.Exists(Path.Combine(Folder, "RSSAutoGen", "options.xml")));
            var option = Assert.Single(new OptionRepository().GetAll());
            Assert.Equal("Latest", option.Title);
            Assert.Equal("http://a.example/feed.xml", option.Url);
            Assert.Equal(10, option.MaxUrlsPerFeed);
        }
    }
}
