using RSSAutoGen.Database.Concrete;
using RSSAutoGen.Database.Interface;
using RSSAutoGen.Repository.Interface;
using RSSAutoGen.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace RSSAutoGen.Repository.Concrete
{
    public class WebPageDataRepository : IRepository<WebPageData>
    {
        private IDatabase<WebPageData> database;
        private readonly string filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + ApplicationTitle + Path.DirectorySeparatorChar + WebPageDataFileName;
        private List<WebPageData> webPageDatas = new List<WebPageData>();

        public WebPageDataRepository()
        {
            this.database = new XmlDatabase<WebPageData>(this.filePath);
            this.initialize();
        }

        private static string ApplicationTitle = UI.Theme.CommonUI.ApplicationTitle;
        private static string WebPageDataFileName = "web_page_data.xml";

        public IEnumerable<WebPageData> GetAll()
        {
            return this.webPageDatas;
        }

        public void Delete(WebPageData entity)
        {
            int index = this.indexOf(entity);

            if (index != -1)
            {
                this.webPageDatas.RemoveAt(index);
            }
        }

        public void Add(WebPageData entity)
        {
            int index = this.indexOf(entity);

            if (index == -1)
            {
                this.webPageDatas.Add(entity);
            }
            else
            {
                this.webPageDatas.RemoveAt(index);
                this.webPageDatas.Insert(index, entity);
            }
        }

        private void initialize()
        {
            this.webPageDatas = this.database.ReadEntities();
        }

        public void SaveChanges()
        {
            this.database.WriteEntities(this.webPageDatas);
        }

        private int indexOf(WebPageData entity)
        {
            int index = 0;

            if (entity != null)
            {
                foreach (WebPageData element in this.webPageDatas)
                {
                    if (element.Url == entity.Url)
                    {
                        return index;
                    }

                    index++;
                }
            }

            return -1;
        }
    }
}
