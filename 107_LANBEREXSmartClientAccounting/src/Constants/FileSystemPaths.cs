/*
 * Finds a per-user folder under the local application data directory, named after
 * Application.ProductName, and creates the folder if it is missing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class FileSystemPaths
    {
        /// <summary>
        /// Nothing is cached: each read rebuilds the path and checks the directory again.
        /// </summary>
        public static string UserLocalStorage => GetUserLocalStorage();

        private static string GetUserLocalStorage()
        {
            var path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                Application.ProductName);

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }
    }
}
