/*
 * Generic data access contract: list entities, load or delete by an untyped id, and add or update
 * whole entities.
 */
using System.Collections.Generic;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    interface IDatabase<T>
    {
        IEnumerable<T> GetList();
        T Load(object id);
        int Add(T entity);
        int Update(T entity);
        int Delete(object id);
    }
}
