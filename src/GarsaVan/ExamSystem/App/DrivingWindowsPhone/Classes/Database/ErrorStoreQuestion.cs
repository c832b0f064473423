/*
 * Stores the questions a user answered within an error-store group. Each row links a group ID to a
 * question ID and holds the user's answer and a record time. Add inserts under a caller-supplied
 * ID, which GetNewID derives as one more than the highest existing ID. Rows can be deleted one at
 * a time by ID or all at once by group, and a group's rows are listed in ascending ID order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class ErrorStoreQuestion : IDatabase<EntityModel.ErrorStoreQuestion>
    {
        public IEnumerable<EntityModel.ErrorStoreQuestion> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.ErrorStoreQuestion Load (object id)
        {
            throw new NotImplementedException ();
        }

        public int Add (EntityModel.ErrorStoreQuestion entity)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = @"INSERT INTO [ErrorStoreQuestion]
           ([ID]
           ,[ErrorStoreGroupID]
           ,[QuestionID]
           ,[Answer]
           ,[RecordTime])
     VALUES
           (?,?,?,?,?)";
                // Parameters follow the column list ID, ErrorStoreGroupID, QuestionID, Answer,
                // RecordTime. Nothing here checks that the group or the question exists.
                return conn.Execute (sql, entity.ID, entity.ErrorStoreGroupID, entity.QuestionID, entity.Answer,
                    entity.RecordTime);
            }
        }

        public int Update (EntityModel.ErrorStoreQuestion entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "DELETE FROM [ErrorStoreQuestion] WHERE ID = ?";
                // A null id throws NullReferenceException from ToString. Returns the number of
                // rows removed, 0 when the ID is absent.
                return conn.Execute (sql, id.ToString ());
            }
        }

        public IEnumerable<EntityModel.ErrorStoreQuestion> GetList (int errorStoreGroupID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from [ErrorStoreQuestion] where [ErrorStoreGroupID] = ? order by [ID] asc";
                // Ascending ID returns the questions in the order they were added, provided their
                // IDs came from GetNewID.
                return conn.Query<EntityModel.ErrorStoreQuestion> (sql, errorStoreGroupID).ToList ();
            }
        }

        public int DeleteByErrorStoreGroupID (int errorStoreGroupID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "DELETE FROM [ErrorStoreQuestion] WHERE [ErrorStoreGroupID] = ?";
                // Removes every question of one group in a single statement and returns how many
                // were removed: 0 for an empty or unknown group.
                return conn.Execute (sql, errorStoreGroupID);
            }
        }

        public int GetNewID ()
        {
            int newID;
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // Same scheme as the group table: 1 for an empty table, otherwise max(ID) + 1. For
                // example, a max of 12 gives 13.
                if (conn.Table<EntityModel.ErrorStoreQuestion> ().Count () == 0) {
                    newID = 1;
                } else {
                    var sql = "select max(ID) from [ErrorStoreQuestion]";
                    var cmd = conn.CreateCommand (sql);
                    newID = cmd.ExecuteScalar<int> () + 1;
                }
            }
            return newID;
        }
    }
}
