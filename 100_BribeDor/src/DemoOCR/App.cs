using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BribeDor;
using System.Timers;
using System.Text;
using System.IO;

namespace DemoOCR
{
  public class App : System.Windows.Forms.Form
  {

    private OCR OCR1;
    private System.Windows.Forms.TextBox txtStatus;
    private System.Windows.Forms.Button btnProcess;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btnAnalyze;
    private System.Windows.Forms.Button btnClearStatus;

    public App()
    {
      InitializeComponent();
      // Replaces the instance built in InitializeComponent, so the designer settings made there
      // stay on the discarded object, and this one is not added to components.
      OCR1 = new OCR();
    }

    void Enable(bool p_Enable)
    {
      btnProcess.Enabled = p_Enable;
      btnAnalyze.Enabled = p_Enable;
    }

    void DisplayStats(bool p_Stats)
    {
      // The mark depends on whether the wall-clock second is even. With a 500 ms poll, two marks
      // in a row usually match.
      if (p_Stats)
        if (DateTime.Now.Second % 2 == 0)
          txtStatus.Text += "*";
        else
          txtStatus.Text += "-";

      // GetLineFromCharIndex counts wrapped lines too. The box empties once the end of the text
      // reaches line index 15, and the marks start again at the top.
      if (txtStatus.GetLineFromCharIndex(txtStatus.Text.Length) == 15)
      {
        txtStatus.Text = "";
      }
    }

    private void btnClearStatus_Click(object sender, EventArgs e)
    {
      txtStatus.Text = "";
    }

    private void btnAnalyze_Click(object sender, EventArgs e)
    {
      System.Text.StringBuilder l_sb;

      // With AnalyzeAutomatic set, the button does nothing.
      if (!OCR1.AnalyzeAutomatic)
      {
        Enable(false);

        txtStatus.Text = "Starting Analyze...";

        Thread t = OCR1.Process_Analyze();

        // Waits on the UI thread. DoEvents keeps the window painting while both run buttons stay
        // disabled.
        while (t.IsAlive)
        {
          DisplayStats(true);

          Application.DoEvents();

          Thread.Sleep(500);
        }

        btnClearStatus.Enabled = true;

        if (OCR1.ThreadError) // There was an error. Display the message
        {
          MessageBox.Show("ERROR: " + OCR1.ThreadErrorMessage);
        }

        l_sb = new StringBuilder();
        l_sb.AppendLine(OCR1.ProductName);
        l_sb.AppendLine(OCR1.AnalyzeResultsStatusMessage);
        l_sb.AppendLine(OCR1.AnalzyeResults.ToString());

        if (OCR1.AnalyzeResultsVerbose)
          MessageBox.Show(l_sb.ToString());

        if (OCR1.AnalzyeResultsDemo != null)
        {
          Form l_F = new Form();
          l_F.Text = "Analyze Thumbnail";
          l_F.AutoSize = true;
          l_F.FormBorderStyle = FormBorderStyle.FixedDialog;
          l_F.MaximizeBox = false;
          l_F.Location = new Point(100, 100);

          PictureBox l_pb = new PictureBox();
          l_pb.Image = OCR1.AnalzyeResultsDemo;
          l_pb.SizeMode = PictureBoxSizeMode.AutoSize;

          l_F.Controls.Add(l_pb);
          l_F.ShowDialog();
        }

        Enable(true);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.txtStatus = new System.Windows.Forms.TextBox();
      this.btnProcess = new System.Windows.Forms.Button();
      this.OCR1 = new BribeDor.OCR(this.components);
      this.btnAnalyze = new System.Windows.Forms.Button();
      this.btnClearStatus = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // txtStatus
      //
      this.txtStatus.Location = new System.Drawing.Point(11, 14);
      this.txtStatus.Multiline = true;
      this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtStatus.Size = new System.Drawing.Size(240, 288);
      this.txtStatus.TabIndex = 0;
      this.txtStatus.Text = "";
      //
      // btnProcess
      //
      this.btnProcess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnProcess.Location = new System.Drawing.Point(272, 232);
      this.btnProcess.Name = "btnProcess";
      this.btnProcess.Size = new System.Drawing.Size(72, 71);
      this.btnProcess.TabIndex = 1;
      this.btnProcess.Text = "Run an Process";
      this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
      //
      // OCR1
      //
      this.OCR1.DefaultFolder = "C:\\Program Files\\OCR_Eng(v5.0)\\";
      this.OCR1.ProcessOptions = BribeDor.ProcessType.Process;
      this.OCR1.ResizeBitmap = 1m;
      this.OCR1.OCRType = BribeDor.OCRType.Text;
      //
      // btnAnalyze
      //
      this.btnAnalyze.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnAnalyze.Location = new System.Drawing.Point(272, 152);
      this.btnAnalyze.Name = "btnAnalyze";
      this.btnAnalyze.Size = new System.Drawing.Size(72, 71);
      this.btnAnalyze.TabIndex = 2;
      this.btnAnalyze.Text = "Analyze Sample";
      this.btnAnalyze.Click += new System.EventHandler(this.btnAnalyze_Click);
      //
      // btnClearStatus
      //
      this.btnClearStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnClearStatus.Location = new System.Drawing.Point(272, 40);
      this.btnClearStatus.Name = "btnClearStatus";
      this.btnClearStatus.Size = new System.Drawing.Size(72, 71);
      this.btnClearStatus.TabIndex = 3;
      this.btnClearStatus.Text = "Clear Status";
      this.btnClearStatus.Click += new System.EventHandler(this.btnClearStatus_Click);
      //
      // App
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
      this.ClientSize = new System.Drawing.Size(352, 317);
      this.Controls.Add(this.btnClearStatus);
      this.Controls.Add(this.btnAnalyze);
      this.Controls.Add(this.btnProcess);
      this.Controls.Add(this.txtStatus);
      this.Name = "App";
      this.ShowInTaskbar = false;
      this.Text = "App";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.App_Load);
      this.ResumeLayout(false);
    }
    #endregion




    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.Run(new App());
    }

