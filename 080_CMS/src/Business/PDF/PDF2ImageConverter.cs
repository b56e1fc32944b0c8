using System;
using System.Runtime.InteropServices;

namespace CMS.Business.PDF
{
  /// <summary>
  /// This is a C# wrapper that calls the native PDF to image converter.
  /// </summary>
  /// <remarks>
  /// Refer to individual entry point descriptions for usage information.
  /// </remarks>
  public class PDF2ImageConverter
  {
    /// <summary>
    /// This function sets the license key in the DLL.
    /// </summary>
    /// <param name="licenseKey">License key</param>
    [DllImport("pdf2image.dll", EntryPoint = "PDFToImageSetCode")]
    public static extern void SetPDFToImageLicense(
      String licenseKey);

    /// <summary>
    /// Converts the pdf file to an image file by default generating a 
    /// separate image file per page.
    /// </summary>
    /// <param name="pdfFilename">Original PDF file to convert</param>
    /// <param name="outputFilename">Template filename to save the individual image pages to</param>
    /// <param name="userPassword">User password supplied to read PDF encrypted source files</param>
    /// <param name="ownPassword">Owner password supplied to read PDF encrypted source files</param>
    /// <param name="xResolution">Horizontal resolution in dots per inch for the result generated</param>
    /// <param name="yResolution">Vertical resolution in dots per inch for the result generated</param>
    /// <param name="bitCount">Bits per color indexed for the result</param>
    /// <param name="compression">Compression to apply to the final result</param>
    /// <param name="quality">JPEG Quality for final result</param>
    /// <param name="greyscale">Whether greyscaling should be applied</param>
    /// <param name="multipage">Output in multipage files or single page </param>
    /// <param name="firstPage">The first page to process</param>
    /// <param name="lastPage">The last page to process</param>
    [DllImport("pdf2image.dll", EntryPoint = "PDFToImageConverter")]
    public static extern int ConvertPDFToImage(
      string pdfFilename,
      string outputFilename,
      string userPassword,
      string ownPassword,
      int xResolution,
      int yResolution,
      int bitCount,
      int compression,
      int quality,
      int greyscale,
      int multipage,
      int firstPage,
      int lastPage
      );
    /// <summary>
    /// Strings are marshalled as ANSI by default on .NET Framework, so characters outside the
    /// system code page may not reach the native converter intact. pdf2image.dll is resolved on the
    /// first call to any of these entry points, and DllNotFoundException is thrown there rather
    /// than when the type loads. The result is passed back as the native function returns it.
    /// </summary>
    [DllImport("pdf2image.dll", EntryPoint = "PDFToImageGetPageCount")]
    public static extern int GetPageCount( string pdfFilename );
  }
}
