/*
 * Percentage editor built on the string renderer. It turns the inherited text box into a numeric
 * masked editor, reads the decimal places and an integer range from the config table, and rejects
 * out-of-range edits as they are typed. Value converts between decimals and the string kept in
 * currentEditValue, and the getter turns that string back into a decimal.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

#endregion

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for PercentageTypeRenderer.
	/// </summary>
	public class PercentageTypeRenderer : StringTypeRenderer
	{
		//Attr
		private static string PERCISION_ATTR    = "decimal.places";
		private static string MAX_VALUE         = "maxValue";
		private static string MIN_VALUE         = "minValue";

		/// <summary>
		/// The defaults span the whole int range, so no edit is rejected until minValue or maxValue
		/// is configured.
		/// </summary>
		private int maxValue                    = int.MaxValue;
		private int minValue                    = int.MinValue;

		private IContainer components           = null;

		/// <summary>
		/// constructor
		/// </summary>
		public PercentageTypeRenderer() : base()
		{
			//Required for the Windows Form Designer support
			InitializeComponent();
		}

		#region Renderer Methods following
		/// <summary>
		/// override the StringTypeRenderer.Initialise
		/// </summary>
		/// <param name="configAttributes"></param>
		/// <returns></returns>
		public override bool Initialise( Hashtable configAttributes )
		{
			// This is hooked before the base call, so range checks apply even when Initialise
			// returns early for a null table.
			this.textBox.EditValueChanging  +=new ChangingEventHandler(OnEditEditValueChanging);

			//Call base method first.
			if (!base.Initialise(configAttributes))
				return false;

			if (configAttributes == null)
				return true;

			//Sort attributes
			if (configAttributes.ContainsKey(PERCISION_ATTR))
			{
				// Convert.ToInt32 turns a null entry into 0 and throws on text that is not a whole
				// number.
				int decimalPlaces                    = Convert.ToInt32(configAttributes[PERCISION_ATTR]);

				//Construct the decimal places
				StringBuilder precisionString        = new StringBuilder();
				// For example, 2 places builds ".##" and gives the mask "##0.## %%;", while 0
				// places leaves the string empty and gives "##0 %%;".
				if (decimalPlaces != 0)
				{
					precisionString.Append('.');
					for (int i=0 ; i < decimalPlaces ; i++ )
					{
						precisionString.Append('#');
					}
				}

				this.textBox.Properties.Mask.EditMask                = string.Format("##0{0} %%;", precisionString.ToString());
			}

			if (configAttributes.ContainsKey(MAX_VALUE))
			{
				maxValue                   = Convert.ToInt32( configAttributes[MAX_VALUE] );
			}

			if (configAttributes.ContainsKey(MIN_VALUE))
			{
				minValue                   = Convert.ToInt32( configAttributes[MIN_VALUE] );
			}

			return true;
		}

		/// <summary>
		/// Cancels an edit whose text parses as a decimal outside minValue..maxValue, such as 150
		/// against a maximum of 100. Text that does not parse is let through.
		/// </summary>
		private void OnEditEditValueChanging( object sender, ChangingEventArgs e )
		{
			decimal newValue    = 0M;
			if (decimal.TryParse(Convert.ToString(e.NewValue), out newValue))
				if (newValue < minValue || newValue > maxValue)
					e.Cancel    = true;

		}

		public override object Value
		{
			get
			{
				return Convert.ToDecimal( this.currentEditValue );
			}
			set
			{
				// A null value, or one Convert.ToDecimal rejects, leaves both the editor and
				// currentEditValue as they were.
				if (value == null)
					return;

				decimal newValue = 0;
				try { newValue = Convert.ToDecimal(value); } catch (Exception) { return; }

				if (newValue >= decimal.MinValue && newValue <= decimal.MaxValue)
				{
					//Nothing to do if the value is unchanged
					decimal shownValue;
					// If the editor already shows the same number, for example 5 against "5.00",
					// the setter returns without writing to the editor.
					if (decimal.TryParse(Convert.ToString(this.textBox.EditValue), out shownValue) && newValue == shownValue)
						return;
				}

				// The editor and the stored value both receive the decimal's string form.
				this.textBox.EditValue  = currentEditValue = newValue.ToString();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.textBox.Location = new System.Drawing.Point(93, 4);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(414, 20);
			this.textBox.TabIndex = 1;
			this.textBox.EditValue = Decimal.Zero;
			this.textBox.Properties.Mask.EditMask = "p";
			this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.textBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.textBox.Text = "0";
			//
			// PercentageTypeRenderer
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PercentageTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
