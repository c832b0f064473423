/*
 * Opens the app's SQLite file, db.db3, at the local path given by the platform's IInitDatabase
 * service, which DependencyService resolves. The repository classes call GetSQLiteConnection once
 * per operation.
 */
using DrivingTest.Services;
using Xamarin.Forms;
using SQLite;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    static class DatabaseHelper
    {
        public static SQLiteConnection GetSQLiteConnection ()
        {
            var dbFilePath = DependencyService.Get<IInitDatabase> ().GetLocalFilePath ("db.db3");
            // The true argument makes sqlite-net store DateTime values as ticks. The caller owns
            // the returned connection and must dispose it.
            return new SQLiteConnection (dbFilePath, true);
        }

        public static System.Collections.Generic.List<EntityModel.Category> TestGetList ()
        {
            var dbFilePath = DependencyService.Get<IInitDatabase> ().GetLocalFilePath ("db.db3");
            var conn = new SQLiteAsyncConnection (dbFilePath, true);
            var query = conn.Table<EntityModel.Category> ().ToListAsync ();
            // Blocks until the async query finishes, then reads its result synchronously.
            query.Wait ();
            return query.Result;
        }
    }
}
