using System;
using System.ComponentModel;

namespace BribeDor
{
  public sealed partial class OCR
  {
    /// <summary>
    /// Builds the helpers with today's code (day of the month times the month), a picture with its
    /// own PictureBox until SetPictureBox replaces it, and the defaults that the properties
    /// declare.
    /// </summary>
    public OCR()
    {
      InitializeComponent();
      int code = DateTime.Now.Day * DateTime.Now.Month;
      globalizer = new Globalizer();
      registration = new AutoScaleImage(code);
      picture = new Picture(code, new System.Windows.Forms.PictureBox());
      ocrType = OCRType.Text;
      processOptions = ProcessType.Process;
      zone = ZoneType.Column;
      barcodeType = BarcodeTypes.All;
      outputFormat = FormatType.RowFormat;
      pageNumber = 1;
      pageCount = 1;
      alternateExceptionList = new int[0];
      analyzeUpperCase = true;
      analyzeLowerCase = true;
      analyzeNumeric = true;
      analyzeSpecial = true;
      useCompleteCharacterSetAnalysis = true;
      useExceptionAnalysis = true;
      useAttributeAnalysis = true;
      useZoneAnalysis = true;
      useStatisticalAnalysis = true;
      analyzeMaximumCharacters = 100;
      analyzeBrightness = true;
      analyzeFontColorContrast = true;
      analyzeDefaultFontColorContrast = 200;
      analyzeEndingFontColorContrast = 300;
      analyzeFontColorContrastIncrements = 50;
      analyzeResizeBitmap = true;
      // Error correction by brightness walks the same range as the brightness analysis.
      defaultBrightness = 7d;
      iterateBrightness = 5d;
      iterateBrightnessMargin = 4d;
      iterateBrightnessMarginIncrements = 0.5;
      registration.ProductName = "Demo";
      registration.CustomerName = "Demo";
      registration.OrderID = "Demo";
      registration.RegistrationCodes = "Demo";
      registration.ActivationKey = "Demo";
      InitializeEngines();
    }

    public OCR(IContainer pContainer)
      : this()
    {
      pContainer.Add(this);
    }

    private partial class SortItemComparer
    {
      public SortItemComparer(int pSortOrder)
      {
        sortOrder = pSortOrder;
      }
    }
  }
}
