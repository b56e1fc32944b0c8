/*
 * Replaces placeholders in a WordPerfect document in place, using Filename and Replacements set
 * beforehand. With cms.wordperfect.external.cmd on, it writes an instruction file whose first line
 * is the full document path, followed by one placeholder;replacement line per entry. It then runs
 * CMSWpdReplaceTextApp.cmd on that file, waits up to 20 seconds and deletes the file; errors are
 * logged and rethrown. With the setting off, a PerfectScript COM object opens the document,
 * replaces each placeholder wrapped in angle brackets throughout, saves and closes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc
{
    public class WordPerfectReplacementWrapper
    {
        private string filename = string.Empty;
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Maps placeholder names to their text. The external path writes each name as given, while
        /// the COM path searches for the name inside angle brackets, so the key Client matches
        /// &lt;Client&gt;.
        /// </summary>
        private Dictionary<string, string> replacements = new Dictionary<string, string>();
        public Dictionary<string, string> Replacements
        {
            get { return replacements; }
            set { replacements = value; }
        }

        public WordPerfectReplacementWrapper()
        {
        }

        public void ReplaceAll()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.wordperfect.external.cmd", false))
            {

                System.Diagnostics.Process cMSWorddocUpdatProcess = new System.Diagnostics.Process();

                cMSWorddocUpdatProcess.StartInfo.FileName = "CMSWpdReplaceTextApp.cmd";
                cMSWorddocUpdatProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                cMSWorddocUpdatProcess.StartInfo.UseShellExecute = false;
                cMSWorddocUpdatProcess.StartInfo.CreateNoWindow = true;
                string fileStr = FileSystemLayer.GetTempFileName();
                try
                {
                    using (StreamWriter sw = new StreamWriter(fileStr))
                    {
                        // use the long form of the document path rather than the short directory name
                        FileInfo fi = new FileInfo(this.filename);
                        // Collapses doubled backslashes in the full path before passing it to the
                        // script, keeping the leading double backslash of a network path.
                        string longDoc = fi.FullName.StartsWith("\\\\") ? "\\" + fi.FullName.Replace("\\\\", "\\") : fi.FullName.Replace("\\\\", "\\");
                        CMSLogger.Logger.Info("Wordperfect using doc path... " + longDoc);
                        sw.WriteLine(longDoc);
                        foreach (string placeholder in replacements.Keys)
                        {
                            string replacement = replacements[placeholder];
                            // Carriage returns are stripped from each value, so a CRLF pair inside
                            // a value becomes a bare line feed in the file.
                            sw.WriteLine(string.Format("{0};{1}", placeholder, replacement.Replace("\r", "")));
                        }
                    }

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileStr + "'");
                    cMSWorddocUpdatProcess.StartInfo.Arguments = string.Format("\"{0}\"", fileStr);
                    CMSLogger.Logger.Info("Wordperfect using arguments... " + cMSWorddocUpdatProcess.StartInfo.Arguments);
                    // A false result from Start is only logged; execution continues to the wait.
                    bool started = cMSWorddocUpdatProcess.Start();

                    if (!started)
                    {
                        CMSLogger.Logger.Error("Failed to start wordperfect replace CMSWpdReplaceTextApp.cmd");
                    }

                    // Waits up to 20 seconds; a script still running then is stopped before its
                    // instruction file is deleted, and the failure is logged and thrown below.
                    bool exited = cMSWorddocUpdatProcess.WaitForExit(20000);
                    if (!exited)
                    {
                        cMSWorddocUpdatProcess.Kill();
                        throw new TimeoutException("Wordperfect replace CMSWpdReplaceTextApp.cmd did not finish in 20 seconds");
                    }

                    // record status, exit code, etc in the log
                    CMSLogger.Logger.InfoFormat("Wordperfect replace CMSWpdReplaceTextApp.cmd exited with code {0} and status {1}", cMSWorddocUpdatProcess.ExitCode, exited);
                }
                catch (Exception ex)
                {
                    // The error is logged here and rethrown, so callers see the original
                    // exception; the finally block still deletes the instruction file.
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
                finally
                {
                    FileSystemLayer.TryDeleteIfExists(fileStr);
                }
            }
            else
            {
                CMSLogger.Logger.Info("PerfectScript start...");
                // The COM class is created from its CLSID. Creation is outside the try, so a
                // failure there propagates without the close below.
                Type t = Marshal.GetTypeFromCLSID(new Guid("B08C02F1-3FB3-4A5F-A518-877A236189E1"));

                WordPerfect.PerfectScript scriptObj = (WordPerfect.PerfectScript) Activator.CreateInstance(t);
                try
                {
                    scriptObj.FileOpen(filename, WordPerfect._FileOpen_Format_enum.WordPerfect_6_7_8_FileOpen_Format);

                    scriptObj.PosDocVeryTop();
                    foreach (string placeholder in replacements.Keys)
                    {
                        // For each entry, case sensitivity is turned off and the search string is
                        // set to <name>. ReplaceAll then swaps every match for the mapped value in
                        // extended mode.
                        scriptObj.SearchCaseSensitive(WordPerfect._SearchCaseSensitive_State_enum.No_SearchCaseSensitive_State);
                        scriptObj.SearchString(string.Format("<{0}>", placeholder));
                        scriptObj.ReplaceString(replacements[placeholder]);
                        scriptObj.ReplaceAll(WordPerfect._ReplaceAll_SearchMode_enum.Extended_ReplaceAll_SearchMode);
                    }
                    scriptObj.SaveAll();
                }
                finally
                {
                    // The close also saves. Because it runs in finally, it saves even when a
                    // search or replace threw, and since there is no catch that exception still
                    // reaches the caller.
                    scriptObj.Close(WordPerfect._Close_Save_enum.Yes_Close_Save);
                }
            }
        }
    }
}
