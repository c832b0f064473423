/*
 * Reads the QuestionMapping table, which links question IDs to category IDs. The IDatabase members
 * only throw NotImplementedException; the category queries are the working paths. Each method
 * opens its own connection and disposes it at the end of the using block.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class QuestionMapping : IDatabase<EntityModel.QuestionMapping>
    {
		#region IDatabase<QuestionMapping> Members

		public IEnumerable<EntityModel.QuestionMapping> GetList()
		{
			throw new System.NotImplementedException();
		}

		public EntityModel.QuestionMapping Load(object id)
		{
			throw new System.NotImplementedException();
		}

		public int Add(EntityModel.QuestionMapping entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.QuestionMapping entity)
		{
			throw new System.NotImplementedException();
		}

		public int Delete(object id)
		{
			throw new System.NotImplementedException();
		}

		#endregion

		/// <summary>
		/// ToList runs the query while the connection is still open, so the caller gets rows that
		/// no longer need the connection.
		/// </summary>
		public IEnumerable<EntityModel.QuestionMapping> GetList(int categoryID)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [QuestionMapping] where [CategoryID] = ?";
				var questionMappingList = connection.Query<EntityModel.QuestionMapping>(commandText,categoryID);

				return questionMappingList.ToList();
			}
		}

		/// <summary>
		/// Returns only the QuestionID column of each mapping row, in the order SQLite returns
		/// them.
		/// </summary>
		public IEnumerable<int> GetQuestionsID(int categoryID)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [QuestionMapping] where [CategoryID] = ?";
				var questionMappingList = connection.Query<EntityModel.QuestionMapping>(commandText, categoryID);

				var questionsID = new List<int>();
				foreach (EntityModel.QuestionMapping questionMapping in questionMappingList)
				{
					questionsID.Add(questionMapping.QuestionID);
				}

				return questionsID.AsEnumerable();
			}
		}

		
		/// <summary>
		/// Joins each mapping to its question and aliases the columns C1, C2 and C3 so they bind to
		/// FakeDataContainer by name: C1 is the question ID, C2 its type ID, and C3 is always an
		/// empty string.
		/// </summary>
		public IList<FakeDataContainer> GetQuestionsIDAndTypeID(int categoryID)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = @"select q.ID as 'C1',q.QuestionTypeID as 'C2','' as 'C3' from [QuestionMapping] as qm inner join Question as q on qm.QuestionID = q.[ID] where qm.[CategoryID] = ?";
								
				var questionMappingList = connection.Query<FakeDataContainer>(commandText, categoryID);

				return questionMappingList.ToList();
			}
		}

		
	}
}
