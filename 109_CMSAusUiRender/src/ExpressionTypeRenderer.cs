using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.DataDriven;
using log4net;

namespace CMS.Aus.Ui.Render
{
    /// <summary>
    /// A Renderer that displays the result of an expression evaluated against the data driven info of its form
    /// </summary>
    public class ExpressionTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// The key that looks for (the only) attribute in the configuration of this renderer
        /// </summary>
        const String CONFIG_ATTR_EXPRESSION = "expression";

        /// <summary>
        /// Logger
        /// </summary>
        private static ILog Log = LogManager.GetLogger(typeof(ExpressionTypeRenderer));

        /// <summary>
        /// this datadriven info retireved by going backwards through windows forms, cannot be cached always has to be calculated. The value
        /// of the info can change while looking at a particular information expression.
        /// </summary>
        private IDataDrivenInfo info;
        private System.Windows.Forms.TextBox textBox;
        /// <summary>
        /// Event notification that the value has changed in the underlying text box
        /// </summary>
        public override event EventHandler ValueChanged;
        public ExpressionTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        private ReadOnlyTextBox textLabel;
        /// <summary>
        /// This is a custom initialize required as the FormEditor appears to be hard baked with TextBoxes?
        /// 
        /// When collecting the data to send to the server, the FormEditor code checks if the control is a textbox and uses its value
        /// Reusing the textbox allows us to collect the text.
        /// </summary>
        private void CustomInitializeComponent()
        {
            textLabel = new ReadOnlyTextBox();
            textLabel.Anchor = textBox.Anchor;
            textLabel.Location = textBox.Location;
            textLabel.Name = "textLabel";
            textLabel.Size = textBox.Size;
            textLabel.TabIndex = textBox.TabIndex;
            textLabel.Multiline = true;
            textLabel.BackColor = System.Drawing.Color.White;

            this.Controls.Add(textLabel);
        }
        /// <summary>
        /// Gets the active value control of this renderer
        /// </summary>
        /// <returns>The active value control</returns>
        protected override Control getValueControl()
        {
            return this.textBox;
        }
        private Expression<Func<IDataDrivenInfo, Object>> expression;

        public override bool Initialise(Hashtable configAttributes)
        {
            String expr = (String)configAttributes[CONFIG_ATTR_EXPRESSION];

            // Rewrites "[Name]" to an AttributePairs lookup and "[Name]m" to a decimal conversion
            // of it. For example, "[Fee]m + 5" becomes "Convert.ToDecimal(AttributePairs["Fee"]) +
            // 5". Only one word character may follow the bracket, and any suffix other than "m" is
            // dropped.
            expr = Regex.Replace(expr, @"\[(.*?)\](\w{0,1})", (me) =>
            {
                if (me.Groups[2].Value == "m")
                {
                    return String.Format("Convert.ToDecimal(AttributePairs[\"{0}\"])", me.Groups[1].Value);
                }

                return String.Format("AttributePairs[\"{0}\"]", me.Groups[1].Value);
            });


            try
            {
                // A parse failure is logged and reported as false rather than thrown.
                expression = DynamicExpressionParser.ParseLambda<IDataDrivenInfo, Object>(ParsingConfig.Default, false, expr);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to parse expression in schema file.", ex);
                return false;
            }


            return true;

        }

        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox.Location = new System.Drawing.Point(93, 3);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(180, 21);
            this.textBox.TabIndex = 0;
            this.ddLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            // ExpressionTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ExpressionTypeRenderer";
            this.Size = new System.Drawing.Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// If true, this control is only for display, cannot be updated
        /// </summary>
        public override bool DisplayOnly
        {
            get => displayOnly; set
            {
                displayOnly = value;
                textBox.Visible = !value;
                textLabel.Visible = value;
            }
        }

        private Object _value;
        private Boolean gettingValue;
        /// <summary>
        /// The active value for this renderer
        /// </summary>
        public override object Value
        {
            get
            {
                // Guards re-entry: if evaluating the expression reads Value again, it gets the
                // last computed result instead of recursing.
                if (gettingValue)
                {
                    return _value;
                }

                try
                {
                    gettingValue = true;

                    // The form is looked up on every read because its data can change while this
                    // control is shown.
                    var f = this.FindForm();
                    if (f is DataDrivenCaseForm)
                    {
                        info = ((DataDrivenCaseForm)f).Case;
                    }
                    else if (f is DataDrivenForm)
                    {
                        info = ((DataDrivenForm)f).DataDrivenInfo;
                    }
                    else
                    {
                        // Outside a data-driven form there is no data to evaluate, so the value is
                        // null.
                        _value = null;
                        return null;
                    }

                    // The expression is compiled again on every read.
                    _value = expression.Compile()(info); // we can just compile the expression here

                    return _value;
                }
                finally
                {
                    // Always reset, even when evaluation throws, so the next read recomputes.
                    gettingValue = false;
                }
            }
            // The value is computed from the form's data, so assignments are ignored.
            set
            {
            }
        }

        private void NotifyValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Change the display of the Value of this renderer, WITHOUT triggering a value changed notification
        /// </summary>
        public override object CopyValue
        {
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Change the display of the Value of this renderer, with the option to trigger a value changed notification
        /// </summary>
        /// <param name="value">The new display value</param>
        /// <param name="notifyChanges">If true, trigger notificaitons</param>
        public override void SetValue(object value, bool notifyChanges)
        {
            throw new NotImplementedException();
        }
    }
}
