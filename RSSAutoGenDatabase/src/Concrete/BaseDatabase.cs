using RSSAutoGen.Database.Interface;
using System.Collections.Generic;
using System.IO;
namespace RSSAutoGen.Database.Concrete
{
    public abstract class BaseDatabase<T> : IDatabase<T> where T : class
    {
        protected string _filePath;
        public abstract List<T> ReadEntities();
        public abstract void WriteEntities(List<T> entities);
        public BaseDatabase(string filePath)
        {
            _filePath = filePath;
            var lastIndexOf = _filePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (lastIndexOf > 0)
            {
                var dir = _filePath.Substring(0, lastIndexOf);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
        }
    }
}
