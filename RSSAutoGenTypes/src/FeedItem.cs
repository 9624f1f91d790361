using System;
using System.Xml.Serialization;

namespace RSSAutoGen.Types
{
    [Serializable]
    public class FeedItem
    {
        public FeedItem()
        {
            DatePublished = DateTime.Now;
        }

        [XmlIgnore]
        public String Title
        {
            get
            {
                if (Text != null && Text.Length > 100)
                {
                    return Text.Substring(0, 100) + "...";
                }
                else
                {
                    return Text;
                }
            }
        }
        public String Text { get; set; }
        public String Url { get; set; }
        public String ImageUrl { get; set; }
        public String ImageText { get; set; }
        public DateTime DatePublished { get; set; }
    }
}
