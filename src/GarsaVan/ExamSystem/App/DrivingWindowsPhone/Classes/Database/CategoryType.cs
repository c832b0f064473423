/*
 * Looks up CategoryType rows in SQLite: one by ID, all for a subject version in Sort order, or one
 * by subject version and name. Each method opens its own connection through DatabaseHelper and
 * disposes it before returning. The single-row lookups return null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class CategoryType : IDatabase<EntityModel.CategoryType>
    {
        public IEnumerable<EntityModel.CategoryType> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.CategoryType Load (object id)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from [CategoryType] where [ID] = ?";
                // SingleOrDefault returns null when nothing matches and throws
                // InvalidOperationException if more than one row comes back, so ID must be unique
                // in the table.
                return conn.Query<EntityModel.CategoryType> (sql, id).SingleOrDefault ();
            }
        }

        public int Add (EntityModel.CategoryType entity)
        {
            throw new NotImplementedException ();
        }

        public int Update (EntityModel.CategoryType entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            throw new NotImplementedException ();
        }

        public IEnumerable<EntityModel.CategoryType> GetList (int subjectVersionID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from [CategoryType] where [SubjectVersionID] = ? order by Sort asc";
                return conn.Query<EntityModel.CategoryType> (sql, subjectVersionID).ToList ();
            }
        }

        public EntityModel.CategoryType Load (int subjectVersionID, string name)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from [CategoryType] where [SubjectVersionID] = ? and [Name] = ? order by Sort asc";
                // The order by does not help pick a row here: if two types in one subject version
                // share a name, SingleOrDefault throws instead of returning the first by Sort.
                return conn.Query<EntityModel.CategoryType> (sql, subjectVersionID, name).SingleOrDefault ();
            }
        }
    }
}