    private void App_Load(object sender, EventArgs e)
    {
      Enable(false);
      btnClearStatus.Enabled = false;

      #region ActivationKey, don't remove!

	  // Register a free 30-day Trial
	  
      OCR1.ProductName = "BribeDor";
      OCR1.CustomerName = "OCRTrial";
      OCR1.OrderID = "666";
      OCR1.RegistrationCodes = "YOUR-REGISTRATION-CODES";
	  OCR1.ActivationKey = "YOUR-ACTIVATION-KEY";

      #endregion

      // An empty key or "demo" in any letter case counts as unregistered.
      if (OCR1.ActivationKey.Trim() == "" || OCR1.ActivationKey.Trim().ToUpper() == "DEMO")
      {
        MessageBox.Show("Please register a free 30-day Trial at www.ocr-vendor.example");
      }

      txtStatus.Text = "OCR File Path: " + OCR1.DefaultFolder;
      OCR1.OCRType = OCRType.Text;
      OCR1.ResizeBitmap = 2;
      OCR1.RemoveHorizontal = 0; // height to remove single row horizonal lines; default is 0
      OCR1.RemoveVertical = 0;  // height to remove single column vertical lines; default is 0
      OCR1.ErrorCorrection = BribeDor.ErrorCorrectionTypes.None;
      OCR1.StartStopCodesRequired = false;

      OCR1.BitmapImageFile = System.IO.Path.Combine(OCR1.DefaultFolder, "Samples", "numbersampleBMP.BMP");  
	  
      // l_H takes everything below l_Y, so the region always reaches the bottom edge of the image.
      Point p = OCR1.PictureBox.ImageDimensions(); // get image dimensions   
      int l_X = OCR1.PictureBox.CoordinatesX(p.X, 0.40);
      int l_Y = OCR1.PictureBox.CoordinatesY(p.Y, 0.40);
      int l_W = OCR1.PictureBox.CoordinatesX(p.X, 0.20);
      int l_H = p.Y - l_Y;
      // Angles other than 90, 180 and 270 leave the crop unrotated.
      OCR1.SetRegion(l_X, l_Y, l_W, l_H, 0); // rotate = 90, 180, 270
      OCR1.PageNumber = 1;
      
      OCR1.Statistics = false;
      OCR1.LoadPictureBox(OCR1.BitmapImage);

      // The setter keeps Brightness within 1 to 9.9. Here 7.0 becomes 7.1, 9.9 drops to 5.2 and
      // 1.0 rises to 2.
      if (OCR1.Brightness >= 9.9)
      {
        OCR1.Brightness = 5.2;
      }
      else if (OCR1.Brightness <= 1)
      {
        OCR1.Brightness = 2;
      }
      else
      {
        OCR1.Brightness += 0.1;
      }

      OCR1.SetDefaults();

      // The code must equal day of month times month when VerifyHost runs; day 14 of month 3 gives
      // 42. A mismatch makes Chez throw.
      bool l_Verify = OCR1.Chez(this, DateTime.Now.Day * DateTime.Now.Month);

      Enable(true);
    }

    void btnProcess_Click(object sender, System.EventArgs e)
    {
      btnClearStatus.Enabled = false;

      // Without a loaded image and a file name, the button does nothing.
      if (OCR1.BitmapImage != null && OCR1.BitmapImageFile.Length > 0)
      {
        Enable(false);

        txtStatus.Text = "Starting...";

        Thread t = OCR1.Process_Start();

        while (t.IsAlive) // update the status bar
        {
          DisplayStats(true);
          Application.DoEvents();
          Thread.Sleep(500);
        }

        btnClearStatus.Enabled = true;

        if (OCR1.ThreadError) // There was an error. Display the message
        {
          MessageBox.Show("ERROR: " + OCR1.ThreadErrorMessage);
        }

        // Text holds the recognized text only when licensed, on trial or host-verified; otherwise
        // it holds the demo message.
        MessageBox.Show(OCR1.Text.Trim());

        Enable(true);
      }

    }
  }
}
