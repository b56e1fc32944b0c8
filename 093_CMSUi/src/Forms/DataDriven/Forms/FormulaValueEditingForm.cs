using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Edits one formula of a field (its visibility or its formatter) in a larger formula box that
    /// marks the model's attributes as FieldEditForm's own boxes do. Value is the formula text.
    /// </summary>
    public class FormulaValueEditingForm : Form
    {
        private readonly FormulaTextBox formulaText = new FormulaTextBox();

        public FormulaValueEditingForm(IDataDrivenModel model, IDataDrivenAttributeModel attribute, string formulaName, bool isAmendedOrIsPublished)
        {
            Text = string.Format("{0} - {1}", attribute != null ? attribute.Name : string.Empty, formulaName);
            ClientSize = new Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;

            formulaText.model = model;
            formulaText.Dock = DockStyle.Fill;

            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(352, 8) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(433, 8) };
            buttonPanel.Controls.AddRange(new Control[] { okButton, cancelButton });

            Controls.Add(formulaText);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string Value
        {
            get { return formulaText.Text; }
            set { formulaText.Text = value; }
        }

        /// <summary>The attributes the formula names, each in its single quotes (as FormulaTextBox marks them).</summary>
        public List<string> Keys
        {
            get
            {
                return Regex.Matches(Value ?? string.Empty, "'[^']+'", RegexOptions.Singleline).Cast<Match>()
                    .Select(m => m.Value).Distinct(StringComparer.CurrentCultureIgnoreCase).ToList();
            }
        }
    }
}
