using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BribeDor
{

  public sealed partial class OCR : System.ComponentModel.Component
  {

    /// <summary>
    /// Progress shares: 5 after vectorizing, 20 more after segmenting, 70 spread over characters.
    /// The last 5 come only when a finally block sets 100.
    /// </summary>
    private const int ProgressVectorized = 5;
    private const int ProgressSegmented = 20;
    private const int ProgressCharacters = 70;

    private Barcode barcode;
    private Segment segment;
    private BMP bitmapProcessor;
    private DebugLogger debugLogger;
    private Attributes attributes;
    private ExceptionList exceptionList;
    private Globalizer globalizer;
    private Picture picture;
    private System.Windows.Forms.ListView listView;
    private AutoScaleImage registration;
    private Chez activationValidator;
    private System.ComponentModel.Container components;
    private string resultText;
    private int characterCount;
    private bool statistics;
    private bool isVerified;
    private bool isVerifiedExtended;
    private int textStatus;
    private string bitmapImageFile;
    private Bitmap bitmapImage;
    private Bitmap bitmapImageProcessed;
    private Bitmap demoResults;
    private int fontColorContrast;
    private Color fontColor;
    public Thread Process_Thread;
    private bool abort;
    private int progress;
    private bool threadError;
    private string threadErrorMessage;
    private bool isThreaded;
    private LanguageType language;
    private string defaultFolder;
    private string englishPrefix;
    private string spanishPrefix;
    private string italianPrefix;
    private string frenchPrefix;
    private string germanPrefix;
    private string swedishPrefix;
    private string trainingFile;
    private string trainingFileName;
    private string trainingFileExtension;
    private string characterSetPathFile;
    private string characterSetFileName;
    private string characterSetFileExtension;
    private string characterSetFile;
    private string characterSetNetworkName;
    private string upperCaseNetworkName;
    private string lowerCaseNetworkName;
    private string numericNetworkName;
    private string specialNetworkName;
    private string networkFileExtension;
    private string upperCaseNetworkFile;
    private string lowerCaseNetworkFile;
    private string numericNetworkFile;
    private string specialNetworkFile;
    private string characterSetNetworkFile;
    private bool analyzeUpperCase;
    private bool analyzeLowerCase;
    private bool analyzeNumeric;
    private bool analyzeSpecial;
    private Engine upperCaseEngine;
    private Engine lowerCaseEngine;
    private Engine numericEngine;
    private Engine specialEngine;
    private Engine characterSetEngine;
    private BarcodeTypes barcodeType;
    private ErrorCorrectionTypes errorCorrection;
    private FormatType outputFormat;
    private bool isAnalyzing;
    private bool analyzeAutomatic;
    private string analyzeResults;
    private Bitmap analyzeResultsDemo;
    private System.Windows.Forms.ListView analyzeResultsList;
    private int analyzeStatus;
    private int analyzeMaximumCharacters;
    private bool analyzeResultsMultiLine;
    private bool analyzeResultsVerbose;
    private bool analyzeBrightness;
    private double analyzeDefaultBrightness;
    private double analyzeStartingBrightness;
    private double analyzeEndingBrightness;
    private double analyzeBrightnessIncrements;
    private bool analyzeResizeBitmap;
    private decimal analyzeDefaultResizeBitmap;
    private decimal analyzeStartingResizeBitmap;
    private decimal analyzeEndingResizeBitmap;
    private decimal analyzeResizeBitmapIncrements;
    private bool analyzeFontColorContrast;
    private int analyzeDefaultFontColorContrast;
    private int analyzeStartingFontColorContrast;
    private int analyzeEndingFontColorContrast;
    private int analyzeFontColorContrastIncrements;
    private OCRType ocrType;
    private ProcessType processOptions;
    private ZoneType zone;
    private double defaultBrightness;
    private double iterateBrightness;
    private double iterateBrightnessMargin;
    private double iterateBrightnessMarginIncrements;
    private double brightness;
    private double brightnessRatio;
    private double brightnessMargin;
    private double brightnessMarginRatio;
    private double brightnessMarginIncrements;
    private double brightnessMarginIncrementsRatio;
    private bool displayErrors;
    private char errorCharacter;
    private bool useAttributeAnalysis;
    private bool useExceptionAnalysis;
    private bool useZoneAnalysis;
    private bool useStatisticalAnalysis;
    private bool useCompleteCharacterSetAnalysis;
    private decimal minimumConfidence;
    private double minimumConfidenceValue;
    private int[] alternateExceptionList;
    private decimal resizeBitmap;
    private int pageNumber;
    private int pageCount;

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

    /// <summary>
    /// The helpers are built first because SetDefaults writes through many properties to segment,
    /// barcode and bitmapProcessor.
    /// </summary>
    private void InitializeEngines()
    {
      try
      {
        segment = new Segment(DateTime.Now.Day * DateTime.Now.Month);
        bitmapProcessor = new BMP(DateTime.Now.Day * DateTime.Now.Month);
        debugLogger = new DebugLogger(ref registration, ref segment, DateTime.Now.Day * DateTime.Now.Month);
        attributes = new Attributes(ref registration, ref segment, DateTime.Now.Day * DateTime.Now.Month);
        barcode = new Barcode(ref registration, ref segment, DateTime.Now.Day * DateTime.Now.Month);
        exceptionList = new ExceptionList();
        SetDefaults();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.InitializeErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Restores every listed property. The DefaultFolder setter disposes loaded networks, so they
    /// reload on the next text run. Failures are swallowed once Abort is set.
    /// </summary>
    public void SetDefaults()
    {
      try
      {
        Abort = false;
        AnalyzeBrightnessIncrements = 0.5;
        AnalyzeDefaultBrightness = 7d;
        AnalyzeDefaultResizeBitmap = 1.0m;
        AnalyzeEndingBrightness = 9d;
        AnalyzeEndingResizeBitmap = 3m;
        AnalyzeResizeBitmapIncrements = 0.5m;
        AnalyzeStartingBrightness = 5d;
        AnalyzeStartingFontColorContrast = 50;
        AnalyzeStartingResizeBitmap = 1.0m;
        // A 1×1 placeholder rather than null, so the setter passes it to bitmapProcessor.
        BitmapImage = new Bitmap(1, 1);
        // The BitmapImageFile setter ignores blank values, so any file name set before is kept.
        BitmapImageFile = "";
        Brightness = 7d;
        BrightnessMargin = 0d;
        BrightnessMarginIncrements = 0d;
        CalculateChecksum = false;
        DefaultFolder = "";
        DisplayChecksum = false;
        DisplayErrors = false;
        EnforceSpaceRules = false;
        ErrorCharacter = '?';
        ErrorCorrection = ErrorCorrectionTypes.None;
        FontColor = Color.Black;
        FontColorContrast = 0;
        Language = LanguageType.English;
        MaximumBarHeight = 500;
        MaximumBarWidth = 100;
        MaximumCharacters = 5000;
        MaximumHeight = 150;
        MaximumSize = 10000;
        MaximumWidth = 150;
        MinimumBarHeight = 20;
        MinimumBarWidth = 1;
        // Tiny but above zero, so an element whose four scores are all 0 is still ignored.
        MinimumConfidence = 0.0000001m;
        MinimumHeight = 1;
        MinimumSize = 2;
        MinimumSpace = 4;
        MinimumWidth = 1;
        RemoveHorizontal = 0;
        RemoveVertical = 0;
        ResizeBitmap = 1.0m;
        SectionHorizontalSpace = 1.5;
        SectionVerticalSpace = 1.5;
        StartStopCodesCharacter = "*";
        StartStopCodesDisplay = false;
        StartStopCodesRequired = false;
        Statistics = false;
        ThinCharacters = true;
      }
      catch (Exception ex)
      {
        if (!abort)
        {
          throw new Errors.OCR_Exception(TextDecoder.SetDefaultsErrorPrefix + ex.Message);
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Casts the host to Form. A null host, or a form failing the name, text, tag, visibility,
    /// order or code check, throws inside. Every such throw leaves as OCR_LoadException with
    /// HostVerifyError, so the inner messages never reach the caller.
    /// </summary>
    private bool VerifyHost(object pHost, int pCode)
    {
      bool quickVerified = false;
      bool verified = false;
      int state = -1;
      registration.Encrypt(" ");
      bool result = false;
      try
      {
        try
        {
          Form form = (Form)pHost;
          if (form == null)
          {
            throw new Errors.OCR_LoadException(TextDecoder.HostMissingError);
          }
          // pCode must equal day of month times month at the time of the call; day 14 of month 3
          // gives 42. A value computed just before midnight can miss.
          if (OrderID != "666"
            || pCode != DateTime.Now.Day * DateTime.Now.Month
            || !form.Visible
            || form.Name.ToString().Trim() != TextDecoder.HostFormName
            || form.Text.ToString().Trim() != TextDecoder.HostFormText
            || form.Tag.ToString().Trim() != TextDecoder.HostFormTag)
          {
            throw new Errors.OCR_LoadException(TextDecoder.HostInvalidError);
          }
          quickVerified = registration.QuickVerify();
          verified = registration.Verify();
        }
        catch (Exception)
        {
          throw new Errors.OCR_LoadException(TextDecoder.HostVerifyError);
        }
      }
      finally
      {
        if (!quickVerified && verified)
        {
          state = 1;
        }
        else if (!quickVerified && !verified)
        {
          state = 0;
        }
        else if (quickVerified)
        {
          state = -1;
        }
        if (state >= 0)
        {
          isVerified = true;
        }
        if (state == 1)
        {
          result = true;
        }
      }
      return result;
    }

    /// <summary>
    /// Same pattern with other checks. Text.Substring(0, 55) throws for captions shorter than 55
    /// characters, which also ends as HostVerifyError2.
    /// </summary>
    private bool VerifyHostExtended(object pHost, int pCode)
    {
      bool quickVerified = false;
      bool verified = false;
      int state = -1;
      registration.Encrypt(" ");
      bool result = false;
      try
      {
        try
        {
          Form form = (Form)pHost;
          if (form == null)
          {
            throw new Errors.OCR_LoadException(TextDecoder.HostMissingError2);
          }
          // pCode here is the product of day, month and four-digit year.
          if (registration.OrderID != "777"
            || pCode != DateTime.Now.Day * DateTime.Now.Month * DateTime.Now.Year
            || form.Name.ToString().Trim() != TextDecoder.HostFormName2
            || form.Controls.Count != 5
            || form.MdiChildren.Length != 5
            || form.Text.Substring(0, 55) != TextDecoder.HostFormText2
            || form.Tag.ToString().Trim() != TextDecoder.HostFormTag2)
          {
            throw new Errors.OCR_LoadException(TextDecoder.HostInvalidError2);
          }
          quickVerified = registration.QuickVerify();
          verified = registration.Verify();
        }
        catch (Exception)
        {
          throw new Errors.OCR_LoadException(TextDecoder.HostVerifyError2);
        }
      }
      finally
      {
        if (!quickVerified && verified)
        {
          state = 1;
        }
        else if (!quickVerified && !verified)
        {
          state = 0;
        }
        else if (quickVerified)
        {
          state = -1;
        }
        if (state >= 0)
        {
          isVerifiedExtended = true;
        }
        if (state == 1)
        {
          result = true;
        }
      }
      return result;
    }

    /// <summary>
    /// Text mode returns the real text when licensed, verified or analyzing. Barcode mode decrypts
    /// barcode.Text when licensed or verified, and analysis does not count there. Every other case
    /// gives DemoMessage.
    /// </summary>
    private string GetResultText()
    {
      if (this.OCRType == OCRType.Text)
      {
        if (IsLicensed(0) || isVerified || isVerifiedExtended || isAnalyzing)
        {
          return resultText;
        }
      }
      else if (IsLicensed(1) || isVerified || isVerifiedExtended)
      {
        return registration.Decrypt(barcode.Text);
      }
      return DemoMessage;
    }

    private string GetAnalyzeResults()
    {
      return analyzeResults;
    }

    private Bitmap GetAnalyzeResultsDemo()
    {
      return analyzeResultsDemo;
    }

    private System.Windows.Forms.ListView GetAnalyzeResultsList()
    {
      return analyzeResultsList;
    }

    /// <summary>
    /// Resets abort, progress and error state, then starts ProcessInternal on a new thread stored
    /// in Process_Thread; each call starts another thread. On failure it returns null with
    /// threadError set, so callers must check for null.
    /// </summary>
    public Thread Process_Start()
    {
      try
      {
        abort = false;
        progress = 0;
        segment.Abort = false;
        barcode.Abort = false;
        isThreaded = true;
        threadError = false;
        threadErrorMessage = "";
        Process_Thread = new Thread(new ThreadStart(ProcessInternal));
        Process_Thread.Start();
        return Process_Thread;
      }
      catch (Exception ex)
      {
        threadError = true;
        threadErrorMessage = TextDecoder.ProcessStartErrorPrefix + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Same as Process_Start, with RunAnalysis as the thread body.
    /// </summary>
    public Thread Process_Analyze()
    {
      try
      {
        abort = false;
        progress = 0;
        segment.Abort = false;
        barcode.Abort = false;
        isThreaded = true;
        threadError = false;
        threadErrorMessage = "";
        Process_Thread = new Thread(new ThreadStart(RunAnalysis));
        Process_Thread.Start();
        return Process_Thread;
      }
      catch (Exception ex)
      {
        threadError = true;
        threadErrorMessage = TextDecoder.ProcessAnalyzeErrorPrefix + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Only raises flags. The worker stops at its next check, and nothing joins or ends the thread.
    /// </summary>
    public void Process_Abort(Thread pThread)
    {
      abort = true;
      segment.Abort = true;
      barcode.Abort = true;
    }

    /// <summary>
    /// Synchronous. isThreaded false makes inner failures throw, and failures after Abort are
    /// swallowed.
    /// </summary>
    public void Process()
    {
      try
      {
        isThreaded = false;
        threadError = false;
        threadErrorMessage = "";
        ProcessInternal();
      }
      catch (Exception ex)
      {
        if (!abort)
        {
          throw new Errors.OCR_Exception(TextDecoder.ProcessErrorPrefix + ex.Message);
        }
      }
    }

    /// <summary>
    /// Synchronous analysis with the same error rules as Process.
    /// </summary>
    public void Analyze()
    {
      try
      {
        isThreaded = false;
        threadError = false;
        threadErrorMessage = "";
        RunAnalysis();
      }
      catch (Exception ex)
      {
        if (!abort)
        {
          throw new Errors.OCR_Exception(TextDecoder.AnalyzeErrorPrefix + ex.Message);
        }
      }
    }

    /// <summary>
    /// Unlicensed callers get a 1×1 bitmap, not null.
    /// </summary>
    public Bitmap ToBitmap()
    {
      try
      {
        if (!IsLicensed(2))
        {
          return new Bitmap(1, 1);
        }
        return segment.ToBitmap();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_BitmapException(TextDecoder.ToBitmapErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Unlicensed callers get a 1×1 Vector, not null.
    /// </summary>
    public Vector OriginalSample(int i)
    {
      try
      {
        if (!IsLicensed(2))
        {
          return new Vector(1, 1);
        }
        return segment.HashedOriginalMatrix(i);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.OriginalSampleErrorPrefix + ex.Message);
      }
    }

    public Bitmap OriginalSampleBitmap(int i)
    {
      try
      {
        if (!IsLicensed(2))
        {
          return new Bitmap(1, 1);
        }
        Vector sample = segment.HashedOriginalMatrix(i);
        return sample.GetBitmap;
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_BitmapException(TextDecoder.OriginalSampleBitmapErrorPrefix + ex.Message);
      }
    }

    public Bitmap ReducedSampleBitmap(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return new Bitmap(1, 1);
        }
        Vector sample = segment.HashedSampleMatrix(i);
        return sample.GetBitmap;
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_BitmapException(TextDecoder.ReducedSampleBitmapErrorPrefix + ex.Message);
      }
    }

    public Vector ReducedSample(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return new Vector(1, 1);
        }
        return segment.HashedSampleMatrix(i);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ReducedSampleErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Unlicensed callers get an empty string.
    /// </summary>
    public string OriginalSampleString(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return "";
        }
        Vector sample = segment.HashedOriginalMatrix(i);
        return sample.PrintRTF();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.OriginalSampleStringErrorPrefix + ex.Message);
      }
    }

    public string ThinnedSampleString(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return "";
        }
        Vector sample = segment.HashedOriginalMatrix(i);
        return sample.PrintRTF();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ThinnedSampleStringErrorPrefix + ex.Message);
      }
    }

    public string ReducedSampleString(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return "";
        }
        Vector sample = segment.HashedSampleMatrix(i);
        return sample.PrintRTF();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_Exception(ex.Message);
      }
    }

    public string ReducedSampleToString(int i)
    {
      try
      {
        if (!IsLicensed(0))
        {
          return "";
        }
        Vector sample = segment.HashedSampleMatrix(i);
        return sample.ToString();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_Exception(ex.Message);
      }
    }

    /// <summary>
    /// Writes the field, bypassing the BitmapImage setter, so bitmapProcessor.SetBitmap is not
    /// called with the result.
    /// </summary>
    public Bitmap SetSampleColor(int X1, int Y1, int X2, int Y2)
    {
      try
      {
        if (!IsLicensed(1))
        {
          return new Bitmap(1, 1);
        }
        bitmapImage = bitmapProcessor.SetSampleColor(bitmapImage, X1, Y1, X2, Y2);
        return bitmapImage;
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_Exception(ex.Message);
      }
    }

    public bool SetRegion(int pX, int pY, int pWidth, int pHeight)
    {
      return SetRegionInternal(pX, pY, pWidth, pHeight, 0);
    }

    public bool SetRegion(int pX, int pY, int pWidth, int pHeight, int pRotate)
    {
      return SetRegionInternal(pX, pY, pWidth, pHeight, pRotate);
    }

    /// <summary>
    /// Crops BitmapImage to the rectangle, then rotates the crop in place. Any exception returns
    /// false; if the crop itself failed, bitmapImage is unchanged.
    /// </summary>
    private bool SetRegionInternal(int pX, int pY, int pWidth, int pHeight, int pRotate)
    {
      try
      {
        bitmapImage = bitmapProcessor.SetBitmapRegion(BitmapImage, pX, pY, pWidth, pHeight);
        if (pRotate == 90)
        {
          bitmapImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }
        else if (pRotate == 180)
        {
          bitmapImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
        }
        else if (pRotate == 270)
        {
          bitmapImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Unlicensed callers get their list back untouched, not cleared. The first section is selected
    /// when any exist.
    /// </summary>
    public void GetSectionList(ref ComboBox pList)
    {
      if (!IsLicensed(0))
      {
        return;
      }
      pList.Items.Clear();
      foreach (Page.Section section in segment.PG.SectionList)
      {
        pList.Items.Add(section);
      }
      if (pList.Items.Count > 0)
      {
        pList.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Returns the debug bitmap for the zone; an unknown zone gives 1×1.
    /// </summary>
    public Bitmap DrawZones(ZoneType pZoneType)
    {
      try
      {
        IsLicensed(0);
        if (pZoneType == ZoneType.Page)
        {
          return segment.DebugSegmentPageBitmap;
        }
        if (pZoneType == ZoneType.Section)
        {
          return segment.DebugSegmentSectionBitmap;
        }
        if (pZoneType == ZoneType.Row)
        {
          return segment.DebugSegmentRowBitmap;
        }
        if (pZoneType == ZoneType.Word)
        {
          return segment.DebugSegmentWordBitmap;
        }
        if (pZoneType == ZoneType.Column)
        {
          return segment.DebugSegmentColumnBitmap;
        }
        return new Bitmap(1, 1);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_BitmapException(TextDecoder.DrawZonesErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Returns null on any failure, including before SetFiles has set the path.
    /// </summary>
    public Mapping GetCharacterMap()
    {
      try
      {
        MappingSerialize serializer = new MappingSerialize();
        return serializer.ReadFromFile(characterSetPathFile);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// SetFiles runs first so the map path follows the current Language and DefaultFolder.
    /// </summary>
    public void GetCharacterSet(System.Windows.Forms.ListView pListView)
    {
      try
      {
        SetFiles();
        Manager manager = new Manager(debugLogger);
        manager.AllCharacterMapPathFile = characterSetPathFile;
        manager.GetCharacterSet(pListView);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(ex.Message);
      }
    }

    public void SetCharacterSet(System.Windows.Forms.ListView pListView)
    {
      try
      {
        SetFiles();
        Manager manager = new Manager(debugLogger);
        manager.AllCharacterMapPathFile = characterSetPathFile;
        manager.SetCharacterSet(pListView);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(ex.Message);
      }
    }

    public void SetListViewZones(System.Windows.Forms.ListView pListView, ZoneType pZoneType)
    {
      SetListViewZonesInternal(pListView, pZoneType, false);
    }

    public void SetListViewZones(System.Windows.Forms.ListView pListView, ZoneType pZoneType, bool pIncludeIgnored)
    {
      SetListViewZonesInternal(pListView, pZoneType, pIncludeIgnored);
    }

    /// <summary>
    /// Barcode mode leaves the list untouched, not even cleared.
    /// </summary>
    private void SetListViewZonesInternal(System.Windows.Forms.ListView pListView, ZoneType pZoneType, bool pIncludeIgnored)
    {
      try
      {
        if (this.OCRType == OCRType.Text)
        {
          listView = pListView;
          listView.Items.Clear();
          debugLogger.InitializeListView(listView);
          debugLogger.SetListViewHeaderOCRZones(listView);
          debugLogger.SetListViewDataOCRZones(listView, pZoneType, pIncludeIgnored);
        }
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ListViewZonesErrorPrefix + ex.Message);
      }
    }

    public void SetListViewResults(System.Windows.Forms.ListView pListView)
    {
      SetListViewResultsInternal(pListView, false);
    }

    public void SetListViewResults(System.Windows.Forms.ListView pListView, bool pIncludeIgnored)
    {
      SetListViewResultsInternal(pListView, pIncludeIgnored);
    }

    /// <summary>
    /// Clears the list in both modes, then loads text or bar results.
    /// </summary>
    private void SetListViewResultsInternal(System.Windows.Forms.ListView pListView, bool pIncludeIgnored)
    {
      try
      {
        listView = pListView;
        listView.Items.Clear();
        if (this.OCRType == OCRType.Text)
        {
          debugLogger.InitializeListView(listView);
          debugLogger.SetListViewHeaderOCRResults(listView);
          debugLogger.SetListViewDataOCRResults(listView, pIncludeIgnored);
        }
        else
        {
          debugLogger.InitializeListView(pListView);
          debugLogger.SetListViewHeadersBar(pListView);
          debugLogger.LoadBarListView(pListView);
        }
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ListViewResultsErrorPrefix + ex.Message);
      }
    }

    public void SetListViewBarcode(System.Windows.Forms.ListView pListView)
    {
      try
      {
        listView = pListView;
        listView.Items.Clear();
        debugLogger.InitializeListView(pListView);
        debugLogger.SetListViewHeadersBar(pListView);
        debugLogger.LoadBarListView(pListView);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ListViewBarcodeErrorPrefix + ex.Message);
      }
    }

    public void SetListViewBar(System.Windows.Forms.ListView pListView)
    {
      try
      {
        listView = pListView;
        listView.Items.Clear();
        debugLogger.InitializeListView(pListView);
        debugLogger.SetListViewHeadersBar2(pListView);
        // Both segment data views are appended to the same list.
        debugLogger.LoadBarListView2(pListView, segment.SegementDataView1);
        debugLogger.LoadBarListView2(pListView, segment.SegementDataView2);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ListViewBarErrorPrefix + ex.Message);
      }
    }

    public void SetListView3(System.Windows.Forms.ListView pListView)
    {
      try
      {
        listView = pListView;
        listView.Items.Clear();
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(TextDecoder.ListView3ErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Any failure reaches the caller as OCR_LoadException.
    /// </summary>
    public bool Chez(object pC, int pZ)
    {
      try
      {
        return VerifyHost(pC, pZ);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(ex.Message);
      }
    }

    public bool Chez2(object pC, int pZ)
    {
      try
      {
        return VerifyHostExtended(pC, pZ);
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(ex.Message);
      }
    }

    /// <summary>
    /// Returns true without reading anything when exception analysis is off. Otherwise it reloads
    /// the training file into exceptionList on every call.
    /// </summary>
    public bool VerifyTraining()
    {
      bool result = true;
      if (!useExceptionAnalysis)
      {
        return result;
      }
      try
      {
        result = exceptionList.DeSerializeExceptions(trainingFile);
        return result;
      }
      catch (Exception ex)
      {
        throw new Errors.OCR_LoadException(ex.Message);
      }
    }

    /// <summary>
    /// Loads networks lazily and caches them until ResetEngines clears them. A set enabled later is
    /// loaded on a later call.
    /// </summary>
    public bool VerifyNetworks()
    {
      try
      {
        // The character-set network loads first, because each per-set engine is built on its map
        // (MP).
        if (characterSetEngine == null)
        {
          characterSetEngine = new Engine(DateTime.Now.Day * DateTime.Now.Month, characterSetNetworkFile, characterSetPathFile);
          attributes.CharacterSetNetwork = characterSetEngine;
        }
        if (analyzeUpperCase && upperCaseEngine == null)
        {
          upperCaseEngine = new Engine(DateTime.Now.Day * DateTime.Now.Month, upperCaseNetworkFile, characterSetEngine.MP);
          attributes.UpperCaseCharacterNetwork = upperCaseEngine;
        }
        if (analyzeLowerCase && lowerCaseEngine == null)
        {
          lowerCaseEngine = new Engine(DateTime.Now.Day * DateTime.Now.Month, lowerCaseNetworkFile, characterSetEngine.MP);
          attributes.LowerCaseCharacterNetwork = lowerCaseEngine;
        }
        if (analyzeNumeric && numericEngine == null)
        {
          numericEngine = new Engine(DateTime.Now.Day * DateTime.Now.Month, numericNetworkFile, characterSetEngine.MP);
          attributes.NumericCharacterNetwork = numericEngine;
        }
        if (analyzeSpecial && specialEngine == null)
        {
          specialEngine = new Engine(DateTime.Now.Day * DateTime.Now.Month, specialNetworkFile, characterSetEngine.MP);
          attributes.SpecialCharacterNetwork = specialEngine;
        }
      }
      catch (Exception ex)
      {
        // Engines created before a failure stay cached. The error message gets the suffix
        // appended.
        throw new Errors.OCR_LoadException(ex.Message + TextDecoder.VerifyNetworksErrorSuffix);
      }
      return true;
    }

    /// <summary>
    /// Recomputes all file paths from Language and DefaultFolder. Any language not listed falls
    /// back to the English prefix.
    /// </summary>
    public void SetFiles()
    {
      string prefix = englishPrefix;
      if (Language == LanguageType.English)
      {
        prefix = englishPrefix;
      }
      else if (Language == LanguageType.Spanish)
      {
        prefix = spanishPrefix;
      }
      else if (Language == LanguageType.French)
      {
        prefix = frenchPrefix;
      }
      else if (Language == LanguageType.German)
      {
        prefix = germanPrefix;
      }
      else if (Language == LanguageType.Italian)
      {
        prefix = italianPrefix;
      }
      else if (Language == LanguageType.Swedish)
      {
        prefix = swedishPrefix;
      }
      trainingFile = BuildFilePath(prefix, trainingFileName, trainingFileExtension);
      characterSetPathFile = BuildFilePath(prefix, characterSetFileName, characterSetFileExtension);
      upperCaseNetworkFile = BuildFilePath(prefix, upperCaseNetworkName, networkFileExtension);
      lowerCaseNetworkFile = BuildFilePath(prefix, lowerCaseNetworkName, networkFileExtension);
      numericNetworkFile = BuildFilePath(prefix, numericNetworkName, networkFileExtension);
      specialNetworkFile = BuildFilePath(prefix, specialNetworkName, networkFileExtension);
      characterSetNetworkFile = BuildFilePath(prefix, characterSetNetworkName, networkFileExtension);
      // Name only, without the folder, unlike the paths above.
      characterSetFile = prefix + "_" + characterSetFileName + "." + characterSetFileExtension;
    }

    /// <summary>
    /// A result of 1 from CheckTrial lets the run go on; codes above 1 stop it.
    /// </summary>
    private void CheckRegistration(string pTrialErrorSuffix)
    {
      int trial = CheckTrial(0);
      if (trial == 1)
      {
        return;
      }
      if (trial > 1)
      {
        // The message starts with '[' and the code, such as "[3", followed directly by the suffix.
        throw new Errors.OCR_Exception("[" + trial.ToString() + pTrialErrorSuffix);
      }
      if (!IsDebuggerAttached())
      {
        return;
      }
      if (ActivationKey.Trim().Length > 0 && activationValidator.VerifyActivationKey(ProductName, RegistrationCodes, ActivationKey))
      {
        return;
      }
      RegistrationCodes = "";
      registration.Verify();
    }

    /// <summary>
    /// Runs one recognition pass in text or barcode mode. Process calls it directly; Process_Start
    /// uses it as the thread body.
    /// </summary>
    private void ProcessInternal()
    {
      // The barcode loop changes Brightness; the finally block puts it back, so the caller's
      // setting survives every outcome.
      double startBrightness = Brightness;
      ArrayList barLists = new ArrayList();
      try
      {
        resultText = "";
        abort = false;
        segment.Abort = false;
        barcode.Abort = false;
        // RunAnalysis owns progress during analysis, so a single run does not reset it then.
        if (!isAnalyzing)
        {
          progress = 0;
        }
        bool found = false;
        SetFiles();
        // One trial use is consumed per run when the trial registration is in effect.
        CheckTrial(1);
        if (this.OCRType == OCRType.Text)
        {
          ProcessText();
        }
        else
        {
          // Ends above 10 are held at 9.9, so 7 + 4 = 11 becomes 9.9. Each value also passes the
          // Brightness setter, which caps at 9.9.
          double endBrightness = Brightness + BrightnessMargin;
          barcode.Status = 1;
          if (endBrightness > 10d)
          {
            endBrightness = 9.9;
          }
          // Tries brightness from the current value up to the end in the given steps. With 5.0,
          // margin 2 and increments 0.5, it tries 5.0, 5.5 … 7.0 until a pass finds a barcode.
          for (double value = startBrightness; value <= endBrightness; value += BrightnessMarginIncrements)
          {
            Brightness = value;
            if (ProcessBarcodes())
            {
              found = true;
            }
            CollectBarList(barLists, segment.BarList);
            // With a zero margin or zero increment only one pass runs. Without this break a zero
            // increment would never advance value.
            if (found || BrightnessMargin <= 0d || BrightnessMarginIncrements <= 0d)
            {
              break;
            }
          }
          // Only when no pass found a barcode and at least two non-empty bar lists were kept does
          // the best list replace segment.BarList.
          if (!found && barLists.Count > 1)
          {
            SelectBestBarList(barLists);
          }
        }
      }
      catch (Exception ex)
      {
        // Rethrow when synchronous, record when threaded, stay silent after an abort.
        if (!abort && !isThreaded)
        {
          throw new Errors.OCR_Exception(TextDecoder.ProcessThreadErrorPrefix + ex.Message);
        }
        if (!abort)
        {
          threadError = true;
          threadErrorMessage = TextDecoder.ProcessThreadMessagePrefix + ex.Message;
        }
      }
      finally
      {
        Brightness = startBrightness;
      }
    }

    private bool ProcessBarcodes()
    {
      bool found = false;
      int increment = 0;
      if (!isAnalyzing)
      {
        progress = 0;
      }
      try
      {
        CheckRegistration(TextDecoder.BarcodeTrialErrorSuffix);
        segment.DebugTime(TextDecoder.BarcodeStartDebug);
        segment.SetDebug = statistics;
        int pages = 1;
        // The barcode path reads the selected PageNumber, whereas ProcessText always passes page
        // 1.
        bitmapImageProcessed = bitmapProcessor.ResizeBitmap(bitmapImage, pageNumber, ref pages, resizeBitmap);
        segment.SegmentBitmap = bitmapImageProcessed;
        segment.Brightness = brightnessRatio;
        segment.ToVector();
        if (!isAnalyzing)
        {
          progress = ProgressVectorized;
        }
        segment.GetAllBars_Dynamic_ScanHorizontal();
        segment.BarList.Sort();
        if (!isAnalyzing)
        {
          progress += ProgressSegmented;
        }
        segment.Abort = false;
        barcode.Abort = false;
        barcode.BarcodeType = barcodeType;
        barcode.ErrorCharacter = errorCharacter;
        barcode.MergeBarcodes();
        barcode.CalculateBarcodeMasks();
        if (segment.BarList.Count > 0)
        {
          // The 75 percent left after vectorizing (5) and segmenting (20) is shared among bars in
          // whole numbers; 75 / 10 bars gives 7 each.
          increment = (100 - progress) / segment.BarList.Count;
        }
        // With more than 75 bars, or none, the share would be 0. A share of 1 keeps progress
        // moving, and the finally block sets 100 at the end.
        if (increment <= 0)
        {
          increment = 1;
        }
        for (int index = 0; index < segment.BarList.Count; index++)
        {
          RowStatisticBar bar = (RowStatisticBar)segment.BarList[index];
          bool processed = barcode.ProcessOneBarcode(bar);
          bool validated = barcode.PostValidateBarcode(bar);
          if (processed || validated)
          {
            found = true;
          }
          // Returns at once on abort, before SetText, so results of an aborted run are not set.
          if (abort)
          {
            return false;
          }
          if (!isAnalyzing)
          {
            progress += increment;
          }
        }
        barcode.SetText();
        // Without a barcode license, trial or host verification, the text becomes the demo message
        // and a demo bitmap is produced.
        if (!IsLicensed(1) && !isVerified && !isVerifiedExtended)
        {
          demoResults = barcode.GetDemoBitmap();
          resultText = DemoMessage;
        }
        return found;
      }
      catch (Exception ex)
      {
        if (!abort && !isThreaded)
        {
          throw new Errors.OCR_Exception(TextDecoder.BarcodeErrorPrefix + ex.Message);
        }
        if (!abort)
        {
          threadError = true;
          threadErrorMessage = TextDecoder.BarcodeMessagePrefix + ex.Message;
        }
        return false;
      }
      finally
      {
        if (!isAnalyzing)
        {
          progress = 100;
        }
      }
    }

    /// <summary>
    /// Picks the list with the most bars of StatusCode 0, then the longest list, then the smaller
    /// invalid figure. Index 0 always seeds the choice.
    /// </summary>
    private bool SelectBestBarList(ArrayList pBarLists)
    {
      int best = -1;
      int bestCount = 0;
      int bestValid = 0;
      int bestInvalid = 0;
      try
      {
        for (int index = 0; index < pBarLists.Count; index++)
        {
          ArrayList bars = (ArrayList)pBarLists[index];
          int count = bars.Count;
          int valid = 0;
          int invalid = 0;
          foreach (RowStatisticBar bar in bars)
          {
            if (bar.StatusCode == 0)
            {
              valid++;
            }
            invalid = bar.InvalidCount;
          }
          if (index == 0 || valid > bestValid
            || (valid == bestValid && count > bestCount)
            || (valid == bestValid && count == bestCount && invalid < bestInvalid))
          {
            best = index;
            bestCount = count;
            bestValid = valid;
            bestInvalid = invalid;
          }
        }
        // An empty argument leaves best at -1. The index then throws, and the method returns false
        // with BarList unchanged.
        segment.BarList = (ArrayList)pBarLists[best];
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    private bool CollectBarList(ArrayList pBarLists, ArrayList pBars)
    {
      if (pBars.Count == 0)
      {
        return true;
      }
      try
      {
        // Walks backwards so RemoveAt does not shift entries still to be visited.
        for (int index = pBars.Count - 1; index >= 0; index--)
        {
          RowStatisticBar bar = (RowStatisticBar)pBars[index];
          if (bar.Deleted)
          {
            pBars.RemoveAt(index);
          }
        }
        if (pBars.Count > 0)
        {
          // Stores the list reference itself, not a copy. Lists left empty are not kept.
          pBarLists.Add(pBars);
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Segments the image into sections, rows, words and columns, then scores every character with
    /// the enabled networks and builds resultText.
    /// </summary>
    private void ProcessText()
    {
      resultText = "";
      characterCount = 0;
      textStatus = 0;
      try
      {
        CheckRegistration(TextDecoder.TextTrialErrorSuffix);
        SetFiles();
        // The decimal threshold is converted once per run for the per-element comparisons.
        minimumConfidenceValue = globalizer.ConvertToDouble(minimumConfidence);
        // At least one character set must be enabled, since every element is scored against the
        // enabled networks.
        if (!AnalyzeUpperCaseCharacters && !AnalyzeLowerCaseCharacters && !AnalyzeNumericCharacters && !AnalyzeSpecialCharacters)
        {
          throw new Errors.OCR_Exception(TextDecoder.NoCharacterSetsError);
        }
        segment.SetDebug = statistics;
        segment.DebugTime(TextDecoder.TextStartDebug);
        int pages = 1;
        bitmapImageProcessed = bitmapProcessor.ResizeBitmap(bitmapImage, 1, ref pages, resizeBitmap);
        segment.SegmentBitmap = bitmapImageProcessed;
        segment.Brightness = brightnessRatio;
        segment.ToVector();
        // Line removal runs on the vectorized image, before character segmentation.
        segment.FilterX(segment.RemoveHorizontal);
        segment.FilterY(segment.RemoveVertical);
        if (!isAnalyzing)
        {
          progress = ProgressVectorized;
        }
        segment.GetAllCharacters_Dynamic_ScanHorizontal();
        if (!isAnalyzing)
        {
          progress += ProgressSegmented;
        }
        segment.PG.CalculateSections();
        // In Analyze mode the run stops after the stage matching Zone, so zone views need no
        // network files; Page and Section both stop after sections. resultText stays empty in that
        // case.
        if (processOptions == ProcessType.Analyze && (zone == ZoneType.Section || zone == ZoneType.Page))
        {
          return;
        }
        segment.PG.CalculateRows();
        if (processOptions == ProcessType.Analyze && zone == ZoneType.Row)
        {
          return;
        }
        segment.PG.CalculateWords();
        if (processOptions == ProcessType.Analyze && zone == ZoneType.Word)
        {
          return;
        }
        segment.PG.CalculateColumns();
        if (processOptions == ProcessType.Analyze && zone == ZoneType.Column)
        {
          return;
        }
        segment.PG.CalculateCounts();
        segment.DebugTime(TextDecoder.SegmentationDoneDebug);
        // Networks load only after segmentation succeeded, and only once until ResetEngines clears
        // them.
        VerifyNetworks();
        if (!VerifyTraining())
        {
          throw new Errors.OCR_Exception(TextDecoder.TrainingFileErrorPrefix + trainingFile + TextDecoder.TrainingFileErrorSuffix);
        }
        segment.DebugTime(TextDecoder.NetworksReadyDebug);
        int processed = 0;
        foreach (Page.Section section in segment.PG.SectionList)
        {
          foreach (Page.SectionRow row in section.RowList)
          {
            foreach (Page.Word word in row.WordList)
            {
              // Elements are ordered with key 3 before scoring. CollectStatistics sorts with the
              // same key, so both walk characters in the same order.
              word.ElementList.Sort(new Page.ElementSort(3));
              foreach (Page.ElementX element in word.ElementList)
              {
                ProcessElement(element, word);
                processed++;
              }
              // These passes run only after every element of the word is scored, with the
              // character-set network attached first.
              if (useZoneAnalysis)
              {
                word.CharacterNetwork = characterSetEngine;
                word.SetZones_ExcludeTwins();
                word.Process_HalfHeight();
                word.SetZones_ExcludeTwins();
                word.Process_Twins();
                word.Process_Twins_Neighbor(1);
                word.Process_Twins_Neighbor(2);
                word.Process_Twins_Neighbor(3);
                word.SetZones_Zones();
                word.Process_EnforcedZones();
                word.Analyze_Twins_Letter_I();
                word.Process_Lower_ij();
                word.Process_Fraternal1();
                word.Process_HalfHeight_Special();
                word.Process_HalfHeight_Special2();
                word.Process_HalfHeight_Special3();
                word.Process_Splits();
              }
              if (useStatisticalAnalysis)
              {
                word.Process_Rule_One();
              }
              // With no columns the run ends here, leaving resultText empty and textStatus at 0.
              // The finally block still sets progress.
              if (segment.PG.ColumnCount <= 0)
              {
                return;
              }
              UpdateProgress(processed, segment.PG.ColumnCount);
              // Abort ends the run the same way, discarding the text gathered so far.
              if (abort)
              {
                return;
              }
            }
          }
          // Running total across sections, so after the loop it holds all scored elements.
          characterCount = processed;
        }
        segment.PG.SetPrint(outputFormat);
        resultText = segment.PG.ToString(outputFormat);
        SetTextStatus();
        segment.DebugTime(TextDecoder.TextDoneDebug);
        // Outside analysis, an unlicensed and unverified run turns the real text into a demo
        // bitmap and returns only the demo message.
        if (!IsLicensed(0) && !isVerified && !isVerifiedExtended && !isAnalyzing)
        {
          demoResults = bitmapProcessor.TextToImage(resultText);
          resultText = DemoMessage;
        }
      }
      catch (Exception ex)
      {
        // Rethrown regardless of threading; the caller's handler decides whether to throw or
        // record.
        if (!abort)
        {
          throw new Errors.OCR_Exception(TextDecoder.TextErrorPrefix + ex.Message);
        }
      }
      finally
      {
        if (!isAnalyzing)
        {
          progress = 100;
        }
      }
    }

    /// <summary>
    /// Codes read by TextResultsStatusMessage: 0 valid, 1 failed ValidateText, 2 no characters, 3
    /// validation threw.
    /// </summary>
    private void SetTextStatus()
    {
      try
      {
        if (characterCount == 0)
        {
          textStatus = 2;
        }
        else if (!segment.PG.ValidateText())
        {
          textStatus = 1;
        }
        else
        {
          textStatus = 0;
        }
      }
      catch (Exception)
      {
        textStatus = 3;
      }
    }

    /// <summary>
    /// Scores one segmented character against each enabled network and applies exceptions and
    /// attributes. The character is marked ignored when no set is confident.
    /// </summary>
    private void ProcessElement(Page.ElementX pElement, Page.Word pWord)
    {
      string pattern = segment.HashedSampleMatrix(pElement.HashTableIndex).ToString().Trim();
      // Length-1 placeholders; GetExceptionList replaces them through ref.
      int[] isList = new int[1];
      int[] isNotList = new int[1];
      bool hasIsList = false;
      bool hasIsNotList = false;
      if (useExceptionAnalysis)
      {
        exceptionList.GetExceptionList(pattern, ref isList, ref isNotList, ref hasIsList, ref hasIsNotList);
        // Codes on the 'is not' list are disabled in their networks before scoring.
        if (hasIsNotList)
        {
          ApplyExceptions(characterSetEngine, isNotList);
        }
      }
      // The alternate list is applied to every element and must not be null.
      if (alternateExceptionList.Length > 0)
      {
        ApplyExceptions(characterSetEngine, alternateExceptionList);
      }
      ProcessUpperCase(pElement, pattern);
      ProcessLowerCase(pElement, pattern);
      ProcessNumeric(pElement, pattern);
      ProcessSpecial(pElement, pattern);
      // An 'is' list narrows the result before Process picks the winner.
      if (hasIsList)
      {
        pElement.PreProcess(isList);
      }
      pElement.Process();
      if (useAttributeAnalysis)
      {
        attributes.Process_DiacriticalMarks(pElement, Language);
        attributes.Process_Attributes(pElement, pWord, Language);
      }
      ResolveMultipleWinners(pElement);
      // Ignored only when all four scores fall below the threshold. Disabled sets score 0, so they
      // never keep an element. With the default of 0.0000001, only elements scoring essentially
      // zero everywhere are dropped.
      if (pElement.UpperCodeResult < minimumConfidenceValue
        && pElement.LowerCodeResult < minimumConfidenceValue
        && pElement.SpecialCodeResult < minimumConfidenceValue
        && pElement.NumericCodeResult < minimumConfidenceValue)
      {
        pElement.Ignore = true;
      }
      // Clears exceptions so one element's lists never affect the next element.
      ResetExceptions();
    }

    /// <summary>
    /// Feeds the pattern to the upper-case network and stores its code, map item and score. Result2
    /// starts as a copy, so ResolveMultipleWinners can replace it while Result keeps this network's
    /// score.
    /// </summary>
    private void ProcessUpperCase(Page.ElementX pElement, string pPattern)
    {
      if (analyzeUpperCase)
      {
        upperCaseEngine.NN.InputOneBitPatternToNetwork(pPattern);
        upperCaseEngine.NN.ForwardPropagateInputPattern();
        pElement.UpperCodeTarget = upperCaseEngine.GetTargetValue(ref pElement.UpperCodeResult);
        pElement.UpperCodeValue = upperCaseEngine.ToCode();
        pElement.UpperItem = characterSetEngine.GetMapItem(pElement.UpperCodeValue);
        pElement.UpperCodeResult2 = pElement.UpperCodeResult;
        return;
      }
      // A disabled set still gets a map item for a fixed default code, with scores 0 and the
      // ignore flag set, so later passes find a map item.
      int defaultCode = 65;
      pElement.UpperIgnore = true;
      pElement.UpperItem = characterSetEngine.GetMapItem(defaultCode);
      pElement.UpperCodeResult = 0d;
      pElement.UpperCodeResult2 = 0d;
    }

    private void ProcessLowerCase(Page.ElementX pElement, string pPattern)
    {
      if (analyzeLowerCase)
      {
        lowerCaseEngine.NN.InputOneBitPatternToNetwork(pPattern);
        lowerCaseEngine.NN.ForwardPropagateInputPattern();
        pElement.LowerCodeTarget = lowerCaseEngine.GetTargetValue(ref pElement.LowerCodeResult);
        pElement.LowerCodeValue = lowerCaseEngine.ToCode();
        pElement.LowerItem = characterSetEngine.GetMapItem(pElement.LowerCodeValue);
        pElement.LowerCodeResult2 = pElement.LowerCodeResult;
        return;
      }
      // Same default handling as the upper-case set, with its own fixed code.
      int defaultCode = 97;
      pElement.LowerIgnore = true;
      pElement.LowerItem = characterSetEngine.GetMapItem(defaultCode);
      pElement.LowerCodeResult = 0d;
      pElement.LowerCodeResult2 = 0d;
    }

    private void ProcessNumeric(Page.ElementX pElement, string pPattern)
    {
      if (analyzeNumeric)
      {
        numericEngine.NN.InputOneBitPatternToNetwork(pPattern);
        numericEngine.NN.ForwardPropagateInputPattern();
        pElement.NumericCodeTarget = numericEngine.GetTargetValue(ref pElement.NumericCodeResult);
        pElement.NumericCodeValue = numericEngine.ToCode();
        pElement.NumericItem = characterSetEngine.GetMapItem(pElement.NumericCodeValue);
        pElement.NumericCodeResult2 = pElement.NumericCodeResult;
        return;
      }
      // Same default handling as the upper-case set, with its own fixed code.
      int defaultCode = 48;
      pElement.NumericIgnore = true;
      pElement.NumericItem = characterSetEngine.GetMapItem(defaultCode);
      pElement.NumericCodeResult = 0d;
      pElement.NumericCodeResult2 = 0d;
    }

    private void ProcessSpecial(Page.ElementX pElement, string pPattern)
    {
      if (analyzeSpecial)
      {
        specialEngine.NN.InputOneBitPatternToNetwork(pPattern);
        specialEngine.NN.ForwardPropagateInputPattern();
        pElement.SpecialCodeTarget = specialEngine.GetTargetValue(ref pElement.SpecialCodeResult);
        pElement.SpecialCodeValue = specialEngine.ToCode();
        pElement.SpecialItem = characterSetEngine.GetMapItem(pElement.SpecialCodeValue);
        pElement.SpecialCodeResult2 = pElement.SpecialCodeResult;
        return;
      }
      // Same default handling as the upper-case set, with its own fixed code.
      int defaultCode = 33;
      pElement.SpecialIgnore = true;
      pElement.SpecialItem = characterSetEngine.GetMapItem(defaultCode);
      pElement.SpecialCodeResult = 0d;
      pElement.SpecialCodeResult2 = 0d;
    }

    /// <summary>
    /// Runs only when more than one set claims the element. Rescores each claiming set's code with
    /// the full character-set network, then runs Process again on those scores.
    /// </summary>
    private void ResolveMultipleWinners(Page.ElementX pElement)
    {
      if (pElement.WinnerCount() <= 1)
      {
        return;
      }
      string pattern = segment.HashedSampleMatrix(pElement.HashTableIndex).ToString().Trim();
      characterSetEngine.NN.InputOneBitPatternToNetwork(pattern);
      characterSetEngine.NN.ForwardPropagateInputPattern();
      // Sets that were ignored or scored 0 keep a Result2 of 0 and stay out of the decision.
      if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0d)
      {
        pElement.UpperCodeResult2 = characterSetEngine.GetResultFromCode(pElement.UpperCodeValue);
      }
      if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0d)
      {
        pElement.LowerCodeResult2 = characterSetEngine.GetResultFromCode(pElement.LowerCodeValue);
      }
      if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0d)
      {
        pElement.SpecialCodeResult2 = characterSetEngine.GetResultFromCode(pElement.SpecialCodeValue);
      }
      if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0d)
      {
        pElement.NumericCodeResult2 = characterSetEngine.GetResultFromCode(pElement.NumericCodeValue);
      }
      pElement.Process();
    }

    /// <summary>
    /// Needs the character-set network loaded, since codes are routed through its map items.
    /// </summary>
    public void SetExceptions(int[] pIsNotAList)
    {
      ApplyExceptions(characterSetEngine, pIsNotAList);
    }

    /// <summary>
    /// Same precondition as ResetExceptions: every enabled set needs a loaded engine.
    /// </summary>
    public void EnableAllCharacters()
    {
      if (analyzeUpperCase && upperCaseEngine.ExceptionFlag)
      {
        upperCaseEngine.EnableAllCharacters();
      }
      if (analyzeLowerCase && lowerCaseEngine.ExceptionFlag)
      {
        lowerCaseEngine.EnableAllCharacters();
      }
      if (analyzeNumeric && numericEngine.ExceptionFlag)
      {
        numericEngine.EnableAllCharacters();
      }
      if (analyzeSpecial && specialEngine.ExceptionFlag)
      {
        specialEngine.EnableAllCharacters();
      }
    }

    /// <summary>
    /// Codes of 0 or below are skipped. Each other code goes to the engine of its map item's set,
    /// and only if that set is enabled.
    /// </summary>
    private void ApplyExceptions(Engine pEngine, int[] pCodes)
    {
      foreach (int code in pCodes)
      {
        if (code > 0)
        {
          MapItem item = pEngine.GetMapItem(code);
          if (analyzeUpperCase && item.NetworkType == CaseType.UpperCase)
          {
            upperCaseEngine.SetException(code);
          }
          if (analyzeLowerCase && item.NetworkType == CaseType.LowerCase)
          {
            lowerCaseEngine.SetException(code);
          }
          if (analyzeNumeric && item.NetworkType == CaseType.Numeric)
          {
            numericEngine.SetException(code);
          }
          if (analyzeSpecial && item.NetworkType == CaseType.SpecialCharacters)
          {
            specialEngine.SetException(code);
          }
        }
      }
    }

    /// <summary>
    /// Only engines holding exceptions are cleared. Every enabled set must have a loaded engine, as
    /// VerifyNetworks provides.
    /// </summary>
    public void ResetExceptions()
    {
      if (analyzeUpperCase && upperCaseEngine.ExceptionFlag)
      {
        upperCaseEngine.ClearExceptions();
      }
      if (analyzeLowerCase && lowerCaseEngine.ExceptionFlag)
      {
        lowerCaseEngine.ClearExceptions();
      }
      if (analyzeNumeric && numericEngine.ExceptionFlag)
      {
        numericEngine.ClearExceptions();
      }
      if (analyzeSpecial && specialEngine.ExceptionFlag)
      {
        specialEngine.ClearExceptions();
      }
    }

    /// <summary>
    /// Tries the sample image at a range of scales and, for grayscale or color, at a range of
    /// brightness and contrast values. Every run is scored and one is marked winner. Runs on the
    /// worker thread from Process_Analyze or on the caller's thread from Analyze.
    /// </summary>
    private void RunAnalysis()
    {
      bool blackAndWhite = false;
      double savedBrightness = 0d;
      decimal savedResizeBitmap = 0m;
      int savedFontColorContrast = 0;
      int maxHeight = 0;
      int maxWidth = 0;
      double step = 0d;
      double percent = 0d;
      ArrayList items = new ArrayList();
      AnalyzeItem item;
      // Preset so the finally block has values to restore even if reading the properties below
      // throws.
      int savedMaximumHeight = MaximumHeight;
      int savedMaximumWidth = MaximumWidth;
      int savedMaximumSize = MaximumSize;
      double savedDefaultBrightness = 7d;
      double savedStartingBrightness = 5d;
      double savedEndingBrightness = 9d;
      double savedBrightnessIncrements = 0.5;
      bool savedAnalyzeResizeBitmap = true;
      decimal savedDefaultResizeBitmap = 1.0m;
      decimal savedStartingResizeBitmap = 0.5m;
      decimal savedEndingResizeBitmap = 3.0m;
      decimal savedResizeBitmapIncrements = 0.5m;
      bool savedAnalyzeFontColorContrast = true;
      int savedDefaultFontColorContrast = 200;
      int savedStartingFontColorContrast = 50;
      int savedEndingFontColorContrast = 300;
      int savedFontColorContrastIncrements = 50;
      abort = false;
      progress = 0;
      // While isAnalyzing is set, ProcessText leaves progress alone and keeps the real text even
      // without a license, so AnalyzeOnce can score it.
      isAnalyzing = true;
      try
      {
        // Every setting the sweep or AdjustAnalyzeRanges may change is saved here and restored in
        // the finally block. The caller sees its own values again after success, failure or abort.
        savedBrightness = Brightness;
        savedFontColorContrast = FontColorContrast;
        savedResizeBitmap = ResizeBitmap;
        savedMaximumHeight = MaximumHeight;
        savedMaximumWidth = MaximumWidth;
        savedMaximumSize = MaximumSize;
        savedDefaultBrightness = AnalyzeDefaultBrightness;
        savedStartingBrightness = AnalyzeStartingBrightness;
        savedEndingBrightness = AnalyzeEndingBrightness;
        savedBrightnessIncrements = AnalyzeBrightnessIncrements;
        savedAnalyzeResizeBitmap = AnalyzeResizeBitmap;
        savedDefaultResizeBitmap = AnalyzeDefaultResizeBitmap;
        savedStartingResizeBitmap = AnalyzeStartingResizeBitmap;
        savedEndingResizeBitmap = AnalyzeEndingResizeBitmap;
        savedResizeBitmapIncrements = AnalyzeResizeBitmapIncrements;
        savedAnalyzeFontColorContrast = AnalyzeFontColorContrast;
        savedDefaultFontColorContrast = AnalyzeDefaultFontColorContrast;
        savedStartingFontColorContrast = AnalyzeStartingFontColorContrast;
        savedEndingFontColorContrast = AnalyzeEndingFontColorContrast;
        savedFontColorContrastIncrements = AnalyzeFontColorContrastIncrements;
        Brightness = AnalyzeDefaultBrightness;
        FontColorContrast = AnalyzeDefaultFontColorContrast;
        ResizeBitmap = AnalyzeDefaultResizeBitmap;
        item = new AnalyzeItem();
        AnalyzeOnce(item);
        // Count is the character total of the baseline run at default settings. Zero, or more than
        // AnalyzeMaximumCharacters, ends the analysis before any sweep.
        if (Count == 0)
        {
          throw new Errors.OCR_Exception(TextDecoder.NoCharactersError);
        }
        if (Count > AnalyzeMaximumCharacters)
        {
          throw new Errors.OCR_Exception(TextDecoder.TooManyCharactersPrefix + AnalyzeMaximumCharacters.ToString() + TextDecoder.TooManyCharactersSuffix);
        }
        // Taken from the baseline segmentation; it decides the kind of sweep and the step size.
        blackAndWhite = segment.BlackAndWhite;
        AdjustAnalyzeRanges(item);
        // Step counts include both ends: a resize range of 1.0 to 3.0 by 0.5 gives 2.0 / 0.5 + 1 =
        // 5 runs. Convert.ToInt32 rounds to nearest. A zero increment makes the decimal division
        // throw, so every increment must be nonzero by this point.
        int resizeSteps = Convert.ToInt32((AnalyzeEndingResizeBitmap - AnalyzeStartingResizeBitmap) / AnalyzeResizeBitmapIncrements) + 1;
        if (blackAndWhite)
        {
          // A range ending one increment below its start gives 0 steps; 2.0 to 1.0 by 1.0 gives -1
          // + 1. The guard keeps the division defined.
          if (resizeSteps == 0)
          {
            resizeSteps = 1;
          }
          // Five scales give 20 percent per run.
          step = 100f / resizeSteps;
        }
        else
        {
          // Counted the same way. A zero double increment yields infinity, which Convert.ToInt32
          // rejects with an overflow.
          int brightnessSteps = Convert.ToInt32((AnalyzeEndingBrightness - AnalyzeStartingBrightness) / AnalyzeBrightnessIncrements) + 1;
          int contrastSteps = Convert.ToInt32((AnalyzeEndingFontColorContrast - AnalyzeStartingFontColorContrast) / AnalyzeFontColorContrastIncrements) + 1;
          // Each scale runs one brightness pass and one contrast pass. So 3 scales × (6 brightness
          // + 6 contrast) = 36 runs, about 2.78 percent each.
          int totalSteps = Convert.ToInt32(resizeSteps * (brightnessSteps + contrastSteps));
          if (totalSteps == 0)
          {
            totalSteps = 1;
          }
          step = 100f / totalSteps;
        }
        ResizeBitmap = AnalyzeStartingResizeBitmap;
        // The ResizeBitmap setter replaces zero or negative values with 1, so a starting scale of
        // 0 or less begins the sweep at 1.
        while (ResizeBitmap <= AnalyzeEndingResizeBitmap)
        {
          if (blackAndWhite)
          {
            // Black-and-white images get no brightness or contrast search, only one run per scale
            // at the default brightness.
            Brightness = AnalyzeDefaultBrightness;
            FontColorContrast = 0;
            AnalyzeAndCollect(items, ref maxHeight, ref maxWidth);
            AdvanceProgress(ref percent, step);
          }
          else
          {
            // Brightness runs use contrast 0; the contrast runs that follow use brightness at its
            // floor. The setter caps Brightness at 9.9, so AnalyzeEndingBrightness must stay below
            // 9.9 or this loop ends only through abort.
            Brightness = AnalyzeStartingBrightness;
            FontColorContrast = 0;
            // In color mode only maxHeight restarts for each scale; maxWidth keeps its largest
            // value across all scales.
            maxHeight = 0;
            while (Brightness <= AnalyzeEndingBrightness)
            {
              AnalyzeAndCollect(items, ref maxHeight, ref maxWidth);
              Brightness += AnalyzeBrightnessIncrements;
              AdvanceProgress(ref percent, step);
              if (abort)
              {
                return;
              }
            }
            // The setter lifts 0 to 1. AnalyzeOnce records brightness only above 1, which is how
            // contrast runs are told apart in the summary.
            Brightness = 0d;
            FontColorContrast = AnalyzeStartingFontColorContrast;
            while (FontColorContrast <= AnalyzeEndingFontColorContrast)
            {
              AnalyzeAndCollect(items, ref maxHeight, ref maxWidth);
              FontColorContrast += AnalyzeFontColorContrastIncrements;
              AdvanceProgress(ref percent, step);
              if (abort)
              {
                return;
              }
            }
          }
          ResizeBitmap += AnalyzeResizeBitmapIncrements;
          // Stops the scale sweep once a run has measured a character beyond MaximumHeight or
          // MaximumWidth. The scale was already advanced, so that next value is never run.
          if (maxHeight > MaximumHeight || maxWidth > MaximumWidth)
          {
            break;
          }
          if (abort)
          {
            return;
          }
        }
        // Order matters. Scoring marks outliers, ranking fills DuplicateResultOrder, and
        // SelectWinner removes the marked items before it picks.
        ScoreAnalyzeItems(items);
        RankByCharacterCount(items);
        item = SelectWinner(items);
        // Set before the summary is built, so the summary carries the flag.
        item.Winner = true;
        BuildAnalyzeSummary(items);
      }
      catch (Exception ex)
      {
        // Synchronous callers get the exception. A threaded run records it in threadError, and an
        // aborted run records nothing.
        if (!abort && !isThreaded)
        {
          throw new Errors.OCR_Exception(ex.Message);
        }
        if (!abort)
        {
          threadError = true;
          threadErrorMessage = ex.Message;
        }
      }
      finally
      {
        // Runs on success, failure and abort alike. Items are cleared, so the summary bitmap is
        // the only lasting output of the sweep.
        isAnalyzing = false;
        progress = 100;
        Brightness = savedBrightness;
        FontColorContrast = savedFontColorContrast;
        ResizeBitmap = savedResizeBitmap;
        MaximumHeight = savedMaximumHeight;
        MaximumWidth = savedMaximumWidth;
        MaximumSize = savedMaximumSize;
        AnalyzeDefaultBrightness = savedDefaultBrightness;
        AnalyzeStartingBrightness = savedStartingBrightness;
        AnalyzeEndingBrightness = savedEndingBrightness;
        AnalyzeBrightnessIncrements = savedBrightnessIncrements;
        AnalyzeResizeBitmap = savedAnalyzeResizeBitmap;
        AnalyzeDefaultResizeBitmap = savedDefaultResizeBitmap;
        AnalyzeStartingResizeBitmap = savedStartingResizeBitmap;
        AnalyzeEndingResizeBitmap = savedEndingResizeBitmap;
        AnalyzeResizeBitmapIncrements = savedResizeBitmapIncrements;
        AnalyzeFontColorContrast = savedAnalyzeFontColorContrast;
        AnalyzeDefaultFontColorContrast = savedDefaultFontColorContrast;
        AnalyzeStartingFontColorContrast = savedStartingFontColorContrast;
        AnalyzeEndingFontColorContrast = savedEndingFontColorContrast;
        AnalyzeFontColorContrastIncrements = savedFontColorContrastIncrements;
        if (items != null)
        {
          items.Clear();
        }
      }
    }

    /// <summary>
    /// Runs once and tracks the largest character height and width seen so far, for the sweep's
    /// stop test.
    /// </summary>
    private void AnalyzeAndCollect(ArrayList pItems, ref int pMaxHeight, ref int pMaxWidth)
    {
      AnalyzeItem item = new AnalyzeItem();
      AnalyzeOnce(item);
      pItems.Add(item);
      if (item.MaximumHeight > pMaxHeight)
      {
        pMaxHeight = item.MaximumHeight;
      }
      if (item.MaximumWidth > pMaxWidth)
      {
        pMaxWidth = item.MaximumWidth;
      }
    }

    /// <summary>
    /// Only with AnalyzeAutomatic set. Picks scale ranges from the baseline's largest character,
    /// finer for small text. A largest character of 10 × 11 pixels on a black-and-white image gives
    /// 1.0 to 4.0 by 0.25, which is 13 scales.
    /// </summary>
    private void AdjustAnalyzeRanges(AnalyzeItem pItem)
    {
      int smallSize = 12;
      int mediumSize = 32;
      if (!analyzeAutomatic)
      {
        return;
      }
      if (segment.BlackAndWhite)
      {
        // Height and width must both be within the bound; one larger side moves the image to the
        // next class.
        if (pItem.MaximumHeight <= smallSize && pItem.MaximumWidth <= smallSize)
        {
          AnalyzeStartingResizeBitmap = 1.0m;
          AnalyzeEndingResizeBitmap = 4.0m;
          AnalyzeResizeBitmapIncrements = 0.25m;
          return;
        }
        if (pItem.MaximumHeight <= mediumSize && pItem.MaximumWidth <= mediumSize)
        {
          AnalyzeStartingResizeBitmap = 1.0m;
          AnalyzeEndingResizeBitmap = 3.0m;
          AnalyzeResizeBitmapIncrements = 0.5m;
          return;
        }
        AnalyzeStartingResizeBitmap = 0.5m;
        AnalyzeEndingResizeBitmap = 2.0m;
        AnalyzeResizeBitmapIncrements = 0.5m;
        return;
      }
      // Grayscale and color always get brightness 6 to 8.5 by 0.5 and contrast from 50 by 50. The
      // contrast end keeps its current value.
      AnalyzeStartingBrightness = 6d;
      AnalyzeEndingBrightness = 8.5;
      AnalyzeBrightnessIncrements = 0.5;
      AnalyzeStartingFontColorContrast = 50;
      AnalyzeDefaultFontColorContrast = 300;
      AnalyzeFontColorContrastIncrements = 50;
      if (pItem.MaximumHeight <= smallSize && pItem.MaximumWidth <= smallSize)
      {
        AnalyzeStartingResizeBitmap = 1.0m;
        AnalyzeEndingResizeBitmap = 3.0m;
        AnalyzeResizeBitmapIncrements = 0.5m;
        return;
      }
      if (pItem.MaximumHeight <= mediumSize && pItem.MaximumWidth <= mediumSize)
      {
        AnalyzeStartingResizeBitmap = 1.0m;
        AnalyzeEndingResizeBitmap = 2.0m;
        AnalyzeResizeBitmapIncrements = 0.5m;
        return;
      }
      AnalyzeStartingResizeBitmap = 0.5m;
      AnalyzeEndingResizeBitmap = 1.5m;
      AnalyzeResizeBitmapIncrements = 0.5m;
    }

    /// <summary>
    /// Keeps the exact fraction in pPercent and reports it rounded; steps of 2.78 report 3, 6, 8.
    /// Once the rounded sum reaches 100, it is held there.
    /// </summary>
    private void AdvanceProgress(ref double pPercent, double pStep)
    {
      if (Convert.ToInt32(pPercent + pStep) >= 100)
      {
        pPercent = 100d;
      }
      else
      {
        pPercent = pPercent + pStep;
      }
      progress = Convert.ToInt32(pPercent);
    }

    /// <summary>
    /// One recognition run at the current settings, recorded in pItem. Exceptions are swallowed so
    /// one failing setting does not end the sweep; the item then keeps zero counts but is still
    /// collected.
    /// </summary>
    private void AnalyzeOnce(AnalyzeItem pItem)
    {
      try
      {
        ProcessText();
        if (Brightness > 1d)
        {
          pItem.Brightness = Brightness;
        }
        pItem.FontColorContrast = FontColorContrast;
        pItem.ResizeBitmap = ResizeBitmap;
        // Read while isAnalyzing is set, so Text returns the recognized text even without a text
        // license.
        pItem.Results = Text;
        pItem.TrimResults();
        // Cleared so the next run starts empty.
        resultText = "";
        CollectStatistics(pItem);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Returns an item only when its value beats both others strictly; any tie returns null so the
    /// next criterion decides. With pHighest false the values are negated to pick the lowest: (3,
    /// 3, 1) gives null for highest and the third item for lowest.
    /// </summary>
    private static AnalyzeItem PickStrictBest(AnalyzeItem pFirst, AnalyzeItem pSecond, AnalyzeItem pThird,
      double pFirstValue, double pSecondValue, double pThirdValue, bool pHighest)
    {
      if (!pHighest)
      {
        pFirstValue = -pFirstValue;
        pSecondValue = -pSecondValue;
        pThirdValue = -pThirdValue;
      }
      if (pFirstValue > pSecondValue && pFirstValue > pThirdValue)
      {
        return pFirst;
      }
      if (pSecondValue > pFirstValue && pSecondValue > pThirdValue)
      {
        return pSecond;
      }
      if (pThirdValue > pFirstValue && pThirdValue > pSecondValue)
      {
        return pThird;
      }
      return null;
    }

    /// <summary>
    /// Three candidates come from three orderings of the same list. The criteria follow in turn:
    /// higher DuplicateResultOrder, higher DuplicateResultCount, fewer Losers, fewer
    /// DisqualifyCount, else the first candidate. If two candidates are the same item, only the
    /// remaining one can win a step.
    /// </summary>
    private AnalyzeItem SelectWinner(ArrayList pItems)
    {
      // At least one item must remain, otherwise the index below throws and RunAnalysis reports
      // it.
      RemoveDeleted(pItems);
      // Sort 0 orders Winners descending and sort 1 orders Winners2 ascending. Sort 2 puts items
      // with both more Winners and fewer Losers first.
      pItems.Sort(new SortItemComparer(0));
      AnalyzeItem byWinners = (AnalyzeItem)pItems[0];
      pItems.Sort(new SortItemComparer(1));
      AnalyzeItem byWinners2 = (AnalyzeItem)pItems[pItems.Count - 1];
      pItems.Sort(new SortItemComparer(2));
      AnalyzeItem byWinnersLosers = (AnalyzeItem)pItems[0];
      PrintAnalyzeItem(byWinners);
      PrintAnalyzeItem(byWinners2);
      PrintAnalyzeItem(byWinnersLosers);
      AnalyzeItem winner = PickStrictBest(byWinners, byWinners2, byWinnersLosers,
        byWinners.DuplicateResultOrder, byWinners2.DuplicateResultOrder, byWinnersLosers.DuplicateResultOrder, true);
      if (winner == null)
      {
        winner = PickStrictBest(byWinners, byWinners2, byWinnersLosers,
          byWinners.DuplicateResultCount, byWinners2.DuplicateResultCount, byWinnersLosers.DuplicateResultCount, true);
      }
      if (winner == null)
      {
        winner = PickStrictBest(byWinners, byWinners2, byWinnersLosers,
          byWinners.Losers, byWinners2.Losers, byWinnersLosers.Losers, false);
      }
      if (winner == null)
      {
        winner = PickStrictBest(byWinners, byWinners2, byWinnersLosers,
          byWinners.DisqualifyCount, byWinners2.DisqualifyCount, byWinnersLosers.DisqualifyCount, false);
      }
      return winner ?? byWinners;
    }

    /// <summary>
    /// Marks outliers, sets Winners3 and Losers3, and counts duplicates across runs.
    /// </summary>
    private void ScoreAnalyzeItems(ArrayList pItems)
    {
      double maxWinners = 0d;
      pItems.Sort();
      foreach (AnalyzeItem item in pItems)
      {
        // Runs with at least 10 characters where special characters exceed 35 percent are dropped:
        // 4 of 10 is dropped, 3 of 10 kept.
        if (item.SpecialCharacterCount > item.CharacterCount * 0.35 && item.CharacterCount >= 10)
        {
          item.Deleted = true;
        }
        else if (maxWinners < item.Winners)
        {
          maxWinners = item.Winners;
        }
      }
      RemoveDeleted(pItems);
      // Only runs scoring at least half the best Winners get Winners3 and Losers3; the rest keep
      // 0.
      double threshold = maxWinners * 0.5;
      foreach (AnalyzeItem item in pItems)
      {
        if (!(item.Winners < threshold))
        {
          item.Winners3 = item.Winners + item.Winners2;
          item.Losers3 = item.Losers;
        }
      }
      RemoveDeleted(pItems);
      int count = 0;
      int total = 0;
      foreach (AnalyzeItem item in pItems)
      {
        count++;
        total += item.CharacterCount;
      }
      if (count > 0)
      {
        // Integer average. Runs with more than twice or less than half of it are marked; an
        // average of 7 keeps 3 to 14. Marked runs stay until SelectWinner removes them, so they
        // still count in the duplicate totals below.
        int average = total / count;
        foreach (AnalyzeItem item in pItems)
        {
          if (item.CharacterCount > average * 2 || item.CharacterCount < average / 2)
          {
            item.Deleted = true;
          }
        }
      }
      // Each item is also compared with itself, so both counts are at least 1. DuplicateCount
      // needs identical text; DuplicateResultCount only needs equal length.
      foreach (AnalyzeItem item in pItems)
      {
        foreach (AnalyzeItem other in pItems)
        {
          if (item.Results == other.Results)
          {
            item.DuplicateCount++;
          }
          if (item.Results.Length == other.Results.Length)
          {
            item.DuplicateResultCount++;
          }
        }
      }
    }

    /// <summary>
    /// Sums scores over all non-ignored elements of the run. Winners gets the score of the set the
    /// element was classed as; Losers gets the scores of the other three sets.
    /// </summary>
    private void CollectStatistics(AnalyzeItem pItem)
    {
      foreach (Page.Section section in segment.PG.SectionList)
      {
        foreach (Page.SectionRow row in section.RowList)
        {
          foreach (Page.Word word in row.WordList)
          {
            word.ElementList.Sort(new Page.ElementSort(3));
            foreach (Page.ElementX element in word.ElementList)
            {
              // Ignored elements only raise IgnoreCount.
              if (element.Ignore)
              {
                pItem.IgnoreCount++;
                continue;
              }
              pItem.CharacterCount++;
              if (element.Height >= pItem.MaximumHeight)
              {
                pItem.MaximumHeight = element.Height;
              }
              if (element.Width >= pItem.MaximumWidth)
              {
                pItem.MaximumWidth = element.Width;
              }
              pItem.DisqualifyCount = pItem.DisqualifyCount + element.DisqualifyCount;
              if (element.NetworkType == CaseType.UpperCase)
              {
                pItem.Winners = pItem.Winners + element.UpperCodeResult;
                pItem.Winners2 = pItem.Winners2 + element.UpperCodeResult2;
              }
              else if (element.NetworkType == CaseType.LowerCase)
              {
                pItem.Winners = pItem.Winners + element.LowerCodeResult;
                pItem.Winners2 = pItem.Winners2 + element.LowerCodeResult2;
              }
              else if (element.NetworkType == CaseType.Numeric)
              {
                pItem.Winners = pItem.Winners + element.NumericCodeResult;
                pItem.Winners2 = pItem.Winners2 + element.NumericCodeResult2;
              }
              else if (element.NetworkType == CaseType.SpecialCharacters)
              {
                pItem.Winners = pItem.Winners + element.SpecialCodeResult;
                pItem.Winners2 = pItem.Winners2 + element.SpecialCodeResult2;
                pItem.SpecialCharacterCount++;
              }
              if (element.NetworkType != CaseType.UpperCase)
              {
                pItem.Losers = pItem.Losers + element.UpperCodeResult;
                pItem.Losers2 = pItem.Losers2 + element.UpperCodeResult2;
              }
              if (element.NetworkType != CaseType.LowerCase)
              {
                pItem.Losers = pItem.Losers + element.LowerCodeResult;
                pItem.Losers2 = pItem.Losers2 + element.LowerCodeResult2;
              }
              if (element.NetworkType != CaseType.Numeric)
              {
                pItem.Losers = pItem.Losers + element.NumericCodeResult;
                pItem.Losers2 = pItem.Losers2 + element.NumericCodeResult2;
              }
              if (element.NetworkType != CaseType.SpecialCharacters)
              {
                pItem.Losers = pItem.Losers + element.SpecialCodeResult;
                pItem.Losers2 = pItem.Losers2 + element.SpecialCodeResult2;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Finds the most common character count among runs and gives runs with that count its
    /// frequency as DuplicateResultOrder. Counts 12, 12, 12, 15 give 3 to the three runs of 12 and
    /// leave the 15 at 0.
    /// </summary>
    private void RankByCharacterCount(ArrayList pItems)
    {
      int[] frequencies = new int[500];
      pItems.Sort();
      foreach (AnalyzeItem item in pItems)
      {
        // Counts of 500 or more are left out of the histogram.
        if (item.CharacterCount < 500)
        {
          frequencies[item.CharacterCount]++;
        }
      }
      int bestFrequency = 0;
      int bestCount = 0;
      for (int index = 0; index < 500; index++)
      {
        // Strict greater-than keeps the smaller count on a tie.
        if (frequencies[index] > bestFrequency)
        {
          bestFrequency = frequencies[index];
          bestCount = index;
        }
      }
      foreach (AnalyzeItem item in pItems)
      {
        if (item.CharacterCount == bestCount)
        {
          item.DuplicateResultOrder = frequencies[bestCount];
        }
      }
    }

    /// <summary>
    /// Lists of 0 or 1 item come back untouched, even a single deleted item, so later indexing
    /// still has something to read.
    /// </summary>
    private void RemoveDeleted(ArrayList pItems)
    {
      if (pItems.Count <= 1)
      {
        return;
      }
      for (int index = pItems.Count - 1; index >= 0; index--)
      {
        AnalyzeItem item = (AnalyzeItem)pItems[index];
        if (item.Deleted)
        {
          pItems.RemoveAt(index);
        }
      }
      // Sorted with AnalyzeItem.CompareTo after removal.
      pItems.Sort();
    }

    /// <summary>
    /// Groups runs with the same trimmed text. The first of a group prints the text with rank 1,
    /// and later matches follow with ranks 2, 3 and so on. Groups appear in descending Winners
    /// order, and the whole text is rendered into the summary bitmap.
    /// </summary>
    private void BuildAnalyzeSummary(ArrayList pItems)
    {
      pItems.Sort(new SortItemComparer(0));
      string summary = TextDecoder.AnalyzeSummaryHeader;
      for (int index = 0; index < pItems.Count; index++)
      {
        AnalyzeItem item = (AnalyzeItem)pItems[index];
        if (item.Printed)
        {
          continue;
        }
        int rank = 1;
        item.Printed = true;
        // MultiLine shows the raw text; otherwise the whitespace-collapsed form is used.
        string result = AnalyzeResultsMultiLine ? item.Results : item.ResultsTrim;
        result = TextDecoder.ResultPrefix + result.Trim() + TextDecoder.ResultSuffix;
        string line = rank.ToString("#0").PadLeft(2) + ") " + FormatAnalyzeItem(item);
        summary = summary + result + line;
        for (int otherIndex = 0; otherIndex < pItems.Count; otherIndex++)
        {
          AnalyzeItem other = (AnalyzeItem)pItems[otherIndex];
          if (!other.Printed && item.Results.Trim() == other.Results.Trim())
          {
            rank++;
            summary += rank.ToString("#0").PadLeft(2) + ") " + FormatAnalyzeItem(other);
            other.Printed = true;
          }
        }
      }
      summary = summary.Trim();
      analyzeResultsDemo = bitmapProcessor.TextToImage(summary, TextDecoder.SummaryFontName, 10);
    }

    private void PrintAnalyzeItem(AnalyzeItem pItem)
    {
      Console.WriteLine();
      if (pItem.Winner)
      {
        Console.WriteLine(TextDecoder.WinnerBannerTop);
        Console.WriteLine(TextDecoder.WinnerBannerTitle);
        Console.WriteLine(TextDecoder.WinnerBannerBottom);
      }
      else
      {
        Console.WriteLine(TextDecoder.ItemBanner);
      }
      Console.WriteLine(TextDecoder.ResultsLabel + pItem.Results);
      Console.WriteLine(TextDecoder.WinnersLabel + pItem.Winners.ToString());
      Console.WriteLine(TextDecoder.LosersLabel + pItem.Losers.ToString());
      Console.WriteLine(TextDecoder.Winners2Label + pItem.Winners2.ToString());
      Console.WriteLine(TextDecoder.Losers2Label + pItem.Losers2.ToString());
      Console.WriteLine(TextDecoder.IgnoreCountLabel + pItem.IgnoreCount.ToString());
      Console.WriteLine(TextDecoder.CharacterCountLabel + pItem.CharacterCount.ToString());
      Console.WriteLine(TextDecoder.ResizeBitmapLabel + pItem.ResizeBitmap.ToString());
      if (pItem.Brightness > 1d)
      {
        Console.WriteLine(TextDecoder.BrightnessLabel + pItem.Brightness.ToString());
      }
      if (pItem.FontColorContrast > 0)
      {
        Console.WriteLine(TextDecoder.FontColorContrastLabel + pItem.FontColorContrast.ToString());
      }
      Console.WriteLine(TextDecoder.DisqualifyCountLabel + pItem.DisqualifyCount.ToString());
      Console.WriteLine(TextDecoder.SpecialCharacterCountLabel + pItem.SpecialCharacterCount.ToString());
      Console.WriteLine(TextDecoder.DuplicateCountLabel + pItem.DuplicateCount.ToString());
      Console.WriteLine(TextDecoder.DuplicateResultOrderLabel + pItem.DuplicateResultOrder.ToString());
    }

    /// <summary>
    /// Brightness shows only for brightness runs (above 1), and contrast only for contrast runs
    /// (above 0).
    /// </summary>
    private string FormatAnalyzeItem(AnalyzeItem pItem)
    {
      string text = "";
      text = text + TextDecoder.ResizeCaption + pItem.ResizeBitmap.ToString("F2") + "   ";
      if (pItem.Brightness > 1d)
      {
        text = text + TextDecoder.BrightnessCaption + pItem.Brightness.ToString("F2") + TextDecoder.BrightnessCaptionSuffix;
      }
      if (pItem.FontColorContrast > 0)
      {
        text = text + TextDecoder.ContrastCaption + pItem.FontColorContrast.ToString(TextDecoder.ContrastFormat).PadLeft(4) + "\n";
      }
      return text;
    }

    /// <summary>
    /// Disposes the loaded networks so VerifyNetworks reloads them from the recomputed paths. A
    /// throw from one Dispose is swallowed and leaves the engines after it in place.
    /// </summary>
    private void ResetEngines()
    {
      try
      {
        SetFiles();
        if (upperCaseEngine != null)
        {
          upperCaseEngine.Dispose();
          upperCaseEngine = null;
        }
        if (lowerCaseEngine != null)
        {
          lowerCaseEngine.Dispose();
          lowerCaseEngine = null;
        }
        if (numericEngine != null)
        {
          numericEngine.Dispose();
          numericEngine = null;
        }
        if (specialEngine != null)
        {
          specialEngine.Dispose();
          specialEngine = null;
        }
        if (characterSetEngine != null)
        {
          characterSetEngine.Dispose();
          characterSetEngine = null;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Reports false for the demo activation key, whatever the debugger state.
    /// </summary>
    private bool IsDebuggerAttached()
    {
      if (ActivationKey.Trim() == TextDecoder.DemoActivationKey)
      {
        return false;
      }
      return System.Diagnostics.Debugger.IsAttached;
    }

    /// <summary>
    /// Return codes: 0 registration differs from the trial values, 1 trial valid, 2 expiry marker
    /// present, 3 outside the trial window (marker and zero counter written), 5 any exception, 6 to
    /// 10 from UpdateTrialCounter. pUses is the number of uses to consume; 0 only checks.
    /// </summary>
    private int CheckTrial(int pUses)
    {
      string trialStart = TextDecoder.TrialStartDate;
      string trialEnd = TextDecoder.TrialEndDate;
      int trialUses = 50;
      string expiredFile = TextDecoder.TrialExpiredFileName;
      string registryPath = TextDecoder.TrialRegistryPath;
      string registryValue = TextDecoder.TrialRegistryValue;
      string expiredContent = TextDecoder.TrialExpiredFileContent;
      try
      {
        expiredFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + expiredFile;
        // All five fields must match exactly; their setters trim them first.
        if (ProductName == TextDecoder.TrialProductName
          && CustomerName == TextDecoder.TrialCustomerName
          && OrderID == TextDecoder.TrialOrderId
          && RegistrationCodes == TextDecoder.TrialRegistrationCodes
          && ActivationKey == TextDecoder.TrialActivationKey)
        {
          if (File.Exists(expiredFile))
          {
            return 2;
          }
          // Convert.ToDateTime parses with the current culture.
          if (DateTime.Today > Convert.ToDateTime(trialEnd) || DateTime.Today < Convert.ToDateTime(trialStart))
          {
            WriteMarkerFile(expiredFile, expiredContent);
            trialUses = 0;
            WriteTrialCounter(registryPath, registryValue, ref trialUses);
            return 3;
          }
          return UpdateTrialCounter(registryPath, registryValue, trialUses, pUses);
        }
        return 0;
      }
      catch (Exception)
      {
        return 5;
      }
    }

    private bool WriteMarkerFile(string pPath, string pContent)
    {
      StreamWriter writer = null;
      try
      {
        if (File.Exists(pPath))
        {
          return true;
        }
        writer = File.CreateText(pPath);
        writer.Write(pContent);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        if (writer != null)
        {
          writer.Close();
        }
      }
    }

    /// <summary>
    /// Codes: 6 first write failed, 7 stored value unreadable, 8 count outside 1 to the maximum, 9
    /// write failed, 10 exception, 1 success. A stored 50 with one use writes 49; a stored 1
    /// becomes 0, and the next check returns 8.
    /// </summary>
    private int UpdateTrialCounter(string pPath, string pValueName, int pMaximum, int pUses)
    {
      string stored = "";
      int remaining = pMaximum;
      try
      {
        bool ok = ReadRegistryValue(pPath, pValueName, ref stored);
        if (!ok || stored == null)
        {
          ok = WriteTrialCounter(pPath, pValueName, ref remaining);
          if (!ok)
          {
            return 6;
          }
        }
        ok = DecodeTrialCounter(stored, ref remaining);
        if (!ok)
        {
          return 7;
        }
        if (remaining <= 0 || remaining > pMaximum)
        {
          return 8;
        }
        if (pUses == 0)
        {
          return 1;
        }
        remaining -= pUses;
        // Never goes below 0.
        if (remaining < 0)
        {
          remaining = 0;
        }
        ok = WriteTrialCounter(pPath, pValueName, ref remaining);
        if (!ok)
        {
          return 9;
        }
        return 1;
      }
      catch (Exception)
      {
        return 10;
      }
    }

    /// <summary>
    /// Tries LocalMachine, then CurrentUser. A key that exists without the value yields true with a
    /// null pValue.
    /// </summary>
    private bool ReadRegistryValue(string pPath, string pValueName, ref string pValue)
    {
      pValue = "";
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(pPath);
        if (key == null)
        {
          key = Registry.CurrentUser.OpenSubKey(pPath);
        }
        if (key == null)
        {
          return false;
        }
        pValue = (string)key.GetValue(pValueName);
        key.Close();
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// The decrypted text must be 5 characters, 'A' followed by four digits; "A0049" gives 49.
    /// </summary>
    private bool DecodeTrialCounter(string pValue, ref int pCount)
    {
      try
      {
        if (pValue == null)
        {
          return false;
        }
        string decoded = registration.Decrypt(pValue);
        if (decoded == null)
        {
          return false;
        }
        if (decoded.Trim().Length != 5)
        {
          return false;
        }
        if (decoded.Substring(0, 1) != "A")
        {
          return false;
        }
        pCount = Convert.ToInt32(decoded.Substring(1, 4));
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// CreateSubKey throws when access is denied, which lands in the outer catch. The CurrentUser
    /// fallback applies only when it returns null.
    /// </summary>
    private bool WriteTrialCounter(string pPath, string pValueName, ref int pCount)
    {
      try
      {
        RegistryKey key = Registry.LocalMachine.CreateSubKey(pPath);
        if (key == null)
        {
          key = Registry.CurrentUser.CreateSubKey(pPath);
        }
        if (key == null)
        {
          return false;
        }
        try
        {
          // Stored encrypted as 'A' plus the count in TrialCounterFormat.
          string encoded = registration.Encrypt("A" + pCount.ToString(TextDecoder.TrialCounterFormat));
          if (encoded.Trim().Length == 0)
          {
            return false;
          }
          key.SetValue(pValueName, encoded);
          return true;
        }
        catch (Exception)
        {
          return false;
        }
        finally
        {
          key.Close();
        }
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// pProduct 0 accepts ProductID 0 or 2, 1 accepts 1 or 2, and 2 accepts any ProductID;
    /// QuickVerify decides in each case. A valid trial grants all. Under the trial registration,
    /// every call reads the registry.
    /// </summary>
    private bool IsLicensed(int pProduct)
    {
      if (CheckTrial(0) == 1)
      {
        return true;
      }
      bool verified = registration.QuickVerify();
      if (pProduct == 0 && (registration.ProductID == 0 || registration.ProductID == 2))
      {
        return verified;
      }
      if (pProduct == 1 && (registration.ProductID == 1 || registration.ProductID == 2))
      {
        return verified;
      }
      if (pProduct == 2)
      {
        return verified;
      }
      return false;
    }

    /// <summary>
    /// Characters share 70 percent after the fixed 25: 30 of 60 gives 25 + 30 × 70 / 60 = 60. The
    /// division is integer and happens before Convert. Values above 100 are capped because pCount
    /// can exceed pTotal.
    /// </summary>
    private void UpdateProgress(int pCount, int pTotal)
    {
      if (isAnalyzing)
      {
        return;
      }
      if (pTotal > 0)
      {
        progress = ProgressVectorized + ProgressSegmented + Convert.ToInt32(pCount * ProgressCharacters / pTotal);
      }
      if (progress > 100)
      {
        progress = 100;
      }
    }

    /// <summary>
    /// Builds prefix_name.extension inside DefaultFolder. Folder C:\OCR, prefix P, name N and
    /// extension E give C:\OCR\P_N.E; a blank folder leaves the bare relative name.
    /// </summary>
    private string BuildFilePath(string pPrefix, string pName, string pExtension)
    {
      string path = pPrefix + "_" + pName + "." + pExtension;
      if (defaultFolder.Trim().Length == 0)
      {
        return path;
      }
      // Stores the trimmed folder back into the field.
      defaultFolder = defaultFolder.Trim();
      if (defaultFolder.EndsWith("\\"))
      {
        path = defaultFolder + path;
      }
      else
      {
        path = defaultFolder + "\\" + path;
      }
      return path;
    }

    [DefaultValue(BribeDor.OCRType.Text)]
    [Category(" OCR")]
    [Description("Process Text or Barcodes")]
    [Browsable(true)]
    public OCRType OCRType
    {
      get { return ocrType; }
      set { ocrType = value; }
    }

    [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Category(" OCR")]
    [Description("Path containing OCR Files")]
    [Browsable(true)]
    public string DefaultFolder
    {
      get { return defaultFolder; }
      // Every assignment, even of the same folder, disposes the loaded networks.
      set
      {
        defaultFolder = value;
        ResetEngines();
      }
    }

    [DefaultValue(ProcessType.Process)]
    [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Process Options")]
    [Browsable(false)]
    [Category(" OCR")]
    public ProcessType ProcessOptions
    {
      get { return processOptions; }
      set { processOptions = value; }
    }

    [Browsable(false)]
    [DefaultValue(ZoneType.Column)]
    [Description("Zone Selection")]
    [Category(" OCR")]
    public ZoneType Zone
    {
      get { return zone; }
      set { zone = value; }
    }

    [Browsable(true)]
    [Description("Specify a Barcode Type to process. Select All to automatically determine the Barcode Type.")]
    [Category("Barcode")]
    [DefaultValue(BarcodeTypes.All)]
    public BarcodeTypes BarcodeType
    {
      get { return barcodeType; }
      set { barcodeType = value; }
    }

    [Category("Barcode")]
    [Description("Include a Checksum value in the barcode")]
    [Browsable(true)]
    public bool CalculateChecksum
    {
      get { return barcode.Checksum; }
      set { barcode.Checksum = value; }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Determine whether to display the checksum value in the result")]
    public bool DisplayChecksum
    {
      get { return barcode.DisplayChecksum; }
      set { barcode.DisplayChecksum = value; }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Start and Stop codes are required or optional.")]
    public bool StartStopCodesRequired
    {
      get { return barcode.StartStopCodesRequired; }
      set { barcode.StartStopCodesRequired = value; }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Determine whether to display the start and stop values in the result")]
    public bool StartStopCodesDisplay
    {
      get { return barcode.StartStopCodesDisplay; }
      set { barcode.StartStopCodesDisplay = value; }
    }

    [Browsable(false)]
    [Category("Barcode")]
    [Description("Determine whether to display the start and stop values in the result")]
    public string StartStopCodesCharacter
    {
      get { return barcode.StartStopCodesCharacter; }
      set { barcode.StartStopCodesCharacter = value; }
    }

    [Description("Toggle Error Correction.")]
    [Browsable(true)]
    [Category("Barcode")]
    public ErrorCorrectionTypes ErrorCorrection
    {
      get { return errorCorrection; }
      set
      {
        // Only a switch between None and IterateBrightness swaps the brightness settings; other
        // changes only store the new value.
        if (value == ErrorCorrectionTypes.IterateBrightness && errorCorrection == ErrorCorrectionTypes.None)
        {
          Brightness = iterateBrightness;
          BrightnessMargin = iterateBrightnessMargin;
          BrightnessMarginIncrements = iterateBrightnessMarginIncrements;
        }
        else if (value == ErrorCorrectionTypes.None && errorCorrection == ErrorCorrectionTypes.IterateBrightness)
        {
          Brightness = defaultBrightness;
          BrightnessMargin = 0d;
          BrightnessMarginIncrements = 0d;
        }
        errorCorrection = value;
        barcode.ErrorCorrection = value;
      }
    }

    [Browsable(false)]
    [Category("Barcode")]
    [Description("Brightness filter. Values are 1 to 9, 1 being the darkest and 9 the lightest. Used for grayscale and color images. If an image is too light use higher numbers to also include the lighter pixels. If an image is too dark, then use lower numbers to exclude extraneous pixels.")]
    public double BrightnessMargin
    {
      get { return globalizer.ConvertToDouble(brightnessMargin); }
      set
      {
        // Clamped to 0 to 9.9. The ratio is a tenth, so 2.5 gives 0.25.
        if (value >= 10d)
        {
          value = globalizer.ConvertToDouble(9.9);
        }
        else if (value < 0d)
        {
          value = globalizer.ConvertToDouble(0d);
        }
        brightnessMargin = value;
        brightnessMarginRatio = globalizer.ConvertToDouble(value / 10d);
      }
    }

    [Description("Brightness filter. Values are 1 to 9, 1 being the darkest and 9 the lightest. Used for grayscale and color images. If an image is too light use higher numbers to also include the lighter pixels. If an image is too dark, then use lower numbers to exclude extraneous pixels.")]
    [Browsable(false)]
    [Category("Barcode")]
    public double BrightnessMarginIncrements
    {
      get { return globalizer.ConvertToDouble(brightnessMarginIncrements); }
      set
      {
        // Clamped to 0 to 9.9, with the ratio a tenth of the value.
        if (value >= 10d)
        {
          value = globalizer.ConvertToDouble(9.9);
        }
        else if (value < 0d)
        {
          value = 0d;
        }
        brightnessMarginIncrements = value;
        brightnessMarginIncrementsRatio = globalizer.ConvertToDouble(value / 10d);
      }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Maximum width of a bar in a barcode")]
    public int MaximumBarWidth
    {
      get { return segment.MaximumBarWidth; }
      set { segment.MaximumBarWidth = value; }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Maximum height of a bar in a barcode")]
    public int MaximumBarHeight
    {
      get { return segment.MaximumBarHeight; }
      set { segment.MaximumBarHeight = value; }
    }

    [Category("Barcode")]
    [Description("Minimum width of a bar in a barcode")]
    [Browsable(true)]
    public int MinimumBarWidth
    {
      get { return segment.MinimumBarWidth; }
      set { segment.MinimumBarWidth = value; }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Minimum height of a bar in a barcode")]
    public int MinimumBarHeight
    {
      get { return segment.MinimumBarHeight; }
      set { segment.MinimumBarHeight = value; }
    }

    [Category("Barcode")]
    [Description("Display characters that were processed but in error")]
    [Browsable(true)]
    public bool DisplayErrors
    {
      get { return displayErrors; }
      set
      {
        displayErrors = value;
        barcode.DisplayErrors = value;
      }
    }

    [Browsable(true)]
    [Category("Barcode")]
    [Description("Specify a character to denote as an error in the results.")]
    public char ErrorCharacter
    {
      get { return errorCharacter; }
      set
      {
        // '\0' falls back to '?'.
        if (value == '\0')
        {
          value = '?';
        }
        errorCharacter = value;
        barcode.ErrorCharacter = value;
      }
    }

    public void SetPictureBox(System.Windows.Forms.PictureBox pPictureBox)
    {
      try
      {
        if (pPictureBox != null)
        {
          // The old handlers must be removed before picture is replaced. Afterward PictureBox
          // returns the new instance, and the removal would target the wrong object.
          if (picture != null && picture.PictureBox != null)
          {
            picture.PictureBox.MouseDown -= new MouseEventHandler(PictureBox.MouseDown);
            picture.PictureBox.MouseMove -= new MouseEventHandler(PictureBox.MouseMove);
            picture.PictureBox.MouseUp -= new MouseEventHandler(PictureBox.MouseUp);
          }
          picture = new Picture(DateTime.Now.Day * DateTime.Now.Month, pPictureBox);
        }
        else
        {
          throw new Exception(TextDecoder.PictureBoxNullError);
        }
      }
      catch (Exception ex)
      {
        throw new Exception(TextDecoder.PictureBoxErrorPrefix + ex.Message);
      }
    }

    /// <summary>
    /// Loads into the picture's own PictureBox until SetPictureBox gives another.
    /// </summary>
    public void LoadPictureBox(Bitmap pBitmap)
    {
      PictureBox.LoadPictureBox(pBitmap);
      // Takes the picture box's original image, so processing starts from the unaltered picture.
      BitmapImage = PictureBox.ImageOriginal;
    }

    public void LoadPictureBox(string pFileName)
    {
      PictureBox.LoadPictureBox(pFileName, pageNumber, ref pageCount);
      BitmapImage = PictureBox.ImageOriginal;
    }

    [Browsable(false)]
    public Bitmap BitmapImage
    {
      get { return bitmapImage; }
      set
      {
        bitmapImage = value;
        if (bitmapImage != null)
        {
          bitmapProcessor.SetBitmap(bitmapImage);
        }
      }
    }

    [Browsable(false)]
    public Bitmap BitmapImageProcessed
    {
      get { return bitmapImageProcessed; }
    }

    [Browsable(false)]
    public string BitmapImageFile
    {
      get { return bitmapImageFile; }
      set
      {
        // Blank names are ignored and null throws. The page read is PageNumber, so set that first.
        if (value.Trim().Length > 0)
        {
          bitmapImageFile = value;
          bitmapImage = bitmapProcessor.SetBitmapFile(bitmapImageFile, pageNumber, ref pageCount, 1);
        }
      }
    }

    [Category("Image")]
    [Description("Integrate a PictureBox control to the OCR Component. This provides crop and copy image functionality based on user mouse lasso selection.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Picture PictureBox
    {
      get { return picture; }
    }

    [Browsable(false)]
    public bool ThinCharacters
    {
      get { return segment.ThinCharacters; }
      set { segment.ThinCharacters = value; }
    }

    [Browsable(false)]
    public double SectionHorizontalSpace
    {
      get { return segment.SectionHorizontalSpace; }
      set { segment.SectionHorizontalSpace = value; }
    }

    [Browsable(false)]
    public double SectionVerticalSpace
    {
      get { return segment.SectionVerticalSpace; }
      set { segment.SectionVerticalSpace = value; }
    }

    [Browsable(true)]
    [Category("Filters")]
    [Description("Font Color. The forecolor of the font that is to be processed. By default black is the FontColor.")]
    public Color FontColor
    {
      get { return fontColor; }
      set
      {
        fontColor = value;
        segment.FontColor = value;
      }
    }

    [Description("Font Color Contrast. Along with the FontColor, Contrast will also include a range of colors that are a close match to the FontColor. Used in Grayscale and Color images. Values range from 1 to 1000. Normal values are typcially between 100 to 300. If FontColorContrast is a nonzero value, then Brightness is ignored.")]
    [Category("Filters")]
    [Browsable(true)]
    public int FontColorContrast
    {
      get { return fontColorContrast; }
      set
      {
        fontColorContrast = value;
        segment.ColorContrast = value;
      }
    }

    [Browsable(true)]
    [Category("Filters")]
    [Description("Brightness Filter. Values range from 1.0 to 9.9. Lower values lighten the image, Higher values darken the image prior to processing. If an image is too light use higher numbers to also include the lighter pixels. If an image is too dark, then use lower numbers to exclude extraneous pixels. If FontColorContast is set to a nonzero value, then Brightness is ignored.")]
    public double Brightness
    {
      get { return globalizer.ConvertToDouble(brightness); }
      set
      {
        // Clamped to 1 to 9.9: 12 becomes 9.9 with ratio 0.99, and 0.5 becomes 1 with ratio 0.1.
        // segment receives the ratio at once.
        if (value >= 10d)
        {
          value = globalizer.ConvertToDouble(9.9);
        }
        else if (value < 1d)
        {
          value = globalizer.ConvertToDouble(1d);
        }
        brightness = value;
        brightnessRatio = globalizer.ConvertToDouble(value / 10d);
        segment.Brightness = globalizer.ConvertToDouble(value / 10d);
      }
    }

    [Category("Filters")]
    [Browsable(true)]
    [Description("Number of times to resize the Bitmap prior to processing. Maximum value is 5 times the origional size.")]
    [DefaultValue(1d)]
    public decimal ResizeBitmap
    {
      get { return resizeBitmap; }
      set
      {
        // Zero or below becomes 1; no upper bound is applied here.
        if (value <= 0m)
        {
          resizeBitmap = 1m;
          return;
        }
        resizeBitmap = value;
      }
    }

    [Browsable(true)]
    [Category("Filters")]
    [DefaultValue(1)]
    [Description("Page Number to process, for MultiPage Images, such as a MultiPage TIFF.")]
    public int PageNumber
    {
      get { return pageNumber; }
      set
      {
        // Zero or below becomes 1.
        if (value <= 0)
        {
          value = 1;
        }
        pageNumber = value;
      }
    }

    [Category("Filters")]
    [Description("Page Number to process, for MultiPage Images, such as a MultiPage TIFF.")]
    [DefaultValue(1)]
    [Browsable(true)]
    public int PageCount
    {
      get { return pageCount; }
    }

    [Browsable(true)]
    [Category("Filters")]
    [Description("Maximum number of characters to be processed on a page")]
    public int MaximumCharacters
    {
      get { return segment.MaximumCharacters; }
      set { segment.MaximumCharacters = value; }
    }

    [Browsable(false)]
    [Category("Filters")]
    [Description("Minimum pixel width of horizontal lines. Eliminates horizontal lines less than or equal to the FileHorizonal value in width.")]
    public int RemoveHorizontal
    {
      get { return segment.RemoveHorizontal; }
      set { segment.RemoveHorizontal = value; }
    }

    [Category("Filters")]
    [Description("Minimum pixel height of vertical lines. Eliminates vertical lines less than or equal to the FileVertical value in height.")]
    [Browsable(false)]
    public int RemoveVertical
    {
      get { return segment.RemoveVertical; }
      set { segment.RemoveVertical = value; }
    }

    [Browsable(false)]
    [Category("Filters")]
    [Description("Minimum height of a character")]
    public int MinimumSpace
    {
      get { return segment.MinimumSpace; }
      set { segment.MinimumSpace = value; }
    }

    [Browsable(false)]
    [Category("Filters")]
    [Description("Minimum height of a character")]
    public bool EnforceSpaceRules
    {
      get { return segment.EnforceSpaceRules; }
      set { segment.EnforceSpaceRules = value; }
    }

    [Browsable(false)]
    [Category("Filters")]
    [Description("License Plates")]
    public bool LicensePlates
    {
      // Write-only. True applies the license-plate preset; false only clears EnforceSpaceRules and
      // leaves the rest as they were.
      set
      {
        segment.EnforceSpaceRules = value;
        if (value)
        {
          AnalyzeUpperCaseCharacters = true;
          AnalyzeNumericCharacters = true;
          AnalyzeLowerCaseCharacters = false;
          AnalyzeSpecialCharacters = false;
          Brightness = 6d;
          ThinCharacters = true;
          EnforceSpaceRules = true;
          RemoveHorizontal = 8;
          RemoveVertical = 8;
          MaximumHeight = 150;
          MaximumWidth = 150;
          MinimumHeight = 40;
          MinimumSpace = 20;
          MinimumWidth = 30;
          MinimumSize = 20;
        }
      }
    }

    [Browsable(false)]
    public int Progress
    {
      get { return progress; }
    }

    [Browsable(false)]
    public bool Abort
    {
      get { return abort; }
      set { abort = value; }
    }

    [Browsable(false)]
    public bool ThreadError
    {
      get { return threadError; }
    }

    [Browsable(false)]
    public string ThreadErrorMessage
    {
      get { return threadErrorMessage; }
    }

    [Browsable(true)]
    [DefaultValue("")]
    [Description("Copyright")]
    [Category("License")]
    public string Copyright
    {
      get { return TextDecoder.CopyrightText; }
    }

    [Category("License")]
    [DefaultValue("")]
    [Browsable(true)]
    [Description("Version")]
    public string Version
    {
      get
      {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        return assembly.GetName().Version.ToString();
      }
    }

    /// <summary>
    /// The same licensing rules as Text apply.
    /// </summary>
    public override string ToString()
    {
      return GetResultText();
    }

    [Browsable(false)]
    public string Text
    {
      get { return GetResultText(); }
    }

    [Browsable(false)]
    public int Count
    {
      get { return characterCount; }
    }

    [Browsable(false)]
    public string TextResultsStatusMessage
    {
      get
      {
        if (textStatus == 1)
        {
          return TextDecoder.TextStatusInvalid;
        }
        if (textStatus == 2)
        {
          return TextDecoder.TextStatusEmpty;
        }
        if (textStatus == 3)
        {
          return TextDecoder.TextStatusError;
        }
        return TextDecoder.TextStatusValid;
      }
    }

    [DefaultValue(100)]
    [Description("Maximum characters to Analyze in a Sample Image")]
    [Browsable(false)]
    [Category(" Text")]
    public int AnalyzeMaximumCharacters
    {
      get { return analyzeMaximumCharacters; }
      set { analyzeMaximumCharacters = value; }
    }

    [Browsable(false)]
    public string AnalzyeResults
    {
      get { return GetAnalyzeResults(); }
    }

    [Browsable(false)]
    public bool AnalyzeAutomatic
    {
      get { return analyzeAutomatic; }
      set { analyzeAutomatic = value; }
    }

    [Browsable(false)]
    public Bitmap AnalzyeResultsDemo
    {
      get { return GetAnalyzeResultsDemo(); }
    }

    [Browsable(false)]
    public System.Windows.Forms.ListView AnalzyeResultsList
    {
      get { return GetAnalyzeResultsList(); }
    }

    [Browsable(false)]
    public string AnalyzeResultsStatusMessage
    {
      get
      {
        if (analyzeStatus == 1)
        {
          return TextDecoder.AnalyzeStatusInvalid;
        }
        if (analyzeStatus == 2)
        {
          return TextDecoder.AnalyzeStatusEmpty;
        }
        if (analyzeStatus == 3)
        {
          return TextDecoder.AnalyzeStatusError;
        }
        return TextDecoder.AnalyzeStatusValid;
      }
    }

    [Browsable(false)]
    [DefaultValue(false)]
    [Description("Return results in SingleLine or MultiLine.")]
    [Category(" Text")]
    public bool AnalyzeResultsMultiLine
    {
      get { return analyzeResultsMultiLine; }
      set { analyzeResultsMultiLine = value; }
    }

    [DefaultValue(false)]
    [Description("Return detailed results of Analysis.")]
    [Browsable(false)]
    [Category(" Text")]
    public bool AnalyzeResultsVerbose
    {
      get { return analyzeResultsVerbose; }
      set { analyzeResultsVerbose = value; }
    }

    [Browsable(false)]
    [Category(" Text")]
    [DefaultValue(true)]
    [Description("Analyze Brightness in Analysis.")]
    public bool AnalyzeBrightness
    {
      get { return analyzeBrightness; }
      set { analyzeBrightness = value; }
    }

    [Category(" Text")]
    [Browsable(false)]
    [Description("Brightness used in Analysis to determine number of characters in Sample to be analyzed")]
    [DefaultValue(true)]
    public double AnalyzeDefaultBrightness
    {
      get { return analyzeDefaultBrightness; }
      set { analyzeDefaultBrightness = value; }
    }

    [Browsable(false)]
    [DefaultValue(0.5f)]
    [Description("Starting Brightness to use in Analysis iterations.")]
    [Category(" Text")]
    public double AnalyzeStartingBrightness
    {
      get { return analyzeStartingBrightness; }
      set { analyzeStartingBrightness = value; }
    }

    [Description("Ending Brightness to use in Analysis iterations.")]
    [DefaultValue(9f)]
    [Category(" Text")]
    [Browsable(false)]
    public double AnalyzeEndingBrightness
    {
      get { return analyzeEndingBrightness; }
      set { analyzeEndingBrightness = value; }
    }

    [Description("Iterate Brightness in increments in Analysis.")]
    [Browsable(false)]
    [DefaultValue(0.5f)]
    [Category(" Text")]
    public double AnalyzeBrightnessIncrements
    {
      get { return analyzeBrightnessIncrements; }
      set { analyzeBrightnessIncrements = value; }
    }

    [DefaultValue(true)]
    [Category(" Text")]
    [Description("Analyze FontColorContrast in Analysis.")]
    [Browsable(false)]
    public bool AnalyzeFontColorContrast
    {
      get { return analyzeFontColorContrast; }
      set { analyzeFontColorContrast = value; }
    }

    [Browsable(false)]
    [DefaultValue(200)]
    [Description("FontColorContrast used in Analysis to determine number of characters in Sample to be analyzed")]
    [Category(" Text")]
    public int AnalyzeDefaultFontColorContrast
    {
      get { return analyzeDefaultFontColorContrast; }
      set { analyzeDefaultFontColorContrast = value; }
    }

    [DefaultValue(0)]
    [Category(" Text")]
    [Description("Starting FontColorContrast to use in Analysis iterations.")]
    [Browsable(false)]
    public int AnalyzeStartingFontColorContrast
    {
      get { return analyzeStartingFontColorContrast; }
      set { analyzeStartingFontColorContrast = value; }
    }

    [Browsable(false)]
    [Category(" Text")]
    [DefaultValue(300)]
    [Description("Ending FontColorContrast to use in Analysis iterations.")]
    public int AnalyzeEndingFontColorContrast
    {
      get { return analyzeEndingFontColorContrast; }
      set { analyzeEndingFontColorContrast = value; }
    }

    [Category(" Text")]
    [DefaultValue(50)]
    [Browsable(false)]
    [Description("Iterate FontColorContrast in increments in Analysis.")]
    public int AnalyzeFontColorContrastIncrements
    {
      get { return analyzeFontColorContrastIncrements; }
      set { analyzeFontColorContrastIncrements = value; }
    }

    [Browsable(false)]
    [DefaultValue(true)]
    [Description("Analyze ResizeBitmap in Analysis.")]
    [Category(" Text")]
    public bool AnalyzeResizeBitmap
    {
      get { return analyzeResizeBitmap; }
      set { analyzeResizeBitmap = value; }
    }

    [Category(" Text")]
    [DefaultValue(1f)]
    [Description("ResizeBitmap used in Analysis to determine number of characters in Sample to be analyzed")]
    [Browsable(false)]
    public decimal AnalyzeDefaultResizeBitmap
    {
      get { return analyzeDefaultResizeBitmap; }
      set { analyzeDefaultResizeBitmap = value; }
    }

    [Category(" Text")]
    [Browsable(false)]
    [DefaultValue(0.5f)]
    [Description("Starting ResizeBitmap to use in Analysis iterations.")]
    public decimal AnalyzeStartingResizeBitmap
    {
      get { return analyzeStartingResizeBitmap; }
      set { analyzeStartingResizeBitmap = value; }
    }

    [DefaultValue(3f)]
    [Category(" Text")]
    [Description("Ending ResizeBitmap to use in Analysis iterations.")]
    [Browsable(false)]
    public decimal AnalyzeEndingResizeBitmap
    {
      get { return analyzeEndingResizeBitmap; }
      set { analyzeEndingResizeBitmap = value; }
    }

    [Description("Iterate FontColorContrast in increments in Analysis.")]
    [Browsable(false)]
    [Category(" Text")]
    [DefaultValue(50)]
    public decimal AnalyzeResizeBitmapIncrements
    {
      get { return analyzeResizeBitmapIncrements; }
      set { analyzeResizeBitmapIncrements = value; }
    }

    [Browsable(false)]
    public string DemoMessage
    {
      get
      {
        if (this.OCRType == OCRType.Text)
        {
          return TextDecoder.TextDemoMessage;
        }
        return TextDecoder.BarcodeDemoMessage;
      }
    }

    [Browsable(false)]
    public Bitmap DemoResults
    {
      get { return demoResults; }
    }

    [Browsable(true)]
    [Category(" Text")]
    [Description("Language to Process")]
    public LanguageType Language
    {
      get { return language; }
      set
      {
        // Only a real change reloads networks, unlike DefaultFolder.
        if (value != language)
        {
          language = value;
          ResetEngines();
        }
      }
    }

    [DefaultValue(FormatType.RowFormat)]
    [Category(" Text")]
    [Browsable(true)]
    [Description("Process Text horizontally in Rows (Default) or vertically in Column Format.")]
    public FormatType OutputFormat
    {
      get { return outputFormat; }
      set { outputFormat = value; }
    }

    [Category(" Text")]
    [Browsable(true)]
    [Description("Maximum number of pixels to include in processing. All characters that contain pixels greater than the FilterMaximum value will be ignored. Elimates large letters, graphics, lines, logo's, from being processed")]
    public int MaximumSize
    {
      get { return segment.MaximumSize; }
      set { segment.MaximumSize = value; }
    }

    [Browsable(true)]
    [Description("Each converted Character is assigned a Confidence Value, denoting accuray of conversion. Characters with confidence values less than the MinimumConfidence value will be ignored.")]
    [Category(" Text")]
    public decimal MinimumConfidence
    {
      get { return minimumConfidence; }
      set { minimumConfidence = value; }
    }

    [Category(" Text")]
    [Browsable(true)]
    [Description("Minimum size of a character")]
    public int MinimumSize
    {
      get { return segment.MinimumSize; }
      set { segment.MinimumSize = value; }
    }

    [Browsable(true)]
    [Category(" Text")]
    [Description("Maximum width of a character")]
    public int MaximumWidth
    {
      get { return segment.MaximumWidth; }
      set { segment.MaximumWidth = value; }
    }

    [Browsable(true)]
    [Description("Minimum width of a character")]
    [Category(" Text")]
    public int MinimumWidth
    {
      get { return segment.MinimumWidth; }
      set { segment.MinimumWidth = value; }
    }

    [Browsable(true)]
    [Category(" Text")]
    [Description("Maximum height of a character")]
    public int MaximumHeight
    {
      get { return segment.MaximumHeight; }
      set { segment.MaximumHeight = value; }
    }

    [Browsable(true)]
    [Category(" Text")]
    [Description("Minimum height of a character")]
    public int MinimumHeight
    {
      get { return segment.MinimumHeight; }
      set { segment.MinimumHeight = value; }
    }

    [DefaultValue(0)]
    [Description("Alternate list of Character Exceptions")]
    [Browsable(false)]
    [Category(" Text")]
    public int[] AlternateExceptionList
    {
      get { return alternateExceptionList; }
      set { alternateExceptionList = value; }
    }

    [Category("CharacterSets")]
    [Description("Analyze Upper Case Characters.")]
    [Browsable(true)]
    [DefaultValue(true)]
    public bool AnalyzeUpperCaseCharacters
    {
      get { return analyzeUpperCase; }
      set { analyzeUpperCase = value; }
    }

    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Analyze Lower Case Characters.")]
    [Category("CharacterSets")]
    public bool AnalyzeLowerCaseCharacters
    {
      get { return analyzeLowerCase; }
      set { analyzeLowerCase = value; }
    }

    [Category("CharacterSets")]
    [Description("Analyze Numeric Characters.")]
    [DefaultValue(true)]
    [Browsable(true)]
    public bool AnalyzeNumericCharacters
    {
      get { return analyzeNumeric; }
      set { analyzeNumeric = value; }
    }

    [DefaultValue(true)]
    [Category("CharacterSets")]
    [Description("Analyze Special Characters.")]
    [Browsable(true)]
    public bool AnalyzeSpecialCharacters
    {
      get { return analyzeSpecial; }
      set { analyzeSpecial = value; }
    }

    [Category("NetworkFiles")]
    [Description("Location of the upper case character neural network file")]
    [Browsable(false)]
    [DefaultValue("")]
    public string UpperCaseNetworkFile
    {
      get { return upperCaseNetworkFile; }
    }

    [DefaultValue("")]
    [Browsable(false)]
    [Description("Location of the lower case neural network file")]
    [Category("NetworkFiles")]
    public string LowerCaseNetworkFile
    {
      get { return lowerCaseNetworkFile; }
    }

    [DefaultValue("")]
    [Description("Location of the numeric neural network file")]
    [Category("NetworkFiles")]
    [Browsable(false)]
    public string NumericNetworkFile
    {
      get { return numericNetworkFile; }
    }

    [DefaultValue("")]
    [Category("NetworkFiles")]
    [Browsable(false)]
    [Description("Location of special character neural network file")]
    public string SpecialNetworkFile
    {
      get { return specialNetworkFile; }
    }

    [Browsable(false)]
    [Category("NetworkFiles")]
    [DefaultValue("")]
    [Description("Location of the network neural network file for the complete characterset")]
    public string CharacterSetNetworkFile
    {
      get { return characterSetNetworkFile; }
    }

    [DefaultValue("")]
    [Description("Location of the training file")]
    [Browsable(false)]
    [Category("TrainingFile")]
    public string TrainingFile
    {
      get { return trainingFile; }
    }

    [Browsable(false)]
    [DefaultValue("")]
    [Description("Location of the CharacterSet Map file")]
    [Category("MapFiles")]
    public string CharacterSetPathFile
    {
      get { return characterSetPathFile; }
    }

    [Category("MapFiles")]
    [Description("File name of the CharacterSet Map")]
    [DefaultValue("")]
    [Browsable(false)]
    public string CharacterSetFile
    {
      get { return characterSetFile; }
    }

    [DefaultValue("Demo")]
    [Category("Registration")]
    [Description("Product Name")]
    [Browsable(true)]
    public string ProductName
    {
      get { return registration.ProductName; }
      // Trimmed on entry, so the exact comparisons in CheckTrial see no outer spaces.
      set { registration.ProductName = value.Trim(); }
    }

    [Category("Registration")]
    [Browsable(true)]
    [Description("Registered Customer Name")]
    [DefaultValue("Demo")]
    public string CustomerName
    {
      get { return registration.CustomerName; }
      set { registration.CustomerName = value.Trim(); }
    }

    [Browsable(true)]
    [Description("Registered Order ID")]
    [DefaultValue("Demo")]
    [Category("Registration")]
    public string OrderID
    {
      get { return registration.OrderID; }
      set { registration.OrderID = value.Trim(); }
    }

    [Description("RegistrationCodes")]
    [Category("Registration")]
    [DefaultValue("Demo")]
    [Browsable(true)]
    public string RegistrationCodes
    {
      get { return registration.RegistrationCodes; }
      set { registration.RegistrationCodes = value.Trim(); }
    }

    [Browsable(true)]
    [Description("ActivationKey")]
    [Category("Registration")]
    [DefaultValue("Demo")]
    public string ActivationKey
    {
      get { return registration.ActivationKey; }
      set { registration.ActivationKey = value.Trim(); }
    }

    [Category("Results")]
    [Browsable(false)]
    [Description("Integrate results to ListViews.")]
    public bool Statistics
    {
      get { return statistics; }
      set
      {
        // Without a license for the registered product, Statistics stays off whatever value is
        // set.
        if (!IsLicensed(registration.ProductID))
        {
          statistics = false;
          return;
        }
        statistics = value;
      }
    }

    [Browsable(false)]
    [DefaultValue(true)]
    [Category("Processing")]
    [Description("Use Complete CharacterSet analysis in processing")]
    public bool UseCompleteCharacterSetAnalysis
    {
      get { return useCompleteCharacterSetAnalysis; }
      set { useCompleteCharacterSetAnalysis = value; }
    }

    [Description("Use Exception List in processing")]
    [Category("Processing")]
    [DefaultValue(true)]
    [Browsable(false)]
    public bool UseExceptionAnalysis
    {
      get { return useExceptionAnalysis; }
      set { useExceptionAnalysis = value; }
    }

    [DefaultValue(true)]
    [Description("Use Attribute Analysis in processing")]
    [Browsable(false)]
    [Category("Processing")]
    public bool UseAttributeAnalysis
    {
      get { return useAttributeAnalysis; }
      set { useAttributeAnalysis = value; }
    }

    [Description("Use Zones in processing")]
    [DefaultValue(true)]
    [Browsable(false)]
    [Category("Processing")]
    public bool UseZoneAnalysis
    {
      get { return useZoneAnalysis; }
      set { useZoneAnalysis = value; }
    }

    [Category("Processing")]
    [Browsable(false)]
    [Description("Use Statistical Analysis in processing")]
    [DefaultValue(true)]
    public bool UseStatisticalAnalysis
    {
      get { return useStatisticalAnalysis; }
      set { useStatisticalAnalysis = value; }
    }

    /// <summary>
    /// Settings and scores of one analysis run.
    /// </summary>
    public class AnalyzeItem : IComparable
    {
      public double Brightness;
      public int FontColorContrast;
      public decimal ResizeBitmap;
      public int MaximumWidth;
      public int MaximumHeight;
      public int MaximumSize;
      public int CharacterCount;
      public int InvalidCharacterCound;
      public int ValidCharacterCount;
      public int IgnoreCount;
      public int DespeckledCount;
      public double Winners;
      public double Winners2;
      public double Losers;
      public double Losers2;
      public string Results = "";
      public string ResultsTrim = "";
      public int SpecialCharacterCount;
      public bool Deleted;
      public int DisqualifyCount;
      public double Winners3;
      public double Losers3;
      public bool Winner;
      public int DuplicateCount;
      public int DuplicateResultCount;
      public int DuplicateResultOrder;
      public bool Printed;

      public int CompareTo(object obj)
      {
        AnalyzeItem other = (AnalyzeItem)obj;
        // Both DuplicateResultOrder and DuplicateCount of other are compared with this item's
        // DuplicateCount. The result is 1 only when both are larger, -1 only when both are
        // smaller, otherwise 0.
        if (other.DuplicateResultOrder == DuplicateCount && other.DuplicateCount == DuplicateCount)
        {
          return 0;
        }
        if (other.DuplicateResultOrder > DuplicateCount && other.DuplicateCount > DuplicateCount)
        {
          return 1;
        }
        if (other.DuplicateResultOrder < DuplicateCount && other.DuplicateCount < DuplicateCount)
        {
          return -1;
        }
        return 0;
      }

      public void TrimResults()
      {
        ResultsTrim = Regex.Replace(Results, "\\s", " ").Trim();
        // One Replace pass shortens runs of spaces rather than collapsing them: four become two,
        // three become two.
        ResultsTrim = ResultsTrim.Replace("  ", " ");
      }
    }

    private partial class SortItemComparer : IComparer
    {
      private int sortOrder;

      public int Compare(object lItem, object lItem2)
      {
        AnalyzeItem first = (AnalyzeItem)lItem;
        AnalyzeItem second = (AnalyzeItem)lItem2;
        switch (sortOrder)
        {
          case 0:
            // Higher Winners sorts first.
            if (first.Winners == second.Winners)
            {
              return 0;
            }
            if (first.Winners < second.Winners)
            {
              return 1;
            }
            if (first.Winners > second.Winners)
            {
              return -1;
            }
            return 0;
          case 1:
            // Ascending by Winners2.
            return first.Winners2.CompareTo(second.Winners2);
          case 2:
            // An item sorts first only with both more Winners and fewer Losers; mixed cases count
            // as equal.
            if (first.Winners == second.Winners && first.Losers == second.Losers)
            {
              return 0;
            }
            if (first.Winners < second.Winners && first.Losers > second.Losers)
            {
              return 1;
            }
            if (first.Winners > second.Winners && first.Losers < second.Losers)
            {
              return -1;
            }
            return 0;
          default:
            return first.Winners.CompareTo(second.Winners);
        }
      }

      /// <summary>
      /// Names for the sortOrder values handled above; any other value sorts by Winners ascending.
      /// </summary>
      public enum SortOrder : int
      {
        Winners = 0,
        Winners2 = 1,
        WinnersLosers = 2,
      }
    }
  }
}
