/*
 * Feed generation settings, marked serializable; a new instance caps feeds at 25 URLs and includes
 * images.
 */
using System;

namespace RSSAutoGen.Types
{
    [Serializable]
    public class Option
    {
        public Option()
        {
            MaxUrlsPerFeed = 25;
            IncludeImages = true;
        }

        /// <summary>
        /// Starts false; the strings below start null.
        /// </summary>
        public Boolean IsSingleRSSFeed { get; set; }
        public String Title { get; set; }
        public String Description { get; set; }
        public String Url { get; set; }
        public Int32 MaxUrlsPerFeed { get; set; }
        public Boolean IncludeImages { get; set; }
    }
}
