using System;
using System.IO;

namespace com.lorvonor
{
    /// <summary>
    /// The saved settings: one file per key in the app's own folder.
    /// </summary>
    public static class WriteReadFile
    {
        public static string GetString(string key)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), key);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }
}
