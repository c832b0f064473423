/*
 * CRUD access to the QuestionMultimedia table, which holds image records keyed by a string ID and
 * linked to a question. Each call opens a connection through DatabaseHelper and disposes it when
 * it returns. Results are materialized with ToList before disposal.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class QuestionMultimedia : IDatabase<EntityModel.QuestionMultimedia>
    {
        #region IDatabase<QuestionMultimedia> Members

		public IEnumerable<EntityModel.QuestionMultimedia> GetList()
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				SQLiteCommand command = connection.CreateCommand("select * from QuestionMultimedia");
				var questionMultimedias = command.ExecuteQuery<EntityModel.QuestionMultimedia>();

				return questionMultimedias.ToList();
			}
		}

		/// <summary>
		/// The ID is passed as a string. SingleOrDefault returns null when nothing matches and
		/// throws if more than one row matches.
		/// </summary>
		public EntityModel.QuestionMultimedia Load(object id)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from QuestionMultimedia where ID = @ID";
				var questionMultimedias = connection.Query<EntityModel.QuestionMultimedia>(commandText, id.ToString());

				return questionMultimedias.SingleOrDefault();
			} 
		}

		public int Add(EntityModel.QuestionMultimedia entity)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "insert into QuestionMultimedia (ID,QuestionID,QuestionMultimediaTypeID) values (?,?,?)";
				// Returns the count of affected rows reported by Execute. Argument order must
				// follow the column list.
				return connection.Execute(commandText, entity.ID,entity.QuestionID, entity.QuestionMultimediaTypeID);
			} 
		}

		public int Update(EntityModel.QuestionMultimedia entity)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = @"UPDATE QuestionMultimedia   SET
      QuestionID = ?
      ,QuestionMultimediaTypeID = ?
 WHERE ID = ?";
				// Arguments follow placeholder order: the two SET values first, then the ID for
				// the WHERE clause.
				return connection.Execute(commandText, entity.QuestionID, entity.QuestionMultimediaTypeID, entity.ID);
			} 
		}

		public int Delete(object id)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = @"DELETE FROM [QuestionMultimedia]
      WHERE ID = ?";
				// Returns the count of deleted rows, 0 when the ID is not present.
				return connection.Execute(commandText, id.ToString());
			} 
		}


		#endregion

		/// <summary>
		/// The query has no ORDER BY, so image order is whatever SQLite returns.
		/// </summary>
		public IEnumerable<EntityModel.QuestionMultimedia> GetList(int questionID)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [QuestionMultimedia] where [QuestionID] = ?";
				var questionMultimediaList = connection.Query<EntityModel.QuestionMultimedia>(commandText, questionID);

				return questionMultimediaList.ToList();
			}
		}

	}
}
