/*
 * Defines a generic contract to read and write lists of class-type entities.
 */
using System.Collections.Generic;

namespace RSSAutoGen.Database.Interface
{
    public interface IDatabase<T> where T : class
    {
        List<T> ReadEntities();
        void WriteEntities(List<T> entities);
    }
}
