namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Renderer for decimal attributes that edits through a numeric-masked DevExpress text box; the
    /// current value is held in currentEditValue, not read back from the control.
    /// </summary>
    public class DecimalTypeRenderer : ADefaultRenderer
    {
        private static string PERCISION_ATTR = "decimal.places";

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit textBox;

        public DecimalTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        public override event System.EventHandler ValueChanged;
        protected object currentEditValue = null;

        /// <summary>
        /// Returns false only when the base initialisation fails; with null attributes the designer
        /// mask of up to eight optional decimals stays in force.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
    		if(!base.Initialise(configAttributes))
				return false;

			if(configAttributes==null)
				return true;

			// Replace the basic rule engine with a currency one as it support formatting decimals with two decimal places.
			// To do this though the rule engine has to be replaced with a currency rule engine here and initialised. This is so that the rules get
			// replaced in conversion. If the base is called then the conversion is done, so we need to replace the rule engine first.
			if(ruleEngine is CMS.Business.DataDriven.BasicRuleEngine)
			{
				// This has to happen before the mask is built below so the currency engine is the
				// one initialised with these attributes.
				ruleEngine = new CMS.Business.DataDriven.CurrencyRuleEngine();
				ruleEngine.Initialise(configAttributes);
			}

            if (configAttributes.ContainsKey(PERCISION_ATTR))
            {
                // Throws if the attribute cannot be converted to an integer. Zero or a negative
                // count leaves the fraction part of the mask empty.
                int decimalPlaces = Convert.ToInt32(configAttributes[PERCISION_ATTR]);

                // Limited to 8 decimal places.
                if(decimalPlaces > 8)
                {
                    decimalPlaces = 8;
                }

                System.Text.StringBuilder editMask = new System.Text.StringBuilder();
                for(int i = 0; i < decimalPlaces; i++)
                {
                    editMask.Append('0');
                }

                // For example, 2 places gives "...0.00": digits before the point are optional
                // apart from the last one, and each of the two decimal places is shown as a zero
                // when empty.
                textBox.Properties.Mask.EditMask = "############################0."+editMask.ToString();
                textBox.Properties.Mask.UseMaskAsDisplayFormat = true;
            }

			textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			// This overrides the right alignment set in the designer, so configured renderers
			// align left.
			textBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            // Subscribed here rather than in the constructor, so any value set before Initialise
            // raises no change event.
            textBox.TextChanged += new EventHandler(OnValueChanged);
            return true;
        }

	    public override bool DisplayOnly
	    {
	        get
	        {
	            return displayOnly;
	        }
	        set
	        {
	            displayOnly = value;
	            textBox.Properties.ReadOnly = value;
	        }
	    }

        public override void SetValue(object value, bool notifyChanges)
		{
			if(value == null)
				return;
            // Values that are null or cannot be converted are ignored, and the field keeps its
            // previous value.
            var decimalValue = default(decimal);

            try
            {
                decimalValue = Convert.ToDecimal(value);
            }
            catch(Exception)
            {
                return;
            }

            if((decimalValue >= decimal.MinValue && decimalValue <= decimal.MaxValue)==false)
            {
                return;
            }

            // Only set if the values are different
            if(decimalValue.Equals(Convert.ToDecimal(textBox.EditValue)))
                return;

            // The caller's flag is in force only while EditValue is assigned, because that
            // assignment raises TextChanged synchronously; the previous flag is restored
            // afterwards.
            bool original = notifyingChanges;
            notifyingChanges = notifyChanges;

            // Set the value
            textBox.EditValue = currentEditValue = decimalValue;
            
            notifyingChanges = original;

		}

    		public override object Value { 
    			get 
    			{ 
                    // Before any edit or set the field is null, which converts to 0.
                    return Convert.ToDecimal(currentEditValue);
    			} 
    		set
    		    {
				SetValue(value,true);
    		    }
    		}

    	public override object CopyValue 
    		{ 
    			set 
    			{ 
				// Non-decimal inputs, including boxed ints, are copied as zero.
				this.Value = (value is decimal) ? value : (decimal)0;
    			} 
    		}

        protected override Control getValueControl()
        {
            return textBox;
        }

        // Do not change the declaration for an event handler provided by the DevEx forms.
        private void OnValueChanged(object sender, EventArgs e)
        {
           // Caches the masked editor's value so that Value reflects what the user typed.
           currentEditValue = textBox.EditValue;

		   RunValidation();
            // The member notifyingChanges can be set to prevent notifications of change
            if (notifyingChanges && !DisplayOnly && ValueChanged != null) ValueChanged(this, e);
        }

        private void CustomInitializeComponent()
        {
            // Retrieve system setting value for the fix height setting.
            if(CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                // Fix the width to single line height
                MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, this.Height);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.ddLabel = new System.Windows.Forms.Label();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(93, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(414, 20);
            this.textBox.TabIndex = 1;
            this.textBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.textBox.Text = "0";
            this.textBox.EditValue = decimal.Zero;

            this.textBox.Properties.Mask.EditMask = "############################0.########";
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;

            // 
            // DecimalTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "DecimalTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
