/*
 * Stores a user's error-store groups in SQLite. It inserts a group under an ID set by the caller,
 * deletes a group by ID, lists a user's groups for a subject version with the highest ID first,
 * and computes the next ID. Add writes entity.ID exactly as given, and GetNewID returns one more
 * than the current maximum, a value no existing row holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class ErrorStoreGroup : IDatabase<EntityModel.ErrorStoreGroup>
    {
        public IEnumerable<EntityModel.ErrorStoreGroup> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.ErrorStoreGroup Load (object id)
        {
            throw new NotImplementedException ();
        }

        public int Add (EntityModel.ErrorStoreGroup entity)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = @"INSERT INTO [ErrorStoreGroup]
           ([ID]
           ,[UserID]
           ,[SubjectVersionID]
           ,[Name]
           ,[RecordTime])
     VALUES
           (?,?,?,?,?)";
                // Values bind to the placeholders in the column order ID, UserID,
                // SubjectVersionID, Name, RecordTime. Execute returns the number of rows inserted,
                // 1 on success.
                return conn.Execute (sql, entity.ID, entity.UserID, entity.SubjectVersionID, entity.Name,
                    entity.RecordTime);
            }
        }

        public int Update (EntityModel.ErrorStoreGroup entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "DELETE FROM [ErrorStoreGroup] WHERE ID = ?";
                // The id is bound as its string form, so a null id throws NullReferenceException
                // before any SQL runs. The result is the number of rows removed, 0 if none
                // matched.
                return conn.Execute (sql, id.ToString ());
            }
        }

        public IEnumerable<EntityModel.ErrorStoreGroup> GetList (int userID, int subjectVersionID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // Descending ID puts the highest ID first; when IDs come from GetNewID, that is
                // the group added most recently.
                string sql = "select * from [ErrorStoreGroup] where UserID = ? and SubjectVersionID = ? order by [ID] desc";
                return conn.Query<EntityModel.ErrorStoreGroup> (sql, userID, subjectVersionID).ToList ();
            }
        }

        public int GetNewID ()
        {
            int newID;
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // The row count is checked first because max(ID) on an empty table yields NULL, so
                // the scalar is read only when at least one row exists.
                if (conn.Table<EntityModel.ErrorStoreGroup> ().Count () == 0) {
                    newID = 1;
                } else {
                    var sql = "select max(ID) from [ErrorStoreGroup]";
                    var cmd = conn.CreateCommand (sql);
                    // Example: existing IDs 1, 2 and 5 give a max of 5 and a new ID of 6. Gaps
                    // left by deletes are not reused.
                    newID = cmd.ExecuteScalar<int> () + 1;
                }
            }
            return newID;
        }
    }
}
