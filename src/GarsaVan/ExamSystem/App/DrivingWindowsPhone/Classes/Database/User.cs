/*
 * Looks up one user by ID in the User table. All other IDatabase members throw
 * NotImplementedException.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
	public class User : IDatabase<EntityModel.User>
	{
	    #region IDatabase<User> Members

		public IEnumerable<EntityModel.User> GetList()
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// SingleOrDefault returns null for an unknown ID and throws if the ID matches several
		/// rows.
		/// </summary>
		public EntityModel.User Load(object id)
		{
			using (SQLiteConnection connection = DatabaseHelper.GetSQLiteConnection())
			{
				const string commandText = "select * from [User] where [ID] = ?";
				var users = connection.Query<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.User>(commandText, id);

				return users.SingleOrDefault();
			}
		}

		public int Add(EntityModel.User entity)
		{
			throw new System.NotImplementedException();
		}

		public int Update(EntityModel.User entity)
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
