/*
 * A user control with a caption label and a text box on one docked panel. Whenever the label text
 * changes, the label is resized to fit and the text box is moved to sit just to its right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business;

namespace CMS.Ui.Forms
{
    public partial class OptionsTextControl : UserControl
    {
        public OptionsTextControl()
        {
            InitializeComponent();

            // The handler is attached after InitializeComponent, so the designer's initial
            // "label1" text leaves the text box at its designer position until the caption first
            // changes.
            this.Label.TextChanged += new EventHandler( OnLabelTextChanged );
        }

        #region Auto size label and move text box according when text changes

        /// <summary>
        /// Toggling AutoSize makes the label re-measure its text. The width is clamped to at least
        /// 10 and the text box starts 6 pixels further right. For example, a label at X=3 and 80
        /// wide puts the text box at X=89.
        /// </summary>
        void OnLabelTextChanged( object sender, EventArgs e )
        {
            this.Label.AutoSize = false;
            this.Label.AutoSize = true;
            int labelWidth = ( Label.Width < 10 ? 10 : Label.Width );
            this.TextBox.Location = new Point( this.Label.Location.X + labelWidth + 6, this.TextBox.Location.Y );

            // AutoSize is turned off so the label holds exactly the clamped width, which keeps it
            // lined up with the text box position just computed.
            this.Label.AutoSize = false;
            this.Label.Width = labelWidth;
        }

        #endregion 

        public TextBox TextBox
        {
            get { return this._propTextBox; }
        }

        public Label Label
        {
            get { return this._propLabel; }
        }
    }
}
