/*
 * A two-date range editor for post searches. The user picks a start and an end date, and
 * SearchText turns them into two query parameters on the caller's field: one requires the value to
 * be on or after the start date, the other on or before the end date. Pressing Enter in either
 * date box raises SearchTextChanged so the host can rerun the search, but only when the start date
 * is not below DateTimeUtil.MIN_VALUE.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Legal.Ireland.Post;
using CMS.Ui.Forms;
using CMS.Business.User;

namespace CMSStandardReportsLibrary.Post_Register {
   public class DatePostSearchTermText : System.Windows.Forms.UserControl, CMS.Legal.Ireland.Post.IPostSearchTermText {
      [field: NonSerialized]
      public event EventHandler SearchTextChanged;

      public bool IsEmpty {
         // Emptiness depends only on the start date. The end date is never checked, so a range
         // with only an end date set still counts as empty.
         get { return this.startDateEdit.DateTime <= DateTimeUtil.MIN_VALUE; }
      }

      public bool SupportsHow {
         get { return false; }
      }

      private System.ComponentModel.IContainer components = null;
      private DevExpress.XtraEditors.DateEdit startDateEdit;
      private DevExpress.XtraEditors.LabelControl labelControl1;
      private DevExpress.XtraEditors.DateEdit endDateEdit;

      public DatePostSearchTermText() {
         // This call is required by the Designer.
         InitializeComponent();

         this.CustomInitializeComponent();
      }

      private void CustomInitializeComponent() {
      }

      /// <summary>
      /// The how argument is ignored, which matches SupportsHow returning false. Both parameters
      /// use the same type field and are combined with AND.
      /// </summary>
      public List<DDQueryParameter> SearchText(string type, string how) {
         List<DDQueryParameter> parms = new List<DDQueryParameter>();
         parms.Add(new DDQueryParameter(type, this.startDateEdit.DateTime, " AND ", " >= "));
         parms.Add(new DDQueryParameter(type, this.endDateEdit.DateTime, " AND ", " <= "));

         return parms;
      }

      private void OnKeyPressed(object sender, KeyPressEventArgs e) {
         if (e.KeyChar == '\r') {
            if (this.startDateEdit.DateTime >= DateTimeUtil.MIN_VALUE)
               if (this.SearchTextChanged != null)
                  this.SearchTextChanged(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing) {
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
			this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
			((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// startDateEdit
			// 
			this.startDateEdit.EditValue = null;
			this.startDateEdit.Location = new System.Drawing.Point(4, 3);
			this.startDateEdit.Name = "startDateEdit";
			this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.startDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.startDateEdit.Size = new System.Drawing.Size(146, 20);
			this.startDateEdit.TabIndex = 0;
			this.startDateEdit.KeyPress += new KeyPressEventHandler(this.OnKeyPressed);
			this.startDateEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.startDateEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.startDateEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(156, 8);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(10, 13);
			this.labelControl1.TabIndex = 1;
			this.labelControl1.Text = "to";
			// 
			// endDateEdit
			// 
			this.endDateEdit.EditValue = null;
			this.endDateEdit.Location = new System.Drawing.Point(172, 3);
			this.endDateEdit.Name = "endDateEdit";
			this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.endDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.endDateEdit.Size = new System.Drawing.Size(146, 20);
			this.endDateEdit.TabIndex = 2;
			this.endDateEdit.KeyPress += new KeyPressEventHandler(this.OnKeyPressed);
			this.endDateEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.endDateEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.endDateEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			// 
			// DatePostSearchTermText
			// 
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
