/*
 * Extracts the text of a WordPerfect document in one of two ways, chosen by the
 * cms.wordperfect.external.cmd setting (default false). With the setting on, the document is
 * copied to a temporary .wpd file. A small instruction file naming that copy and an output path is
 * then passed to CMSWpdToTextApp.cmd, and the text is read back from the output file. All three
 * temporary files are deleted afterwards. With the setting off, a PerfectScript COM object opens
 * the document, selects everything and returns the selection. A failure inside either try block is
 * logged and yields empty text.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using WordPerfect;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using System.Diagnostics;
using System.Reflection;
using CMS.Config;

namespace CMS.Business.Doc
{
    public class WordPerfectExtractTextWrapper
    {
        public WordPerfectExtractTextWrapper()
        {
        }

        public string GetText(string filePath)
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.wordperfect.external.cmd", false))
            {
                // The script works on this copy, so the caller's file is only read.
                string fileQpwCopyPath = FileSystemLayer.GetTempFileName(".wpd");
                string fileHandlerCopyPath = FileSystemLayer.GetTempFileName();
                string fileExtractTextCopyPath = FileSystemLayer.GetTempFileName();
                try
                {
                    FileSystemLayer.FileCopy(filePath, fileQpwCopyPath);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileQpwCopyPath + "'");

                    System.Diagnostics.Process conversionProcess = new System.Diagnostics.Process();
                    conversionProcess.StartInfo.FileName = "CMSWpdToTextApp.cmd";
                    conversionProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    conversionProcess.StartInfo.UseShellExecute = false;
                    conversionProcess.StartInfo.CreateNoWindow = true;

                    using (StreamWriter sw = new StreamWriter(fileHandlerCopyPath))
                    {
                        // The instruction file has exactly two lines, the input copy and then the
                        // output path, with doubled backslashes collapsed to single ones.
                        sw.WriteLine(fileQpwCopyPath.Replace("\\\\", "\\"));
                        sw.WriteLine(fileExtractTextCopyPath.Replace("\\\\", "\\"));
                    }
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileHandlerCopyPath + "'");
                    conversionProcess.StartInfo.Arguments = string.Format("\"{0}\"", fileHandlerCopyPath);

                    conversionProcess.Start();

                    // Waits at most 20 seconds, then stops a hung script.
                    if (!conversionProcess.WaitForExit(20000))
                    {
                        conversionProcess.Kill();
                        // After a kill, the second wait lets the process finish terminating before
                        // the output file is checked and the temporary files are deleted.
                        conversionProcess.WaitForExit();
                    }

                    if (!FileSystemLayer.FileExists(fileExtractTextCopyPath))
                    {
                        CMSLogger.Logger.Warn("WordPerfectExtractTextWrapper::GetText() output file not generated.");
                        // A missing output file gives empty text and is logged as a warning, not
                        // an error.
                        return string.Empty;
                    }
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileExtractTextCopyPath + "'");
                    string ret = string.Empty;
                    using (StreamReader sr = new StreamReader(fileExtractTextCopyPath))
                    {
                        ret = sr.ReadToEnd();
                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("WordPerfectExtractTextWrapper::GetText() Return text... {0}", ret);
                        }
                    }
                    return ret;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to extract content for '{0}'", filePath), e);
                    return string.Empty;
                }
                finally
                {
                    // Cleanup runs on every path, including the early returns and the catch.
                    FileSystemLayer.TryDeleteIfExists(fileHandlerCopyPath);
                    FileSystemLayer.TryDeleteIfExists(fileQpwCopyPath);
                    FileSystemLayer.TryDeleteIfExists(fileExtractTextCopyPath);
                }
            }
            else
            {

                // The COM class is resolved from its CLSID at run time. Creation happens before
                // the try, so a failure to create it propagates to the caller instead of returning
                // empty text.
                Type t = Marshal.GetTypeFromCLSID(new Guid("B08C02F1-3FB3-4A5F-A518-877A236189E1"));

                PerfectScript scriptObj = (PerfectScript)Activator.CreateInstance(t);
                try
                {
                    // The document is opened in WordPerfect 6/7/8 format and positioned at the
                    // very top before everything is selected. envSelectedText then returns the
                    // selected text.
                    scriptObj.FileOpen(filePath, _FileOpen_Format_enum.WordPerfect_6_7_8_FileOpen_Format);

                    scriptObj.PosDocVeryTop();
                    scriptObj.SelectAll();
                    return scriptObj.envSelectedText();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to extract content for '{0}'", filePath), e);
                    return string.Empty;
                }
                finally
                {
                    // Closes the document without saving, both after a successful read and after a
                    // failure.
                    scriptObj.Close(_Close_Save_enum.No_Close_Save);
                }
            }
        }
    }
}
