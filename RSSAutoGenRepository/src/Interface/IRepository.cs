/*
 * Declares a generic storage contract for reference-type entities: list all, add, delete and save
 * changes.
 */
using System.Collections.Generic;

namespace RSSAutoGen.Repository.Interface
{
    public interface IRepository<T>
        where T : class
    {
        IEnumerable<T> GetAll();
        void Delete(T entity);
        void Add(T entity);
        void SaveChanges();
    }
}
