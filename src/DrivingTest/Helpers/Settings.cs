using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace DrivingTest.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        const string AppVersionKey = "AppVersionKey";
        static readonly double AppVersionDefault = 0.0;

        const string DBVersionKey = "DBVersionKey";
        static readonly double DBVersionDefault = 0.0;

        #region Properties
        /// <summary>
        /// Backed by the platform's key-value store from Plugin.Settings, so values persist between
        /// launches.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }


        /// <summary>
        /// Stored as a double; reads 0.0 until a value has been written.
        /// </summary>
        public static double AppVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(AppVersionKey, AppVersionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AppVersionKey, value);
            }
        }

        public static double DBVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(DBVersionKey, DBVersionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(DBVersionKey, value);
            }
        }
        #endregion

    }

}
