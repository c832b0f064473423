// Stand-in for the Plugin.Settings package, which no registry here serves: the members the app
// calls, keeping the values between launches in a small file under the user's local application
// data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        double GetValueOrDefault(string key, double defaultValue);
        bool AddOrUpdateValue(string key, double value);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    /// <summary>
    /// One "key=value" line a setting; the folder is looked up on every call.
    /// </summary>
    class FileSettings : ISettings
    {
        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Plugin.Settings", "settings.txt"); }
        }

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(kv => kv[0], kv => kv[1]);
        }

        public double GetValueOrDefault(string key, double defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public bool AddOrUpdateValue(string key, double value)
        {
            var values = Read();
            values[key] = value.ToString("R", CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
            return true;
        }
    }
}
