/*
 * Bundles one generation run's inputs into one object: file path, pages to process and a silent
 * flag.
 */
using System;
using System.Collections.Generic;

namespace RSSAutoGen.Types
{
    public class GeneratingProgressType
    {
        public String FilePath;
        public List<WebPageData> EntityList;
        public Boolean Silent;

        /// <summary>
        /// Stores the given list itself, not a copy.
        /// </summary>
        public GeneratingProgressType(String filePath, List<WebPageData> entityList, Boolean silent)
        {
            this.FilePath = filePath;
            this.EntityList = entityList;
            this.Silent = silent;
        }
    }
}
