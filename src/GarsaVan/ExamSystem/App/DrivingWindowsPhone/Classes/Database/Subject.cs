/*
 * Read-only access to the Subject table: list all subjects or load one by ID. Add, Update and
 * Delete throw NotImplementedException.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class Subject : IDatabase<EntityModel.Subject>
    {
		#region IDatabase<Subject> Members

		public IEnumerable<EntityModel.Subject> GetList()
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				SQLiteCommand command = connection.CreateCommand("select * from [Subject]");
				var subjects = command.ExecuteQuery<EntityModel.Subject>();

				return subjects.ToList();
			}
		}

		/// <summary>
		/// Returns null when no subject has the ID, and throws if more than one row matches.
		/// </summary>
		public EntityModel.Subject Load(object id)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [Subject] where [ID] = ?";
				var subjects = connection.Query<EntityModel.Subject>(commandText, id);

				return subjects.SingleOrDefault();
			}
		}

		public int Add(EntityModel.Subject entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.Subject entity)
		{
			throw new System.NotImplementedException();
		}

		public int Delete(object id)
		{
			throw new System.NotImplementedException();
		}

		#endregion
	}
}
