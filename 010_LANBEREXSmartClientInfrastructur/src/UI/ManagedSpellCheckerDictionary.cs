/*
 * Loads spelling dictionaries into one DevExpress SharedDictionaryStorage, once per culture name.
 * SetCulture picks embedded dictionary and grammar text for en-AU, en-GB or else en-US. It writes
 * that text to temporary files and registers an OpenOffice-format dictionary with the requested
 * culture. It then adds a custom dictionary file kept per culture under the user's application
 * data folder. Loaded names are recorded, so a repeat call for the same name adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using DevExpress.XtraSpellChecker;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// Represents an available spelling dictionary
    /// </summary> 
    public sealed class ManagedSpellCheckerDictionary
    {
        /// <summary>
        /// The constructor is public, so an instance created directly has its own storage, separate
        /// from this shared one.
        /// </summary>
        private static readonly ManagedSpellCheckerDictionary _instance = new ManagedSpellCheckerDictionary();
        public static ManagedSpellCheckerDictionary Instance => _instance;

        /// <summary>
        /// These hold the files most recently written; loading another culture replaces both
        /// references.
        /// </summary>
        private TemporaryFile dictionaryFile;
        private TemporaryFile grammarFile;
        private SharedDictionaryStorage sharedDictionaryStorage;

        /// <summary>
        /// Names are compared as exact, case-sensitive strings, so "en-au" and "en-AU" count as
        /// different cultures.
        /// </summary>
        private HashSet<string> initialisedCultures;

        public ManagedSpellCheckerDictionary()
        {
            this.sharedDictionaryStorage = new SharedDictionaryStorage();
            this.initialisedCultures = new HashSet<string>();
        }

        public void SetCulture(string dictionaryCulture)
        {
            // Set default
            if (string.IsNullOrEmpty(dictionaryCulture))
                dictionaryCulture = "en-AU";

            // Check if requested culture has already been loaded
            if (!this.initialisedCultures.Contains(dictionaryCulture))
            {
                // Validate
                string dictionaryText;
                string grammarText;
                if (dictionaryCulture == "en-AU")
                {
                    // Reads the resources for the chosen culture; they are written to the files
                    // below.
                    dictionaryText = Resources.Dictionary_en_AU;
                    grammarText = Resources.Grammar_en_AU;
                }
                else if (dictionaryCulture == "en-GB")
                {
                    dictionaryText = Resources.Dictionary_en_GB;
                    grammarText = Resources.Grammar_en_GB;
                }
                else
                {
                    // Any other name falls through to the US text but is still registered under
                    // its own culture; for example, "fr-FR" loads US words tagged as fr-FR.
                    dictionaryText = Resources.Dictionary_en_US;
                    grammarText = Resources.Grammar_en_US;
                }

                // Load each dictionary we have to the storage
                string tempFilePath = System.IO.Path.GetTempFileName();
                // The dictionary constructor takes file paths, so the embedded text is written to
                // temporary files first.
                File.WriteAllText(tempFilePath, dictionaryText);
                this.dictionaryFile = new TemporaryFile(tempFilePath);

                string tempFilePathGrammar = System.IO.Path.GetTempFileName();
                File.WriteAllText(tempFilePathGrammar, grammarText);
                this.grammarFile = new TemporaryFile(tempFilePathGrammar);

                // GetCultureInfo throws for a name it does not know; the name is then never
                // recorded, so a later call tries again.
                this.sharedDictionaryStorage.Dictionaries.Add(new SpellCheckerOpenOfficeDictionary(
                    tempFilePath,
                    tempFilePathGrammar,
                    CultureInfo.GetCultureInfo(dictionaryCulture)));

                this.LoadCustomDictionary(dictionaryCulture);

                // Set loaded
                this.initialisedCultures.Add(dictionaryCulture);
            }
        }

        /// <summary>
        /// An existing custom file is reused as it is, so words stored in it carry over between
        /// runs.
        /// </summary>
        private void LoadCustomDictionary(string dictionaryCulture)
        {
            // Create custom dictionary
            SpellCheckerCustomDictionary customDictionary = new SpellCheckerCustomDictionary();
            // Get the alphabet for the Dictionary
            customDictionary.AlphabetPath = Resources.EnglishAlphabet;
            // Create an empty file and specify its path
            string baseDirForDict = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"IxmeVex\Dictionaries");

                if (!System.IO.Directory.Exists(baseDirForDict))
                    System.IO.Directory.CreateDirectory(baseDirForDict);

                string customDictionaryFile = System.IO.Path.Combine(baseDirForDict, "Custom_" + dictionaryCulture + ".dic");

                // Create returns an open stream, and disposing it releases the new empty file.
                if (!System.IO.File.Exists(customDictionaryFile))
                    System.IO.File.Create(customDictionaryFile).Dispose();

                customDictionary.DictionaryPath = customDictionaryFile;
            // Specify the dictionary's culture info
            customDictionary.Culture = CultureInfo.InvariantCulture;

            // Add the dictionary to the dictionaries collection
            this.sharedDictionaryStorage.Dictionaries.Add(customDictionary);
        }

        /// <summary>
        /// Deletes its file when disposed and ignores any error from the delete.
        /// </summary>
        class TemporaryFile : IDisposable
        {
            string _filePath;

            public TemporaryFile(string filePath)
            {
                this._filePath = filePath;
            }

            #region IDisposable Members

            public void Dispose()
            {
                try
                {
                    if (System.IO.File.Exists(_filePath))
                        File.Delete(_filePath);
                }
                catch
                {
                    // Cannot do much about
                }
            }

            #endregion
        }
    }
}
