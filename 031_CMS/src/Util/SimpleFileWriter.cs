/*
 * Saves a list of strings to a text file, one per line, and reads such a file back into a list.
 * Write skips null and empty values, so every line it writes is non-empty; this matters because
 * Read stops at the first empty line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CMS.Util
{
    /// <summary>
    /// Static class for writing or reading a simple file full of strings. An example of this is used
    /// in our Batch Manager for logging valid users to write those users to disk and then read the file
    /// in again on startup to be able to remember what users logged in previously.
    /// </summary>
    public static class SimpleFileWriter
    {
        /// <summary>
        /// Write a series of string values to a file
        /// </summary>
        /// <param name="filePath">The file to save it to</param>
        /// <param name="values">The list ov values</param>
        /// <param name="append">Whether to append to the end of the file</param>
        /// <returns>True, if the write successful; otherwise false</returns>
        public static bool Write(string filePath, List<string> values, bool append)
        {
            try
            {
                // append true adds to the end of an existing file, and false replaces its
                // contents; either way the file is created if missing.
                using (TextWriter writer = new StreamWriter(filePath, append))
                {
                    foreach (string value in values)
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            continue;
                        }
                        writer.WriteLine(value);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a null values list or a bad path, returns false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read in the contents of the file
        /// </summary>
        /// <param name="filePath">The file to read</param>
        /// <returns>A list of strings representing every line in the file</returns>
        public static List<string> Read(string filePath)
        {
            List<string> csvValues = new List<string>();

            try
            {
                // A missing file gives an empty list rather than an error.
                if (!File.Exists(filePath))
                {
                    return csvValues;
                }

                using (TextReader reader = new StreamReader(filePath))
                {
                    bool cont = true;
                    do
                    {
                        string line = reader.ReadLine();
                        // Reading ends at end of file or at the first empty line, so lines after a
                        // blank one are never read. A line of only spaces is kept and trimmed to
                        // an empty string.
                        if (string.IsNullOrEmpty(line))
                        {
                            cont = false;
                        }
                        else
                        {
                            csvValues.Add(line.Trim());
                        }
                    } while (cont);
                }
            }
            catch (Exception)
            {
            }

            // Read errors are swallowed, so the list may hold only the lines read before the
            // failure.
            return csvValues;
        }
    }
}
