using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;
using CMS.Config;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Provides the currency masked editor, which utilises the decimal place attribute
    /// in selecting an appropriate shown precision.
    /// </summary>
    public class CurrencyTypeRenderer : StringTypeRenderer, IRendererEx
    {
        private static string PERCISION_ATTR = "decimal.places";
        private string editMask = "c2";
        private bool allowScroll = CMSConfigurationSettings.GetConfigBoolean("cms.currencyedit.allowscroll", true);

        #region Constructors and Initialisation
        /// <summary>
        /// Constructor
        /// </summary>
        public CurrencyTypeRenderer()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialises the renderer/editor using the attribute list - specify { decimal.places = 1 }
        /// for 1 place etc.
        /// </summary>
        /// <param name="configAttributes">The attribute attributes specified in the database</param>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // The basic rule engine is swapped for the currency one, which gets the same
            // configuration. Any other rule engine set up by the base class is kept.
            if (ruleEngine is BasicRuleEngine)
            {
                ruleEngine = new CurrencyRuleEngine();
                ruleEngine.Initialise(configAttributes);
            }

            if (configAttributes == null)
            {
                return true;
            }

            if (configAttributes.ContainsKey(PERCISION_ATTR))
            {
                // The configured value is put straight into the mask, so "decimal.places = 3"
                // gives "c3". The cast to string throws if the value was stored as any other type.
                textBox.Properties.Mask.EditMask = editMask = string.Format("c{0}", (string)configAttributes[PERCISION_ATTR]);
            }

            // The spin handler is attached only when configAttributes is not null, because of the
            // early return above. When it is attached, mouse-wheel and arrow spinning are blocked
            // if cms.currencyedit.allowscroll is false.
            textBox.Spin += new SpinEventHandler(this.OnTextBoxSpin);

            return true;
        }

        private void OnTextBoxSpin(object sender, SpinEventArgs e)
        {
            e.Handled = !allowScroll;
        }

        /// <summary>
        /// Sets the value of the last characters entered.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="notifyChanges"></param>
        public override void SetValue(object value, bool notifyChanges)
        {
            if (value == null)
            {
                return;
            }
            decimal newValue;
            try
            {
                newValue = Convert.ToDecimal(value);
            }
            catch (Exception)
            {
                return;
            }

            // Values outside the decimal range or equal to the current value are ignored
            if (newValue < decimal.MinValue || newValue > decimal.MaxValue || newValue == Convert.ToDecimal(textBox.EditValue))
            {
                return;
            }

            // notifyingChanges is swapped only while EditValue is assigned, so change handlers
            // triggered by the assignment see the caller's choice. The previous state is then
            // restored.
            bool oldNotify = notifyingChanges;
            notifyingChanges = notifyChanges;
            textBox.EditValue = currentEditValue = newValue;
            notifyingChanges = oldNotify;
            // A silent set clears the changed flag. A notified set leaves the flag as it was.
            changed &= notifyChanges;
        }

        /// <summary>
        /// Property which returns the value, always as a decimal
        /// </summary>
        public override object Value
        {
            // Convert.ToDecimal gives 0 when currentEditValue is null, so an editor that was never
            // set reads as 0.
            get { return Convert.ToDecimal(currentEditValue); }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Determines the displayed value of the attribute, formatted as currency with the
        /// number of decimal places given in the attribute's UI control configuration.
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="info">The info owning the attribute</param>
        /// <returns>The value</returns>
        public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
        {
            // A throwaway editor formats the value with the same currency mask, so the displayed
            // text matches the live editor. For example, 12.5 with 3 places shows as currency
            // 12.500 under the current culture.
            TextEdit edit = new TextEdit();
            string decimalFormat = "2";
            if (attribute.Model.UiControl.Attributes.ContainsKey(PERCISION_ATTR))
            {
                decimalFormat = attribute.Model.UiControl.Attributes[PERCISION_ATTR] as string;
                if (String.IsNullOrWhiteSpace(decimalFormat))
                {
                    decimalFormat = "2";
                }
            }

            edit.Properties.Mask.MaskType = MaskType.Numeric;
            edit.Properties.Mask.EditMask = string.Format("c{0}", decimalFormat);
            edit.Properties.Mask.UseMaskAsDisplayFormat = true;
            edit.EditValue = attribute.Value == null ? string.Empty : Convert.ToDecimal(attribute.Value);


            return edit.Text;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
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
            this.textBox.EditValue = decimal.Zero;

            this.textBox.Properties.Mask.MaskType = MaskType.Numeric;
            this.textBox.Properties.Mask.EditMask = "c2";
            this.textBox.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;

            textBox.Text = "0";

            // 
            // CurrencyTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CurrencyTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
        #endregion Component Designer generated code
    }
}
