/*
 * Loads translated texts from every "*.lang" file in the application base directory into an
 * id-to-text map. The single instance is built when the class is first used, and all lookups then
 * read that map. Missing ids give an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Business.Localisation {
    public class Local {
        /// <summary>
        /// Maps the two-character sequences written in the files (backslash followed by n, r or t)
        /// to the real control characters. This runs before the line is split.
        /// </summary>
        private static readonly Dictionary<string, string> ESCAPE = new Dictionary<string, string>() {
            { @"\n", "\n" },
            { @"\r", "\r" },
            { @"\t", "\t" },
        };

        /// <summary>Text ids the client hooks name; their texts were not shipped (GetText gives an empty string).</summary>
        public const int CLIENT_189_LOC = 200953, INSTRUCTION_085_LOC = 200954;

        private static Local instance = new Local();
        public static Local Instance { get => instance; }

        private Dictionary<int, string> mappings = null;

        private Local() {
            LoadMappings();
        }

        /// <summary>
        /// Each non-empty line has the form "id, text". For example, "12, Hello, world" splits into
        /// "12", " Hello" and " world". The parts after the id are joined back with commas and the
        /// leading spaces are trimmed, which stores "Hello, world" under 12.
        /// </summary>
        private void LoadMappings() {
            string[] langFiles = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.lang");
            mappings = new Dictionary<int, string>();

            foreach (string file in langFiles) {
                StreamReader reader = File.OpenText(file);
                string line = reader.ReadLine();
                while (line != null) {
                    try {
                        if (line.Length == 0) {
                            line = reader.ReadLine();
                            continue;
                        }

                        foreach (string m in ESCAPE.Keys) {
                            line = line.Replace(m, ESCAPE[m]);
                        }

                        string[] tokens = line.Split(',');
                        int messageID = Convert.ToInt32(tokens[0]);

                        // When two lines use the same id, the first one read is kept and the later
                        // one is only logged.
                        if (mappings.ContainsKey(messageID)) {
                            CMSLogger.Logger.WarnFormat("Duplicate translation for {0}:{1}:{2}", messageID, tokens[1],
                                mappings[messageID]);
                        } else {
                            StringBuilder text = new StringBuilder();
                            for (int i = 1; i < tokens.Length; i++) {
                                text.Append(tokens[i]);
                                if (i != (tokens.Length - 1)) {
                                    text.Append(',');
                                }
                            }

                            mappings.Add(messageID, text.ToString().TrimStart(' '));
                        }

                        line = reader.ReadLine();
                    } catch (Exception e) {
                        CMSLogger.Logger.Error(e);
                        line = reader.ReadLine();
                    }
                }

                reader.Close();
            }
        }

        public string GetText(int id) {
            if (!mappings.ContainsKey(id)) {
                return string.Empty;
            }

            return mappings[id];
        }

        /// <summary>
        /// The text of a matter word by its id, as GetText gives it (its texts were not shipped).
        /// </summary>
        public string GetMatterText(int id, bool plural) {
            return GetText(id);
        }

        /// <summary>
        /// Uses the stored text as a format string, so an unknown id formats to an empty string.
        /// </summary>
        public string GetText(int id, params string[] list) {
            return string.Format(GetText(id), list);
        }
    }
}
