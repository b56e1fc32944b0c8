/*
 * Holds archive constants: the characters the platform rejects in file names, each wrapped as a
 * one-character string, and a MAX_DOCUMENT_LENGTH of 120.
 */
using System;
using System.IO;


namespace CMS.Archive
{
    public static class ArchiveConstants
    {
        public static String[] DISSALLOW
        {
            get
            {
                // The list is rebuilt on every read, so each caller gets its own array.
                var filteredChars = new System.Collections.Generic.List<string>();
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    filteredChars.Add(new string(new char[] { c }));
                }

                return filteredChars.ToArray();
            }
        }
        public const int MAX_DOCUMENT_LENGTH = 120;
    }
}
