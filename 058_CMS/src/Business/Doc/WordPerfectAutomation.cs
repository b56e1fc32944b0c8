/*
 * Wraps WordPerfect work in three classes: placeholder replacement, text extraction through
 * WordPerfect, and text extraction through a separate wpd2text converter. The first two use the
 * cms.wordperfect.external.cmd setting to choose between driving the PerfectScript automation
 * object in-process and running a command script from the assembly's folder. That script receives
 * a command file listing the paths and, for replacement, the key;value pairs. External runs get 20
 * seconds before being killed, and the temporary files they create are deleted in finally blocks.
 * Callers set Filename and Replacements before calling ReplaceAll.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using WordPerfect;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Wrapper for handling replacement of tags in Wordperfect documents
    /// </summary>
    public class WordPerfectReplacementWrapper
    {
        /// <summary>
        /// Document that ReplaceAll opens in-process or names on the first line of the command
        /// file.
        /// </summary>
        private string filename = string.Empty;
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Placeholder names mapped to replacement text; in the in-process mode each key is matched
        /// in the document as &lt;key&gt;.
        /// </summary>
        private Dictionary<string, string> replacements = new Dictionary<string, string>();
        /// <summary>
        /// Gets or sets the replacements.
        /// </summary>
        /// <value>The replacements.</value>
        public Dictionary<string, string> Replacements
        {
            get { return replacements; }
            set { replacements = value; }
        }

        /// <summary>
        /// Replaces all instances of the key with the value for all keys
        /// </summary>
        public void ReplaceAll()
        {
            // Same setting that WordPerfectExtractTextWrapper reads, so both wrappers use the same
            // mode.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.wordperfect.external.cmd", false))
            {
                // Using CMS.Wpd COM object seems to be very unstable so external EXE option, internally uses same COM object.
                string commandFile = FileSystemLayer.GetTempFileName();
                try
                {
                    Process wordperfectConvert = new Process();
                    wordperfectConvert.StartInfo.FileName = "CMSWpdReplaceTextApp.cmd";
                    wordperfectConvert.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    wordperfectConvert.StartInfo.UseShellExecute = false;
                    wordperfectConvert.StartInfo.CreateNoWindow = true;

                    using (System.IO.StreamWriter stream = new System.IO.StreamWriter(commandFile))
                    {
                        System.IO.FileInfo commandFileInfo = new System.IO.FileInfo(filename);

                        // Collapses doubled backslashes into single ones in the path written to
                        // the command file, keeping the leading pair of a network share path.
                        string path = (commandFileInfo.FullName.StartsWith("\\\\") ? "\\" : "") + commandFileInfo.FullName.Replace("\\\\", "\\");
                        CMSLogger.Logger.Info("Wordperfect using doc path... " + path);

                        // Command file layout: the document path on the first line, then one
                        // key;value line per replacement.
                        stream.WriteLine(path);
                        foreach (string key in replacements.Keys)
                        {
                            string value = replacements[key];
                            // Carriage returns are stripped from each value before it is written
                            // after the key and a semicolon.
                            stream.WriteLine(string.Format("{0};{1}", key, value.Replace("\r", "")));
                        }
                    }

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + commandFile + "'");

                    // The command file path is quoted so that a path with spaces reaches the
                    // script as one argument.
                    wordperfectConvert.StartInfo.Arguments = string.Format("\"{0}\"", commandFile);
                    CMSLogger.Logger.Info("Wordperfect using arguments... " + wordperfectConvert.StartInfo.Arguments);

                    // A false result is only logged; the wait below still runs.
                    bool processStart = wordperfectConvert.Start();
                    if (!processStart)
                    {
                        CMSLogger.Logger.Error("Failed to start wordperfect replace CMSWpdReplaceTextApp.cmd");
                    }

                    // Waits at most 20 seconds; a process still running then is stopped.
                    bool processExit = wordperfectConvert.WaitForExit(20000);
                    // After a kill, the untimed wait makes sure the process has ended before its
                    // exit code is read.
                    if (!processExit)
                    {
                        wordperfectConvert.Kill();
                        wordperfectConvert.WaitForExit();
                    }

                    // processExit is false when the 20-second limit was reached and the process
                    // was killed.
                    CMSLogger.Logger.InfoFormat("Wordperfect replace CMSWpdReplaceTextApp.cmd exited with code {0} and status {1}", 
                                                        wordperfectConvert.ExitCode, processExit);
                    wordperfectConvert.Dispose();
                }
                catch (Exception error)
                {
                    CMSLogger.Logger.Error(error);
                }
                finally
                {
                    // The command file is deleted whether or not the script ran.
                    FileSystemLayer.TryDeleteIfExists(commandFile);
                }
            }
            else
            {
                CMSLogger.Logger.Info("PerfectScript start...");
                // In-process mode: PerfectScript drives WordPerfect through its automation
                // interface.
                PerfectScript wordDocument = new PerfectScript();
                try
                {
                    wordDocument.FileOpen(filename, _FileOpen_Format_enum.WordPerfect_6_7_8_FileOpen_Format);
                    // Starts at the top so that each search covers the whole document.
                    wordDocument.PosDocVeryTop();

                    foreach (string key in replacements.Keys)
                    {
                        // Case sensitivity is switched off before each search, so <Name> also
                        // matches <NAME>.
                        wordDocument.SearchCaseSensitive(_SearchCaseSensitive_State_enum.No_SearchCaseSensitive_State);
                        // Placeholders are the key inside angle brackets: the key Client matches
                        // <Client>.
                        wordDocument.SearchString(string.Format("<{0}>", key));
                        wordDocument.ReplaceString(replacements[key]);
                        wordDocument.ReplaceAll(_ReplaceAll_SearchMode_enum.Extended_ReplaceAll_SearchMode);
                    }
                    // Saves once after all keys. Close in the finally block also saves, even after
                    // an error part way through the keys.
                    wordDocument.SaveAll();
                }
                finally
                {
                    wordDocument.Close(_Close_Save_enum.Yes_Close_Save);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper class for extracting text from wordperfect documents
    /// </summary>
    public class WordPerfectExtractTextWrapper
    {
        /// <summary>
        /// Gets the text from the specified doc.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The text in the doc.</returns>
        public string GetText(string filePath)
        {
            // Mode is chosen by the same setting as ReplaceAll.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.wordperfect.external.cmd", false))
            {
                // Using CMS.Wpd COM object seems to be very unstable so external EXE option, internally uses same COM object.
                string inputFile = FileSystemLayer.GetTempFileName(".wpd");
                // Three temporary paths: the input copy with a .wpd extension, the command file,
                // and the file the script writes the text to. All three are deleted in the finally
                // block.
                string commandFile = FileSystemLayer.GetTempFileName();
                string outputFile = FileSystemLayer.GetTempFileName();

                try
                {
                    // The script works on a copy, so the source file is not touched.
                    FileSystemLayer.FileCopy(filePath, inputFile);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + inputFile + "'");

                    Process wordperfectConvert = new Process();
                    wordperfectConvert.StartInfo.FileName = "CMSWpdToTextApp.cmd";
                    wordperfectConvert.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    wordperfectConvert.StartInfo.UseShellExecute = false;
                    wordperfectConvert.StartInfo.CreateNoWindow = true;

                    using (System.IO.StreamWriter stream = new System.IO.StreamWriter(commandFile))
                    {
                        // The command file holds the input path and then the output path, each
                        // with doubled backslashes collapsed.
                        stream.WriteLine(inputFile.Replace("\\\\", "\\"));
                        stream.WriteLine(outputFile.Replace("\\\\", "\\"));
                    }

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + commandFile + "'");

                    wordperfectConvert.StartInfo.Arguments = string.Format("\"{0}\"", commandFile);
                    wordperfectConvert.Start();
                    // Waits at most 20 seconds, then stops a hung converter.
                    if (!wordperfectConvert.WaitForExit(20000))
                    {
                        wordperfectConvert.Kill();
                        wordperfectConvert.WaitForExit();
                    }

                    // A missing output file yields an empty string instead of an error.
                    if (!FileSystemLayer.FileExists(outputFile))
                    {
                        CMSLogger.Logger.Warn("WordPerfectExtractTextWrapper::GetText() output file not generated.");
                        return string.Empty;
                    }

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + outputFile + "'");

                    String content = string.Empty;
                    using (System.IO.StreamReader stream = new System.IO.StreamReader(outputFile))
                    {
                        content = stream.ReadToEnd();
                        // The full extracted text is logged only when debug logging is on.
                        if(CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("WordPerfectExtractTextWrapper::GetText() Return text... {0}", content);
                        }
                    }
                    return content;
                }
                catch (Exception error)
                {
                    // Errors are logged with the source path and yield an empty string.
                    CMSLogger.Logger.Error(string.Format("Failed to extract content for '{0}'", filePath), error);
                    return string.Empty;
                }
                finally
                {
                    FileSystemLayer.TryDeleteIfExists(commandFile);
                    FileSystemLayer.TryDeleteIfExists(inputFile);
                    FileSystemLayer.TryDeleteIfExists(outputFile);
                }
            }
            else
            {
                // Create an instance of the WordPerfect PerfectScript application object
                PerfectScript wordDocument = new PerfectScript();
                try
                {
                    // Open the document.
                    wordDocument.FileOpen(filePath, _FileOpen_Format_enum.WordPerfect_6_7_8_FileOpen_Format);
                    // Selecting everything from the top makes the selected text the whole
                    // document's text.
                    wordDocument.PosDocVeryTop();
                    wordDocument.SelectAll();

                    return wordDocument.envSelectedText();
                }
                catch (Exception error)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to extract content for '{0}'", filePath), error);
                    return string.Empty;
                }
                finally
                {
                    // Closed without saving, since the document was only read.
                    wordDocument.Close(_Close_Save_enum.No_Close_Save);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper class for extracting text from wordperfect documents
    /// </summary>
    public class LibWPDExtractTextWrapper
    {
        /// <summary>
        /// Gets the text from the specified doc.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The text in the doc.</returns>
        public string GetText(string filePath)
        {
            // Times the conversion for the debug log.
            Stopwatch timer = Stopwatch.StartNew();

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            // The converter returns the text on standard output rather than in a file.
            process.StartInfo.RedirectStandardOutput = true;

            // wpd2text.exe must sit in the same folder as this assembly; when it is absent the
            // method returns an empty string.
            string exeLocation = FileSystemLayer.CombinePaths(
                FileSystemLayer.GetFilePath(System.Reflection.Assembly.GetExecutingAssembly().Location), "wpd2text.exe");

            if (!FileSystemLayer.FileExists(exeLocation))
            {
                CMSLogger.Logger.Error("Could not find wpd2text.exe at " + exeLocation);
                return string.Empty;
            }
            process.StartInfo.FileName = exeLocation;

            // The path is quoted so that one with spaces is passed as a single argument.
            process.StartInfo.Arguments = "\"" + filePath + "\"";

            process.Start();

            // Reading all output before waiting stops the child from blocking on a full output
            // pipe; the wait that follows has no time limit.
            string content = process.StandardOutput.ReadToEnd();

            process.WaitForExit();

            timer.Stop();

            if(CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("LibWPD extracted content for {0} in {1}", filePath, timer.Elapsed);
            }

            // Returns whatever the converter printed, which is empty when it printed nothing.
            return content;
        }
    }
}
