/*
 * Reads Category rows from the SQLite database, filtered by subject version and optionally by
 * category type, in ascending Sort order. Each query method opens its own connection through
 * DatabaseHelper and disposes it before returning, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class Category : IDatabase<EntityModel.Category>
    {
        public IEnumerable<EntityModel.Category> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.Category Load (object id)
        {
            throw new NotImplementedException ();
        }

        public int Add (EntityModel.Category entity)
        {
            throw new NotImplementedException ();
        }

        public int Update (EntityModel.Category entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            throw new NotImplementedException ();
        }

        public IEnumerable<EntityModel.Category> GetList (int subjectVersionID, int categoryTypeID)
        {
            // The connection is disposed when the using block ends. sqlite-net's Query builds a
            // list of rows first, so the returned sequence can still be read afterwards.
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from Category where SubjectVersionID = ? and CategoryTypeID = ? order by Sort asc";
                return conn.Query<EntityModel.Category> (sql, subjectVersionID, categoryTypeID);
            }
        }

        public IEnumerable<EntityModel.Category> GetList (int subjectVersionID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from Category where SubjectVersionID = ? order by Sort asc";
                // Parameters bind in order to the ? placeholders. An unknown subjectVersionID
                // gives an empty list rather than null.
                return conn.Query<EntityModel.Category> (sql, subjectVersionID).ToList ();
            }
        }
    }
}
