/*
 * Extracts plain text from a WordPerfect document by running wpd2text.exe from the assembly's own
 * folder and capturing its standard output, logging the elapsed time at debug level.
 */
using System.Reflection;
using CMS.Business.Util;
using System.Diagnostics;

namespace CMS.Business.Doc
{
	public class LibWPDExtractTextWrapper
	{
		public string GetText(string filePath)
		{
	        Stopwatch stopWatch = Stopwatch.StartNew();

            System.Diagnostics.Process wpdConverter = new System.Diagnostics.Process();
            
            wpdConverter.StartInfo.UseShellExecute = false;
            // Redirecting output requires UseShellExecute to be false, and it lets the text be
            // read from StandardOutput instead of a file.
            wpdConverter.StartInfo.RedirectStandardOutput = true;


			// Now we use this to extract
  			string converterFullname = FileSystemLayer.CombinePaths(FileSystemLayer.GetFilePath(Assembly.GetExecutingAssembly().Location), "wpd2text.exe");
			if (!FileSystemLayer.FileExists(converterFullname))
			{                 
				CMSLogger.Logger.Error("Could not find wpd2text.exe at " + converterFullname) ;
				return string.Empty;
			}
			wpdConverter.StartInfo.FileName = converterFullname;
            // Quoting keeps a path that contains spaces as one argument.
            wpdConverter.StartInfo.Arguments = "\"" + filePath + "\"";

            wpdConverter.Start();
		
			// All output is read before waiting, so the converter is not left blocked on a full
			// output pipe while this thread waits for it to exit.
			string content = wpdConverter.StandardOutput.ReadToEnd(); 

			wpdConverter.WaitForExit();

		    stopWatch.Stop();
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("LibWPD extracted content for {0} in {1}", filePath, stopWatch.Elapsed);
            }

			return content;
		}
	}
}
