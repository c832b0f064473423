/*
 * Reads the QuestionMultimediaType lookup table. Only GetList is implemented; the other IDatabase
 * members throw NotImplementedException.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class QuestionMultimediaType : IDatabase<EntityModel.QuestionMultimediaType>
	{
	    #region IDatabase<QuestionMultimediaType> Members

		/// <summary>
		/// Loads every row and copies it into a list before the connection is disposed.
		/// </summary>
		public IEnumerable<EntityModel.QuestionMultimediaType> GetList()
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				SQLiteCommand command = connection.CreateCommand("select * from [QuestionMultimediaType]");
				var questionMultimediaTypes = command.ExecuteQuery<EntityModel.QuestionMultimediaType>();

				return questionMultimediaTypes.ToList();
			}
		}

		/// <summary>
		/// Load, Add, Update and Delete all throw, so callers can only list types.
		/// </summary>
		public EntityModel.QuestionMultimediaType Load(object id)
		{
			throw new System.NotImplementedException();
		}

		public int Add(EntityModel.QuestionMultimediaType entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.QuestionMultimediaType entity)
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
