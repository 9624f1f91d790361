using System.Collections.Generic;
using System.IO;
using System.Linq;
using RSSAutoGen.Database.Concrete;
using RSSAutoGen.Database.Interface;
using RSSAutoGen.Types;
using Xunit;

namespace RSSAutoGen.Tests
{
    public class DatabaseTests : TemporaryFolder
    {
        [Fact]
        public void XmlDatabaseWritesEntitiesAndReadsThemBack()
        {
            // The "data" subfolder does not exist in the new temporary folder, so writing must
            // create it.
            AssertRoundTrip(new XmlDatabase<Option>(Path.Combine(Folder, "data", "options.xml")));
        }

        [Fact]
        public void BinaryDatabaseWritesEntitiesAndReadsThemBack()
        {
            AssertRoundTrip(new BinaryDatabase<Option>(Path.Combine(Folder, "data", "options.bin")));
        }

        [Fact]
        public void MissingOrUnreadableFileReadsAsEmptyList()
        {
            Assert.Empty(new XmlDatabase<Option>(Path.Combine(Folder, "missing.xml")).ReadEntities());
            Assert.Empty(new BinaryDatabase<Option>(Path.Combine(Folder, "missing.bin")).ReadEntities());

            string unreadable = Path.Combine(Folder, "unreadable.xml");
            // The file stops inside an element; reading it must give an empty list instead of
            // throwing.
            File.WriteAllText(unreadable, "<ArrayOfOption><Option>");
            Assert.Empty(new XmlDatabase<Option>(unreadable).ReadEntities());
        }

        /// <summary>
        /// The second option leaves Url and MaxUrlsPerFeed unset and flips both flags, so the
        /// booleans are checked in both directions.
        /// </summary>
        private static void AssertRoundTrip(IDatabase<Option> database)
        {
            database.WriteEntities(new List<Option>
            {
                new Option { Title = "News", Url = "http://news.example/feed.xml", MaxUrlsPerFeed = 5 },
                new Option { Title = "Blog", IsSingleRSSFeed = true, IncludeImages = false }
            });

            List<Option> read = database.ReadEntities();

            Assert.Equal(new[] { "News", "Blog" }, read.Select(o => o.Title));
            Assert.Equal("http://news.example/feed.xml", read[0].Url);
            Assert.Equal(5, read[0].MaxUrlsPerFeed);
            Assert.True(read[1].IsSingleRSSFeed);
            Assert.False(read[1].IncludeImages);
        }
    }
}
