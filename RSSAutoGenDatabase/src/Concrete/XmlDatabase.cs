using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace RSSAutoGen.Database.Concrete
{
    public class XmlDatabase<T> : BaseDatabase<T> where T:class
    {
        public XmlDatabase(string filePath) : base(filePath)
        {
        }

        public override List<T> ReadEntities()
        {
            List<T> entities = new List<T>();
            if (File.Exists(_filePath))
            {
                using (var reader = new StreamReader(_filePath))
                {
                    using (var xmlReader = XmlReader.Create(reader))
                    {
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(entities.GetType());
                            entities = (List<T>)serializer.Deserialize(xmlReader);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return entities;
        }

        public override void WriteEntities(List<T> entities)
        {
            using (var writer = new StreamWriter(_filePath, false))
            {
                XmlSerializer serializer = new XmlSerializer(entities.GetType());
                serializer.Serialize(writer, entities);
            }
        }
    }
}
