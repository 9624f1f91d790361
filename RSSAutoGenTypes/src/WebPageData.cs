/*
 * Describes one web page with its URL, feed items, metadata and last generation time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RSSAutoGen.Types
{
    [Serializable]
    public class WebPageData
    {
        public WebPageData()
        {
            FeedItems = new List<FeedItem>();
            MetaTags = new MetaTags();
        }

        /// <summary>
        /// Runs the parameterless constructor first so FeedItems and MetaTags exist, then stamps
        /// the local time.
        /// </summary>
        public WebPageData(String url)
            : this()
        {
            Url = url;
            DateLastGenerated = DateTime.Now;
        }

        public String Url { get; set; }

        public Int32 NumberOfArticles
        {
            get { return FeedItems.Count; }
        }

        public List<FeedItem> FeedItems { get; set; }

        /// <summary>
        /// Skipped by XmlSerializer, so deserialized pages get the empty MetaTags that the
        /// parameterless constructor creates.
        /// </summary>
        [XmlIgnore]
        public MetaTags MetaTags { get; set; }

        public DateTime DateLastGenerated { get; set; }
    }
}
