using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace RSSAutoGen.Database.Concrete
{
    public class BinaryDatabase<T> : BaseDatabase<T> where  T:class
    {
        public BinaryDatabase(string filePath) : base(filePath)
        {
        }

        public override List<T> ReadEntities()
        {
            List<T> entities = new List<T>();
            if (File.Exists(_filePath))
            {
                using (var fStream = new FileStream(_filePath, FileMode.Open))
                {
                    BinaryFormatter bformatter = new BinaryFormatter();
                    entities = (List<T>)bformatter.Deserialize(fStream);
                }
            }
            return entities;
        }

        public override void WriteEntities(List<T> entities)
        {
            using (var fStream = new FileStream(_filePath, FileMode.Create))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                bformatter.Serialize(fStream, entities);
            }
        }
    }
}
