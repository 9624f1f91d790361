using RSSAutoGen.Database.Concrete;
using RSSAutoGen.Database.Interface;
using RSSAutoGen.Repository.Interface;
using RSSAutoGen.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace RSSAutoGen.Repository.Concrete
{
    public class OptionRepository : IRepository<Option>
    {
        private IDatabase<Option> database;
        private readonly string filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + ApplicationTitle + Path.DirectorySeparatorChar + OptionFileName;
        private List<Option> options = new List<Option>();

        public OptionRepository()
        {
            this.database = new XmlDatabase<Option>(this.filePath);
            this.initialize();
        }

        private static string ApplicationTitle = UI.Theme.CommonUI.ApplicationTitle;
        private static string OptionFileName = @"options.xml";

        public IEnumerable<Option> GetAll()
        {
            return this.options;
        }

        public void Delete(Option entity)
        {
            throw new System.NotImplementedException();
        }

        public void Add(Option entity)
        {
            this.options.Clear();
            this.options.Add(entity);
        }

        private void initialize()
        {
            this.options = this.database.ReadEntities();
        }

        public void SaveChanges()
        {
            this.database.WriteEntities(this.options);
        }
    }
}
