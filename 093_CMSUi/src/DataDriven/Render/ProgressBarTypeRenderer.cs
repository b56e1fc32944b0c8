/*
 * Shows a numeric value as a percentage-filled progress bar. Initialise reads the lower and upper
 * bounds and a show-percentage flag. SetValue maps an incoming number onto 0–100 and stores "value
 * of upper" text in the bar's Tag. When percentages are turned off, a display-text handler shows
 * that Tag text in place of the percentage. Value reads back the bar position, so it returns the
 * percentage rather than the raw number.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Config;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	public class ProgressBarTypeRenderer : ADefaultRenderer 
	{
		private static readonly string UPPER_VALUE = "upper.value";
		private static readonly string LOWER_VALUE = "lower.value";
		private static readonly string SHOW_PERCENTAGE = "show.percentage";
		
		private DevExpress.XtraEditors.ProgressBarControl progressBar;

		private bool showPercentage = false;
		private double upperValue = 100;
		private double lowerValue = 0;
		private int percentage = 0;
		private int step = 1;

		/// <summary>
		/// This field and currentValue are not assigned in this class.
		/// </summary>
		protected Hashtable configAttributes = null;
		protected object currentValue = null;

		private System.ComponentModel.IContainer components = null;


		public ProgressBarTypeRenderer() : base(  ) {  
			InitializeComponent();
			// Runs after the designer layout so that Height already holds the designer's height of
			// 29.
			CustomInitializeComponent();
		}

		public override event System.EventHandler ValueChanged;
		
		public override bool Initialise( Hashtable configAttributes ) {
			if ( !base.Initialise( configAttributes ) ) {
				return false;
			}

			if ( configAttributes.ContainsKey ( UPPER_VALUE ) ) {
				// Convert.ToInt32 rounds to the nearest whole number, with ties going to the even
				// one; for example, "12.5" becomes 12 and "13.5" becomes 14.
				upperValue = Convert.ToInt32( Convert.ToDouble( configAttributes[UPPER_VALUE] ) );
			}

			if ( configAttributes.ContainsKey ( LOWER_VALUE ) ) {
				lowerValue = Convert.ToInt32( Convert.ToDouble( configAttributes[LOWER_VALUE] ) );
			}
			// Keeps the range non-empty so the division in CalculatePercentage can't be by zero;
			// for example, lower 50 and upper 20 gives upper 51.
			if ( upperValue <= lowerValue ) {
				upperValue = lowerValue + 1;
			}

			if ( configAttributes.ContainsKey ( SHOW_PERCENTAGE ) ) {
				showPercentage = Convert.ToBoolean( configAttributes[SHOW_PERCENTAGE] );
			}

			// For example, bounds 0 to 100 give 1, and bounds 0 to 40 give 0.
			step = Convert.ToInt32( ( upperValue - lowerValue ) / 100 );

			progressBar.Properties.Step = 1;
			progressBar.Properties.PercentView = showPercentage;
			progressBar.Properties.ShowTitle = true;

			if ( !showPercentage ) {
				// Shows text such as "50 of 200" in place of the percentage.
				progressBar.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler( (sender, args) => {
					args.DisplayText = string.Format( "{0}", progressBar.Tag );
				});
			}

			return true;
		}

		public override bool DisplayOnly {
			get {
				return displayOnly;
			}
			set {
				displayOnly = value;
				progressBar.Properties.ReadOnly = value;
			}
		}

		public override object Value {
			get {
				// Returns the percentage position from 0 to 100, not the value that was set.
				return progressBar.Position;
			}
			set {
				SetValue( value, true );

			}
		}

		public override void SetValue( object value, bool notifyChanges ) {
			// Null values and values that can't be converted to an int are ignored, and no event
			// is raised for them.
			if ( value == null ) { return; }

			int newInt = 0;
			try {
				newInt = Convert.ToInt32( value );
			} catch ( Exception ) {
				return;
			}
			if ( newInt < int.MinValue || newInt > int.MaxValue ) { return; }
			
			// The unrounded double is used here, so a value of 12.7 is shown in the text as "12.7
			// of …".
			CalculatePercentage( Convert.ToDouble( value ) );

			RunValidation();

            if (notifyChanges && !DisplayOnly && ValueChanged != null)
                ValueChanged(this, new EventArgs());
		}
		
		private void CalculatePercentage( double newValue ) {
			// Values at or below the lower bound show 0 and values at or above the upper bound
			// show 100; for example, with bounds 0 to 200 a value of 50 gives 25.
			if ( newValue <= lowerValue ) percentage = 0;
			if ( newValue >= upperValue ) percentage = 100;
			if ( newValue < upperValue && newValue > lowerValue ) percentage = Convert.ToInt32( ( ( ( newValue - lowerValue ) / ( upperValue - lowerValue ) ) * 100 ) );
			
			progressBar.Tag = string.Format( "{0} of {1}", newValue, upperValue );
			progressBar.Position = percentage;
		}

		public override object CopyValue {
			set {
				// Anything that isn't an int becomes -1; with the default bounds this shows 0
				// percent and the text "-1 of 100".
				Value = value is int ? value : -1;
			}
		}

		protected override Control getValueControl() {
			return progressBar;
		}

		private void CustomInitializeComponent() {
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
			this.ddLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(93, 3);
			this.progressBar.Name = "comboBox";
			this.progressBar.Size = new System.Drawing.Size(180, 21);
			this.progressBar.TabIndex = 0;
            this.progressBar.EditValue = string.Empty;
			this.progressBar.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.progressBar.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			// 
			// label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 7);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 2;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DivisionTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.ddLabel);
			this.Name = "DivisionTypeRenderer";
			this.Size = new System.Drawing.Size(276, 29);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
