/*
 * Sets what the shared check-in/check-out button shows, and extracts a numeric document id, from
 * the active workbook's full path and read-only flag. Both members split the path on backslashes
 * and read numeric segments counted from the end, so the last segment (the file name) is never
 * parsed. SetButtonState always gives the Office 2003 command bar button and the 2007 ribbon
 * button the same Enabled and Caption. DocumentId returns -1 instead of throwing when it cannot
 * read a path.
 */
using System;
using System.IO;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using ValvaTor;
using log4net;

namespace CMSOfficeExcelUniversalAddInLibrary
{
    public class ExcelUtil
    {
        /// <summary>
        /// Both buttons must be assigned before SetButtonState changes anything; while either is
        /// null it returns at once and leaves both untouched.
        /// </summary>
        public static ADXCommandBarButton checkinCheckoutButton2003 = null;
        public static ADXRibbonButton checkinCheckoutButton2007 = null;

        /// <summary>
        /// Each read goes back through the add-in module's current instance, so callers get
        /// whatever Excel application it holds at that moment.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Application Application
        {
            get
            {
                return AddinModule.CurrentInstance.ExcelApp;
            }
        }

        /// <summary>
        /// The caption ends as File, Checkout or Checkin (the enum names), or stays empty with the
        /// buttons disabled when no workbook name can be read.
        /// </summary>
        public static void SetButtonState()
        {
            if (ExcelUtil.checkinCheckoutButton2003 == null || ExcelUtil.checkinCheckoutButton2007 == null)
            {
                return;
            }

            // Buttons start disabled with no caption, so any early return leaves them in that
            // state.
            ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = false;
            ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = string.Empty;

            string fileName = string.Empty;
            bool isReadOnly = false;

            // COM access to the workbook can throw; if it does, the error is logged, the buttons
            // stay disabled and blank, and Visible is left unchanged.
            try
            {
                if (ExcelUtil.Application.ActiveWorkbook != null)
                {
                    fileName = ExcelUtil.Application.ActiveWorkbook.FullName;
                    isReadOnly = ExcelUtil.Application.ActiveWorkbook.ReadOnly;
                }
            }
            catch (Exception ex)
            {
                AddInLogger.Logger.Error(ex);
                return;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            else if (fileName.IndexOf("\\") == -1)
            {
                ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
                ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = false;
                return;
            }

            string[] paths = fileName.Split('\\');
            try
            {
                // Read-only layout: for example, C:\a\12-3\45\7\book.xlsx splits into 6 segments,
                // where 7 is the version, 45 is the document and 12-3 is the dash pair, which
                // gives Checkout.
                if (isReadOnly)
                {
                    // Shorter paths show File, because this branch needs one segment more than the
                    // four it reads from the end.
                    if (paths.Length < 5)
                    {
                        ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                        ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                        ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
                        return;
                    }

                    // A non-numeric segment throws here, and the catch below logs it and shows
                    // the file as a plain file.
                    int versionId = Convert.ToInt32(paths[paths.Length - 2]);
                    int documentId = Convert.ToInt32(paths[paths.Length - 3]);
                    // The fourth segment from the end must split on '-' into exactly two parts, or
                    // the caption is File.
                    string[] versionPath = paths[paths.Length - 4].Split('-');

                    if (versionPath.Length != 2)
                    {
                        ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                        ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                        ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
                        return;
                    }

                    // The parsed values are discarded; these calls only check that both parts are
                    // integers, and a failure lands in the catch below.
                    Int32.Parse(versionPath[0]);
                    Int32.Parse(versionPath[1]);
                    ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                    ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                    ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.Checkout.ToString();
                }
                else
                {
                    // Writable layout: for example, C:\12-3\7\book.xlsx splits into 4 segments,
                    // where 7 is the version and 12-3 is the dash pair, which gives Checkin. This
                    // branch reads no document segment.
                    if (paths.Length < 4)
                    {
                        ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                        ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                        ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
                        return;
                    }

                    int versionId = Convert.ToInt32(paths[paths.Length - 2]);
                    string[] versionPath = paths[paths.Length - 3].Split('-');

                    if (versionPath.Length != 2)
                    {
                        ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                        ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                        ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
                        return;
                    }
                    Int32.Parse(versionPath[0]);
                    Int32.Parse(versionPath[1]);

                    ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                    ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                    ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.Checkin.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any conversion failure in either branch falls back to a visible, enabled File
                // button.
                AddInLogger.Logger.Error(ex);
                ExcelUtil.checkinCheckoutButton2003.Visible = ExcelUtil.checkinCheckoutButton2007.Visible = true;
                ExcelUtil.checkinCheckoutButton2003.Enabled = ExcelUtil.checkinCheckoutButton2007.Enabled = true;
                ExcelUtil.checkinCheckoutButton2003.Caption = ExcelUtil.checkinCheckoutButton2007.Caption = ExcelStates.File.ToString();
            }
        }

        /// <summary>
        /// Returns -1 when there is no workbook, the COM read fails, the name has no backslash,
        /// there are too few segments, or a segment is not numeric.
        /// </summary>
        public static int DocumentId
        {
            get
            {
                string fileName = string.Empty;
                bool isReadOnly = false;

                try
                {
                    if (ExcelUtil.Application.ActiveWorkbook == null)
                    {
                        return -1;
                    }

                    fileName = ExcelUtil.Application.ActiveWorkbook.FullName;
                    isReadOnly = ExcelUtil.Application.ActiveWorkbook.ReadOnly;
                }
                catch (Exception)
                {
                    return -1;
                }

                if (string.IsNullOrEmpty(fileName) || fileName.IndexOf("\\") == -1)
                {
                    return -1;
                }

                string[] paths = fileName.Split('\\');
                try
                {
                    if (isReadOnly)
                    {
                        // For a read-only workbook the id is the third segment from the end, but
                        // the version segment is converted first, so a non-numeric version also
                        // gives -1.
                        if (paths.Length < 5)
                        {
                            return -1;
                        }

                        int versionId = Convert.ToInt32(paths[paths.Length - 2]);
                        return Convert.ToInt32(paths[paths.Length - 3]);
                    }
                    else
                    {
                        // For a writable workbook this returns the second segment from the end,
                        // which SetButtonState reads as the version, and does not check the dash
                        // segment, so a path shown as File can still yield a number.
                        if (paths.Length < 4)
                        {
                            return -1;
                        }

                        return Convert.ToInt32(paths[paths.Length - 2]);
                    }
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }
    }
}
