/*
 * Colors every quoted token in a formula editor. Each text change restarts a one-second timer, so
 * highlighting runs only after typing pauses. On the tick, each distinct token (compared ignoring
 * case) gets a color from a five-color palette, and all of its occurrences are painted. The
 * Attributes property reads the same quoted tokens back as a de-duplicated list without the
 * quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

using CMS.Config;

namespace CMS.Ui.DataDriven.Designer
{
    public class FormulaTextBox : RichTextBox
    {
        /// <summary>
        /// Used as a debounce timer; it is stopped on each tick, so it fires once per pause in
        /// typing.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Returns each quoted name once, with its apostrophes stripped, in order of first
        /// appearance; for "'Age' + 'AGE'" it yields just Age. Empty text gives an empty list.
        /// </summary>
        public List<String> Attributes
        {
            get
            {
                Regex regex = new Regex(@"'[^']+'", RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout); // match attribute with apostrophes
                List<String> attributes = new List<string>();

                foreach (Match m in regex.Matches(this.Text))
                {
                    string value = m.Value.Trim('\'');
                    if (!attributes.Contains(value, StringComparer.CurrentCultureIgnoreCase))
                    {
                        attributes.Add(value);
                    }
                }
                return attributes;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                bool doNotify = false;
                // Raises TextChanged itself when the text goes from empty to non-empty, on top of
                // whatever the base setter raises, so loading a formula into an empty box starts
                // the highlight timer.
                if (String.IsNullOrEmpty(base.Text) && !String.IsNullOrEmpty(value))
                {
                    doNotify = true;
                }
                
                base.Text = value;

                if (doNotify)
                {
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

        public FormulaTextBox()
        {
            timer.Interval = 1000;
            timer.Tick += new EventHandler(OnTimerElapsed);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Stop then Start restarts the interval, so the tick comes one second after the last
            // change.
            timer.Stop();
            timer.Start();
        }

        private void OnTimerElapsed(object sender, EventArgs e)
        {
            timer.Stop();

            if (this.InvokeRequired)
            {
                this.Invoke(new SetHighlightDelegate(SetFormulaHighlight));
            }
            else
            {
                SetFormulaHighlight();
            }
        }

		/// <summary>
		/// Colors are given out in the order tokens are first met; the sixth distinct token wraps
		/// back to Blue.
		/// </summary>
		private static List<Color> COLORS = new List<Color>
		{
			Color.Blue,
			Color.Red,
			Color.Purple,
			Color.Green,
			Color.Orange
		};

		private delegate void SetHighlightDelegate();

        private void SetFormulaHighlight()
        {
            // Keys keep their apostrophes and compare ignoring case, so 'Age' and 'AGE' share one
            // color.
            Dictionary<String, Color> tokenTypes = new Dictionary<String, Color>(StringComparer.OrdinalIgnoreCase);

            int count = 0;
            Regex regex = new Regex(@"'[^']+'", RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            foreach (Match m in regex.Matches(this.Text))
            {
                if (!tokenTypes.ContainsKey(m.Value))
                {
                    tokenTypes[m.Value] = COLORS[count++];
                    if (count >= COLORS.Count)
                    {
                        count = 0;
                    }
                }
            }

            try
            {
                foreach (String key in tokenTypes.Keys)
                {
                    int index = -1;
                    int selectStart = this.SelectionStart;

                    // Finds each occurrence of the quoted token, starting one past the previous
                    // hit, and colors it; the SelectionColor check skips ranges that already have
                    // the color.
                    while ((index = this.Text.IndexOf(key, (index + 1), StringComparison.CurrentCultureIgnoreCase)) != (-1))
                    {
                        this.Select(index, key.Length);
                        if (this.SelectionColor != tokenTypes[key]) {
                            this.SelectionColor = tokenTypes[key];
                        }
                        // Puts the caret back where the user left it and resets the typing color
                        // to black, so new text is not painted in the token's color.
                        this.Select(selectStart, 0);
                        this.SelectionColor = Color.Black;
                    }
                }
            }
            finally
            {
            }
        }
    }
}
