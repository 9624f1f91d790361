/*
 * Plain holder for page metadata: title, description, keywords, summary and a link count, each a
 * property over a private backing field with no checks.
 */
using System;

namespace RSSAutoGen.Types
{
    public class MetaTags
    {
        /// <summary>
        /// All strings start as null and the link count as zero; setters accept any value,
        /// including null or a negative count.
        /// </summary>
        private String Title_;
        private String Description_;
        private String Keywords_;
        private String Summary_;
        private Int32 NumberOfLinks_;

        public String Title
        {
            get { return Title_; }
            set { Title_ = value; }
        }

        public String Description
        {
            get { return Description_; }
            set { Description_ = value; }
        }

        public String Keywords
        {
            get { return Keywords_; }
            set { Keywords_ = value; }
        }

        public String Summary
        {
            get { return Summary_; }
            set { Summary_ = value; }
        }

        public Int32 NumberOfLinks
        {
            get { return NumberOfLinks_; }
            set { NumberOfLinks_ = value; }
        }
    }
}
