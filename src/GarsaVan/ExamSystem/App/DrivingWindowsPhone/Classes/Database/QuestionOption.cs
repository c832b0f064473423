/*
 * Reads a question's answer options from the QuestionOption table. The general IDatabase members
 * throw NotImplementedException; only the per-question GetList works.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class QuestionOption : IDatabase<EntityModel.QuestionOption>
    {
		#region IDatabase<QuestionOption> Members

		public IEnumerable<EntityModel.QuestionOption> GetList()
		{
			throw new System.NotImplementedException();
		}

		public EntityModel.QuestionOption Load(object id)
		{
			throw new System.NotImplementedException();
		}

		public int Add(EntityModel.QuestionOption entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.QuestionOption entity)
		{
			throw new System.NotImplementedException();
		}

		public int Delete(object id)
		{
			throw new System.NotImplementedException();
		}

		#endregion

		/// <summary>
		/// Sorted by Sort ascending. That order becomes the display order and the image index used
		/// by the TestQuestionItem converters.
		/// </summary>
		public IEnumerable<EntityModel.QuestionOption> GetList(int questionID)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [QuestionOption] where [QuestionID] = ? order by Sort asc";
				var questionOptionList = connection.Query<EntityModel.QuestionOption>(commandText, questionID);

				return questionOptionList.ToList();
			}
		}
	}
}
