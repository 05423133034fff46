/*
 * Persists AppConfig as indented JSON in the per-user application data folder; ResourceHelper
 * loads it once and saves it whenever the language changes. Both methods swallow every exception.
 * Loading falls back to a default AppConfig when the file is missing, unreadable or holds JSON
 * null, and saving fails silently.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace DraraDor.Utils.Helpers
{
    public static class ConfigManager
    {
        /// <summary>
        /// The config file sits under %AppData%\DraraDor\DraraDor\config.json.
        /// </summary>
        private static readonly string ConfigPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "DraraDor", "DraraDor", "config.json");

        public static AppConfig LoadConfig()
        {
            try
            {
                if (File.Exists(ConfigPath))
                {
                    string json = File.ReadAllText(ConfigPath);
                    return JsonConvert.DeserializeObject<AppConfig>(json) ?? new AppConfig();
                }
            }
            catch
            {
            }
            return new AppConfig();
        }

        public static void SaveConfig(AppConfig config)
        {
            try
            {
                string directory = Path.GetDirectoryName(ConfigPath);
                if (!Directory.Exists(directory))
                {
                    // CreateDirectory builds both nested folders on the first save.
                    Directory.CreateDirectory(directory);
                }

                string json = JsonConvert.SerializeObject(config, Formatting.Indented);
                // WriteAllText replaces any existing file.
                File.WriteAllText(ConfigPath, json);
            }
            catch
            {
            }
        }
    }
}
