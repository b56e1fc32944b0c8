/*
 * Renders PDF pages to numbered JPEG files, and one entry point also splits the PDF into
 * single-page PDFs. Every path runs through the private Extract. It opens the document with
 * Aspose.Pdf, renders the pages in parallel to files named by zero-based page index, and reports
 * progress to an optional callback. The cookie-based Parse takes a fresh numbered subdirectory
 * under the configured output root, extracts into it and returns the images sorted by page number.
 * The caller must later pass the same cookie to Clean, which deletes that subdirectory. Callers
 * reach the parser through the shared Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CMS.Ui.Util;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Business.PDF
{
  public class PDFImageParser
  {
    /// <summary>
    /// Output root, read once when the type initialises; each cookie names a numeric subdirectory
    /// under it.
    /// </summary>
    private static string IMAGE_OUTPUT = CMSConfigurationSettings.AppSettings["cms.xpdf.output"];
    private static PDFImageParser instance = new PDFImageParser();
    /// <summary>
    /// Guards cookie allocation so that two concurrent Parse calls cannot claim the same directory
    /// number.
    /// </summary>
    private static readonly object cookieLock = new object();

    public static PDFImageParser Instance
    {
      get { return PDFImageParser.instance; }
    }

    private PDFImageParser()
    {
    }

    /// <summary>
    /// Writes page i of the source as '{i-1}.pdf' in outputDir, then renders the JPEGs into the
    /// same directory. Returns the page PDFs in page order together with Extract's list, which is
    /// null if rendering failed or was aborted.
    /// </summary>
    public Tuple<List<String>, List<String>> ParseAsPDF(String filename, String outputDir, IProgressCallback progress)
    {
      System.Collections.Generic.List<string> documentSet = new System.Collections.Generic.List<string>();

      using (Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(filename))
      {
        for (int i = 1; i <= pdf.Pages.Count; i++)
        {
          Aspose.Pdf.Document test = new Aspose.Pdf.Document();

          test.Pages.Add(pdf.Pages[i]);

          string outPdf = string.Format("{0}\\{1}.pdf", outputDir, i - 1);

          test.Save(outPdf);

          documentSet.Add(outPdf);
        }
      }

      var imageSet = Extract(filename, outputDir, progress);

      return new Tuple<List<string>, List<string>>(documentSet, imageSet);
    }

    public List<String> Parse(String filename, String outputDir, IProgressCallback progress)
    {
      return Extract(filename, outputDir, progress);
    }

    /// <summary>
    /// Parse the specified PDF, returning a list of images, one for each page.
    /// </summary>
    /// <param name="filename">The filename of the PDF to parse.</param>
    /// <param name="cookie">On return, the caller should supply this value to <code>Clean</code>.</param>
    /// <returns>A list of filenames where each element corresponds to one page in the PDF.</returns>
    public List<String> Parse(String filename, out int cookie)
    {
      // The cookie is returned even when extraction fails, because Extract(string) ignores the
      // image list; Sort then lists whatever the directory holds, possibly nothing.
      cookie = -1;

      // parse the file and create individual images
      cookie = Extract(filename);

      // return the sorted list of images
      return Sort(cookie);
    }

    /// <summary>
    /// Clean residual images and garbage in output location.
    /// </summary>
    /// <param name="cookie">Cookie that was previously given to the caller</param>
    public void Clean(int cookie)
    {
      // Removes the files and then the directory for this cookie, after which GetNextCookie can
      // hand out the same number again.
      CleanAll(MakePageDirectory(cookie));
    }

    /// <summary>
    /// Deletes only top-level files before removing the directory. Each failure is logged as a
    /// warning and never rethrown, so a file that cannot be deleted leaves the directory in place
    /// without stopping the cleanup.
    /// </summary>
    protected void CleanAll(string directory)
    {
      if (Directory.Exists(directory))
      {
        string[] files = Directory.GetFiles(directory);
        foreach (string filename in files)
        {
          try
          {
            File.Delete(filename);
          }
          catch (IOException e)
          {
            CMSLogger.Logger.Warn("Unable to delete image file - " + filename, e);
          }
          catch (Exception e)
          {
            CMSLogger.Logger.Warn("Unable to delete image file - " + filename, e);
          }
        }
        try
        {
          Directory.Delete(directory);
        }
        catch (IOException e)
        {
          CMSLogger.Logger.Warn("Unable to delete directory - " + directory, e);
        }
        catch (Exception e)
        {
          CMSLogger.Logger.Warn("Unable to delete directory - " + directory, e);
        }
      }
    }

    protected int Extract(String filename)
    {
      // Allocating the cookie also creates its directory, so the number is reserved before
      // rendering starts.
      int cookie = GetNextCookie();

      // extract the pdf into multiple jpgs
      Extract(filename, MakePageDirectory(cookie), null);

      return cookie;
    }

    /// <summary>
    /// Returns the full paths of every file in outputDirectory in file-system order. Returns null
    /// when an exception is logged or the user aborts. The finally block disposes the document and
    /// ends progress on every path.
    /// </summary>
    private List<String> Extract(string filename, string outputDirectory, IProgressCallback progress)
    {
      Aspose.Pdf.Document pdf = null;
      int pageCount = 0;

      try
      {
        // Interning the filename yields one shared string object per distinct path, so concurrent
        // extractions of the same file run one after another while different files proceed in
        // parallel.
        lock (String.Intern(filename))
        {
          if (progress != null)
          {
            progress.SetText("Extracting Thumbnails. Please wait...");
            progress.Begin();
          }

          pdf = new Aspose.Pdf.Document(filename);
          pageCount = pdf.Pages.Count;

          if (progress != null)
          {
            // The range is zero-based, so a 10-page PDF gets 0 to 9.
            progress.SetRange(0, pageCount - 1);
          }

          long start = DateTime.Now.Ticks;

          FileSystemLayer.GetOrCreateDirectory(outputDirectory);

          Boolean terminated = false;
          int completed = 0;
          long last = DateTime.Now.Ticks;

          // Aspose numbers pages from 1, so the loop runs p = 1..pageCount and writes
          // '{p-1}.jpeg'; 10 pages give 0.jpeg to 9.jpeg.
          System.Threading.Tasks.Parallel.For(1, pageCount + 1, (int p, System.Threading.Tasks.ParallelLoopState loopState) =>
          {
            using (FileStream jpg = new FileStream(String.Format(@"{0}\{1}.jpeg", outputDirectory, p - 1), FileMode.Create))
            {
              if (progress != null && p == 1)
              {
                progress.SetText(string.Format("Extracting page {0} of {1}", p, pageCount));
                progress.StepTo(p);
              }

              // Resolution and quality are read from configuration for each page, defaulting to
              // 300 dpi and 100.
              Aspose.Pdf.Devices.Resolution res = new Aspose.Pdf.Devices.Resolution(CMSConfigurationSettings.GetConfigInt("cms.split.scans.resolution", 300));

              Aspose.Pdf.Devices.JpegDevice jpeg = new Aspose.Pdf.Devices.JpegDevice(res, CMSConfigurationSettings.GetConfigInt("cms.split.scans.quality", 100));

              // Rendering is serialised on the shared document so only one parallel iteration uses
              // it at a time; creating the output files still overlaps.
              lock (pdf)
              {
                jpeg.Process(pdf.Pages[p], jpg);
              }
              jpg.Close();

              System.Threading.Interlocked.Increment(ref completed);

              // Slow down the frequency of UI calls. We check every five seconds or so
              if (progress != null && (new TimeSpan(DateTime.Now.Ticks - last)).TotalSeconds >= 5)
              {
                // Reports are timed from the last report, so a run that finishes within five
                // seconds shows only the page 1 message before End.
                last = DateTime.Now.Ticks;
                progress.SetText(string.Format("Extracting page {0} of {1}", completed, pageCount));
                progress.StepTo(completed);

                // Abort is only noticed when a report is due. On abort the output directory is
                // deleted recursively, and Stop prevents further iterations from starting.
                if (progress.IsAborting)
                {
                  FileSystemLayer.DeleteDirectory(outputDirectory, true);
                  progress.End();
                  terminated = true;
                  loopState.Stop();
                  return;
                }
              }
            }
          });

          if (terminated)
            return null;

          CMSLogger.Logger.DebugFormat("{0} milliseconds for jpg", new TimeSpan(DateTime.Now.Ticks - start).TotalMilliseconds);

          return new List<string>(Directory.GetFiles(outputDirectory));
        }

      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        return null;
      }
      finally
      {
        if (pdf != null)
          pdf.Dispose();

        // Forces a collection only for documents over 50 pages, and only while
        // cms.split.pdf.run.gc is not set to false.
        if (CMSConfigurationSettings.GetConfigBoolean("cms.split.pdf.run.gc", true) && pageCount > 50)
        {
          GC.Collect();
        }

        if (progress != null)
        {
          progress.End();
        }
      }
    }

    private string MakePageDirectory(int outputCookie)
    {
      // With cms.xpdf.output set to 'out' and cookie 3, the directory is 'out\3'.
      return String.Format(@"{0}\{1}", IMAGE_OUTPUT, outputCookie);
    }

    /// <summary>
    /// Create the next free page directory and return its cookie.
    /// </summary>
    private int GetNextCookie()
    {
      // Scans upward from 1 for the first number with no directory and creates that directory
      // while holding the lock. If 1 and 2 exist, 3 is created and returned.
      lock (cookieLock)
      {
        int value = 0;
        while (true)
        {
          value++;
          string directory = MakePageDirectory(value);
          if (!Directory.Exists(directory))
          {
            Directory.CreateDirectory(directory);
            return value;
          }
        }
      }
    }

    /// <summary>
    /// Orders files by their numeric name, so '10.jpeg' follows '9.jpeg' instead of sorting between
    /// '1' and '2'.
    /// </summary>
    protected List<String> Sort(int cookie)
    {
      List<string> list = new List<string>(Directory.GetFiles(MakePageDirectory(cookie)));
      list.Sort(new ImageExtractFileComparer());

      return list;
    }
  }

  public class ImageExtractFileComparer : IComparer<String>
  {
    public ImageExtractFileComparer()
    {
    }

    public int Compare(String x, String y)
    {
      return GetIndex(x).CompareTo(GetIndex(y));
    }

    /// <summary>
    /// Non-string arguments become null, fail the File.Exists check and get index 0.
    /// </summary>
    public int Compare(Object x, Object y)
    {
      return GetIndex(x as String).CompareTo(GetIndex(y as String));
    }

    /// <summary>
    /// Parses the file name without its extension as an int, so 'out\3\12.jpeg' gives 12. A missing
    /// file or a non-numeric name gives 0, which places it alongside page 0.
    /// </summary>
    public int GetIndex(String filename)
    {
      if (!File.Exists(filename))
      {
        return 0;
      }

      try
      {
        return Convert.ToInt32(Path.GetFileNameWithoutExtension(filename));
      }
      catch (Exception)
      {
        return 0;
      }
    }
  }
}
