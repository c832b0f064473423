/*
 * Reads the exam configuration for a subject version, a name and a time length, from the
 * ExamConfig table, using a connection that is opened and disposed within the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class ExamConfig : IDatabase<EntityModel.ExamConfig>
    {
        public IEnumerable<EntityModel.ExamConfig> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.ExamConfig Load (object id)
        {
            throw new NotImplementedException ();
        }

        public int Add (EntityModel.ExamConfig entity)
        {
            throw new NotImplementedException ();
        }

        public int Update (EntityModel.ExamConfig entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            throw new NotImplementedException ();
        }

        public EntityModel.ExamConfig Load (int subjectVersionID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from [ExamConfig] where [SubjectVersionID] = ?";
                // Returns null when the subject version has no config row. More than one row with
                // the same SubjectVersionID makes SingleOrDefault throw InvalidOperationException.
                return conn.Query<EntityModel.ExamConfig> (sql, subjectVersionID).SingleOrDefault ();
            }
        }
    }
}
