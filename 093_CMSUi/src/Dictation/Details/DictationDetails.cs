/*
 * Shows a dictation's title, creator, assigned user and priority in a small form, with one cached
 * form per dictation ID. Callers go through GetInstance, which looks the ID up in a static table
 * shared by every instance. It builds a new form when none is cached or the cached one is
 * disposed, then refreshes the fields from the given data. Dispose removes the entry again, so a
 * disposed form is not handed out later.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Dictation;
using CMS.Business.User;
using CMS.Business.Client;

namespace CMS.Ui.Dictation.Details
{
	public class DictationDetails : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox priorityText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox creatorText;
        private System.Windows.Forms.TextBox titleText;
        private System.Windows.Forms.TextBox userText;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Maps a dictation ID to its form; static, so the map spans all instances of this form.
        /// </summary>
        protected static Hashtable dictations = new Hashtable();
        /// <summary>
        /// Last dictation shown; Dispose uses its ID to drop the cache entry.
        /// </summary>
        protected DictationInfo dictationInfo = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Protected, so code outside the class and its subclasses obtains forms through
		/// GetInstance, which keeps the cache in step.
		/// </summary>
		protected 
        DictationDetails(DictationInfo dictationInfo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            CustomInitializeComponent();

            this.Dictation = dictationInfo;
		}

        public static DictationDetails 
            GetInstance(DictationInfo dictationInfo)
        {
            DictationDetails form = (DictationDetails)dictations[dictationInfo.ID];
            if(form == null)
            {
                form = new DictationDetails(dictationInfo);
                dictations.Add(dictationInfo.ID, form);
            }
            else if(form.IsDisposed)
            {
                form = new DictationDetails(dictationInfo);
                // Remove before Add, because Hashtable.Add throws when the key is still present.
                dictations.Remove(dictationInfo.ID);
                dictations.Add(dictationInfo.ID, form);
            }
            // Runs on every path, so a reused form also shows the latest field values.
            form.Dictation = dictationInfo;
            return form;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.priorityText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.creatorText = new System.Windows.Forms.TextBox();
            this.titleText = new System.Windows.Forms.TextBox();
            this.userText = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // priorityText
            // 
            this.priorityText.Location = new System.Drawing.Point(104, 135);
            this.priorityText.Name = "priorityText";
            this.priorityText.Size = new System.Drawing.Size(193, 20);
            this.priorityText.TabIndex = 112;
            this.priorityText.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(33, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 20);
            this.label3.TabIndex = 113;
            this.label3.Text = "Priority";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // creatorText
            // 
            this.creatorText.Location = new System.Drawing.Point(105, 73);
            this.creatorText.Name = "creatorText";
            this.creatorText.Size = new System.Drawing.Size(193, 20);
            this.creatorText.TabIndex = 107;
            this.creatorText.Text = "";
            // 
            // titleText
            // 
            this.titleText.Location = new System.Drawing.Point(105, 42);
            this.titleText.Name = "titleText";
            this.titleText.Size = new System.Drawing.Size(167, 20);
            this.titleText.TabIndex = 106;
            this.titleText.Text = "";
            // 
            // userText
            // 
            this.userText.Location = new System.Drawing.Point(105, 104);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(193, 20);
            this.userText.TabIndex = 108;
            this.userText.Text = "";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 20);
            this.label12.TabIndex = 111;
            this.label12.Text = "Title";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 20);
            this.label2.TabIndex = 110;
            this.label2.Text = "Assigned User";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 20);
            this.label1.TabIndex = 109;
            this.label1.Text = "Creator";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DictationDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(308, 196);
            this.Controls.Add(this.priorityText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.creatorText);
            this.Controls.Add(this.titleText);
            this.Controls.Add(this.userText);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "DictationDetails";
            this.Text = "CMS - Dictation Details";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Renumbers the tab order from 0 so Tab moves through title, creator, user, then priority.
        /// </summary>
        private void CustomInitializeComponent()
        {
            titleText.TabIndex = 0;
            creatorText.TabIndex = 1;
            userText.TabIndex = 2;
            priorityText.TabIndex = 3;
        }

        protected override void 
        Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // Drops this form from the shared cache so the next GetInstance for this ID builds
                // a fresh form.
                if (dictationInfo != null)
                    dictations.Remove(dictationInfo.ID);
            }
            base.Dispose( disposing );
        }

        public DictationInfo
        Dictation
        {
            // Expects value, value.Creator and value.User to be non-null, since each is
            // dereferenced to fill the text boxes.
            set
            {
                dictationInfo = value;
                titleText.Text = value.Name;
                creatorText.Text = value.Creator.FriendlyName;
                userText.Text = value.User.FriendlyName;
                priorityText.Text = value.Priority.ToString();
            }
        }

        #region Form Control Events
		private void exitButton_Click(object sender, System.EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
		    Close();
		}
        #endregion
    }
}
