/*
 * Lists rows of the QuestionType lookup table. GetList is the only IDatabase member that does not
 * throw.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class QuestionType : IDatabase<EntityModel.QuestionType>
    {
		#region IDatabase<QuestionType> Members

		/// <summary>
		/// Copies every row into a list inside the using block, so the result does not depend on
		/// the open connection.
		/// </summary>
		public IEnumerable<EntityModel.QuestionType> GetList()
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				SQLiteCommand command = connection.CreateCommand("select * from QuestionType");
				var questionTypes = command.ExecuteQuery<EntityModel.QuestionType>();

				return questionTypes.ToList();
			}
		}

		public EntityModel.QuestionType Load(object id)
		{
			throw new System.NotImplementedException();
		}

		public int Add(EntityModel.QuestionType entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.QuestionType entity)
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
