/*
 * A user control with a caption label and a drop-down-only combo box on one docked panel. Whenever
 * the label text changes, the label is resized to fit and the combo box is moved to sit just to
 * its right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business;

namespace CMS.Ui.Forms
{
    public partial class OptionsComboBoxControl : UserControl
    {
        public OptionsComboBoxControl()
        {
            InitializeComponent();

            // The handler is attached after InitializeComponent, so the designer's initial
            // "label1" text does not move the combo box; only later text changes do.
            this.Label.TextChanged += new EventHandler( OnLabelTextChanged );
        }

        #region Auto size label and move combo box according when text changes

        /// <summary>
        /// Turning AutoSize off and back on makes the label re-measure its new text. The measured
        /// width is clamped to at least 10, and the combo box is placed 6 pixels after it. For
        /// example, a label at X=3 and 50 wide puts the combo box at X=59; a 4-wide label counts as
        /// 10 and gives X=19.
        /// </summary>
        void OnLabelTextChanged( object sender, EventArgs e )
        {
            this.Label.AutoSize = false;
            this.Label.AutoSize = true;
            int labelWidth = ( Label.Width < 10 ? 10 : Label.Width );
            this.ComboBox.Location = new Point( this.Label.Location.X + labelWidth + 6, this.ComboBox.Location.Y );

            // AutoSize is switched off again so the label keeps the clamped width instead of
            // shrinking back to its measured size.
            this.Label.AutoSize = false;
            this.Label.Width = labelWidth;
        }

        #endregion 

        public ComboBox ComboBox
        {
            get { return this.propComboBox; }
        }

        public Label Label
        {
            get { return this.propLabel; }
        }
    }
}
