using System;
using System.IO;
using System.Threading.Tasks;
using DrivingTest.Helpers;
using DrivingTest.Services;
using SQLite;

namespace DrivingTest.Console
{
    /// <summary>
    /// Keeps db.db3 in the app's local folder, made from the question bank script that ships in
    /// this assembly.
    /// </summary>
    public class InitDatabase : IInitDatabase
    {
        /// <summary>
        /// A DrivingTest folder in the user's local application data (on Linux, $XDG_DATA_HOME).
        /// </summary>
        internal static string LocalFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingTest");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public string GetLocalFilePath(string filename)
        {
            return Path.Combine(LocalFolder, filename);
        }

        /// <summary>
        /// Makes db.db3 anew when it is missing or older than the version, then records the version.
        /// </summary>
        public Task<bool> Init(double version)
        {
            var path = GetLocalFilePath("db.db3");
            if (Settings.DBVersion >= version && File.Exists(path))
                return Task.FromResult(true);

            try
            {
                File.Delete(path);
                string script;
                using (var reader = new StreamReader(typeof(InitDatabase).Assembly.GetManifestResourceStream("db.sql")))
                    script = reader.ReadToEnd();
                bool made;
                using (var conn = new SQLiteConnection(path, true))
                    made = SQLitePCL.raw.sqlite3_exec(conn.Handle, script) == SQLitePCL.raw.SQLITE_OK;
                if (made)
                    Settings.DBVersion = version;
                return Task.FromResult(made);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }
    }
}
