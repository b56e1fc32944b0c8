/*
 * Provides a date-range search term made of two DevExpress date pickers joined by a "to" label.
 * SearchValue saves and restores both dates as the text "[start][end]". SearchText builds a range
 * clause with yyyyMMdd dates, and pressing Enter in either picker raises SearchTextChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Search
{
    public class DateSearchTermText : UserControl, ISearchTermText
    {
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit endDateEdit;

        private System.ComponentModel.IContainer components = null; // Required designer variable.

        public DateSearchTermText()
        {
            InitializeComponent();
            this.CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
        }

        public event EventHandler SearchTextChanged;

        public string SearchType
        {
            get
            {
                return "DateTime";
            }
        }

        /// <summary>
        /// Looks only at the start date, so a range with an end date alone still counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (startDateEdit.DateTime <= DateTimeUtil.MIN_VALUE);
            }
        }

        /// <summary>
        /// False because SearchText ignores the how argument.
        /// </summary>
        public bool SupportsHow
        {
            get { return false; }
        }

        public string SearchValue
        {
            get
            {
                // A range is saved only when both pickers show text.
                if (String.IsNullOrWhiteSpace(startDateEdit.Text) || String.IsNullOrWhiteSpace(endDateEdit.Text))
                {
                    return string.Empty;
                }
                return string.Format("[{0}][{1}]", startDateEdit.Text, endDateEdit.Text);
            }
            set
            {
                // A blank value leaves both pickers unchanged.
                if (String.IsNullOrWhiteSpace(value))
                {
                    return;
                }
   
                try
                {
                    // Parse date values.
                    int openBracket = value.IndexOf("[", 0);
                    // Each part is the text between the next '[' and the ']' that follows it.
                    // DateTime.Parse uses the current culture, and .Date drops the time of day.
                    int closeBracket = value.IndexOf("]", openBracket);
                    startDateEdit.DateTime = DateTime.Parse(value.Substring(openBracket + 1, closeBracket - (openBracket + 1))).Date;

                    openBracket = value.IndexOf("[", closeBracket);
                    closeBracket = value.IndexOf("]", openBracket);
                    endDateEdit.DateTime = DateTime.Parse(value.Substring(openBracket + 1, closeBracket - (openBracket + 1))).Date;
                }
                catch (Exception e)
                {
                    // A missing bracket or unparsable date is only logged. The start date may
                    // already be set when the end date fails.
                    CMSLogger.Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// For type "t" and field "f" the result is "(TYPE:t AND (f:[startDate TO endDate]))", with
        /// both dates in invariant yyyyMMdd form. " TO end" is left out when the end date is below
        /// DateTimeUtil.MIN_VALUE.
        /// </summary>
        public string SearchText(string type, string field, string how)
        {
            StringBuilder searchText = new StringBuilder();
            
            if (!String.IsNullOrEmpty(type))
            {
                searchText.AppendFormat("(TYPE:{0} AND ", type);
            }

            searchText.Append("(");

            if (!String.IsNullOrEmpty(field))
            {
                searchText.AppendFormat("{0}:", field);
            }

            searchText.Append("[");
            searchText.Append(startDateEdit.DateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            if (endDateEdit.DateTime >= DateTimeUtil.MIN_VALUE)
            {
                searchText.Append(" TO ");
                searchText.Append(endDateEdit.DateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            }
            searchText.Append("]");
            
            searchText.Append(")");

            if (!String.IsNullOrEmpty(type))
            {
                searchText.AppendFormat(")", type);
            }

            return searchText.ToString();
        }

        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            // Fires only when the start date is at or above DateTimeUtil.MIN_VALUE, whichever
            // picker had focus.
            if (e.KeyChar == '\r' && startDateEdit.DateTime >= DateTimeUtil.MIN_VALUE && SearchTextChanged != null)
            {
                SearchTextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();

            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();

            this.SuspendLayout();

            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(4, 3);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(146, 20);
            this.startDateEdit.TabIndex = 0;
            this.startDateEdit.KeyPress += new KeyPressEventHandler(OnKeyPressed);
            this.startDateEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.startDateEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.startDateEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            this.labelControl1.Location = new System.Drawing.Point(156, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(10, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "to";

            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(172, 3);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(146, 20);
            this.endDateEdit.TabIndex = 2;
            this.endDateEdit.KeyPress += new KeyPressEventHandler(OnKeyPressed);
            this.endDateEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.endDateEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.endDateEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.startDateEdit);
            this.Name = "DateSearchTermText";
            this.Size = new System.Drawing.Size(322, 32);

            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
