/*
 * Renders a clickable label that opens a link and holds no field value. SetValue, the Value and
 * CopyValue setters, the DisplayOnly setter and SetLocations do nothing, and Value always returns
 * an empty string. Initialise reads an optional label title and URL. When info is a data-driven
 * case with an ID other than -1, it fills case fields into the URL. A click starts the URL, or the
 * label text when there is no URL, and shows any start error in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using CMS.Business;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using System.Diagnostics;


namespace CMS.Ui.DataDriven.Render
{
    public class HyperlinkTypeRenderer : ADefaultRenderer
    {
        private System.Windows.Forms.Label sectionLabel;

        /// <summary>
        /// Configuration key for the link target.
        /// </summary>
        private static String URL = "url";
        private String url = String.Empty;

        private System.ComponentModel.IContainer components = null;

        public HyperlinkTypeRenderer()
        {
            this.InitializeComponent();
        }

        public override event System.EventHandler ValueChanged;

        public override bool DisplayOnly
        {
            get
            {
                return this.displayOnly;
            }
            set
            {
            }
        }

        public override bool Initialise(System.Collections.Hashtable config)
        {
            if (!base.Initialise(config))
            {
                return false;
            }

            if (config.ContainsKey(ADefaultRenderer.LABEL_TITLE))
            {
                this.labelOverride = (String)config[ADefaultRenderer.LABEL_TITLE];
            }

            if (config.ContainsKey(HyperlinkTypeRenderer.URL))
            {
                this.url = (String)config[HyperlinkTypeRenderer.URL];
                // Substitution needs a case with an ID other than -1. Otherwise the configured URL
                // is kept as written.
                if (null != this.info && ((this.info is IDataDrivenCaseInfo)) && this.info.ID != -1)
                {
                    this.url = DocumentLibraryUtil.Instance.TextSubstitution(new CaseInfoDescriptor(this.info as IDataDrivenCaseInfo), this.url);
                }
            }

            // sectionLabel is the only control added to this renderer, so it takes ddLabel's font,
            // colours and alignment.
            this.sectionLabel.Font = this.ddLabel.Font;
            this.sectionLabel.ForeColor = this.ddLabel.ForeColor;
            this.sectionLabel.BackColor = this.ddLabel.BackColor;
            this.sectionLabel.TextAlign = this.ddLabel.TextAlign;

            this.sectionLabel.Click += new EventHandler(OnHyperlinkClicked);

            return true;
        }

        private void OnHyperlinkClicked(object sender, EventArgs e)
        {
            // With no URL configured, the label text itself is started. For example, a label that
            // reads as a web address opens that address.
            string hyperlink = String.IsNullOrEmpty(this.url) ? this.Label : this.url;
            Process p = new Process();
            p.StartInfo.FileName = hyperlink;
            try
            {
                // Process.Start throws Win32Exception when the target cannot be opened and
                // InvalidOperationException when no file name is set. Both are shown to the user
                // instead of propagating.
                p.Start();
            }
            catch (Win32Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public override string Label
        {
            get
            {
                return base.Label;
            }
            set
            {
                base.Label = value;
                // Keeps the visible label text in step with the base label.
                this.sectionLabel.Text = this.ddLabel.Text;
            }
        }

        public override void SetValue(Object value, bool notifyChanges)
        {
        }

        public override object Value
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public override object CopyValue
        {
            set
            {
            }
        }

        public override void SetLocations(int width)
        {
        }

        protected override Control getValueControl()
        {
            // The link label is the value control, since there is no editor.
            return this.sectionLabel;
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.sectionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // sectionLabel
            // 
            this.sectionLabel.AutoSize = true;
            this.sectionLabel.Location = new System.Drawing.Point(8, 8);
            this.sectionLabel.Name = "label";
            this.sectionLabel.Size = new System.Drawing.Size(50, 13);
            this.sectionLabel.TabIndex = 0;
            this.sectionLabel.Text = string.Empty;
            this.sectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HyperlinkTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionLabel);
            this.Name = "HyperlinkTypeRenderer";
            this.Size = new System.Drawing.Size(66, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
