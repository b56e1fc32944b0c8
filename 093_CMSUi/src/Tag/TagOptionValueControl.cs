using CMS.Business.Tag;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CMS.Ui.Tag
{
    /// <summary>
    /// Represents a custom implementation of rich text box control for handling tags with multiple options
    /// </summary>
    public class TagOptionValueControl : RichTextBox
    {
        /// <summary>
        /// The text encodes its structure in colour: values are Black, and separators use
        /// SeparatorColor.
        /// </summary>
        private string separator = ", ";
        private Color scolor = SystemColors.ControlDarkDark;
        private List<TextReplacement> replacements = null;

        /// <summary>
        /// The separator used to separate multiple value's
        /// </summary>
        public string Separator
        {
            get { return separator; }
            set { separator = value; }
        }

        /// <summary>
        /// The color used to mark the separator
        /// </summary>
        public Color SeparatorColor
        {
            get { return scolor; }
            set { scolor = value; }
        }

        /// <summary>
        /// A list of value's
        /// </summary>
        public List<TextReplacement> Options
        {
            // The list is rebuilt from colour runs: each unbroken run of Black characters is one
            // value. For "a, b and c" the blocks are "a", "b", "c".
            get
            {
                // Reading through a copy lets the code select single characters without moving the
                // user's caret or selection.
                RichTextBox rb = new RichTextBox();
                rb.Rtf = Rtf;
                var blocks = new List<string>();
                StringBuilder sb = null;

                for (int i = 0; i < rb.Text.Length; ++i)
                {
                    rb.Select(i, 1);
                    if (rb.SelectionColor == Color.Black)
                    {
                        if (sb == null)
                        {
                            sb = new StringBuilder();
                        }

                        sb.Append(Text[i]);
                    }
                    else
                    {
                        if (sb != null)
                        {
                            blocks.Add(sb.ToString());
                            sb = null;
                        }
                    }
                }

                if (sb != null)
                {
                    blocks.Add(sb.ToString());
                }

                // Each block is written back into the list that was passed to the setter, in
                // order. More blocks than entries would index past its end.
                for (int i = 0; i < blocks.Count; ++i)
                {
                    replacements[i].Value = blocks[i];
                }

                return replacements;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                Text = string.Empty;
                replacements = value;

                for (int i = 0; i < value.Count; ++i)
                {
                    // The last value is preceded by " and " and the others by the separator, so
                    // three values display as "x, y and z".
                    if (i != 0 && i == value.Count - 1)
                    {
                        InsertSeparator(" and ");
                    }
                    else if (i != 0)
                    {
                        InsertSeparator();
                    }

                    SelectionColor = Color.Black;
                    SelectedText = value[i].Value;
                }
            }
        }

        /// <summary>
        /// A list of seperators
        /// </summary>
        public List<string> Separators
        {
            get
            {
                RichTextBox rb = new RichTextBox();
                rb.Rtf = Rtf;
                var blocks = new List<string>();
                StringBuilder sb = null;

                for (int i = 0; i < rb.Text.Length; ++i)
                {
                    rb.Select(i, 1);

                    // The colour is compared channel by channel so that a matching colour is found
                    // even if the Color objects differ in name.
                    if (rb.SelectionColor.A == scolor.A && rb.SelectionColor.B == scolor.B && rb.SelectionColor.G == scolor.G && rb.SelectionColor.R == scolor.R)
                    {
                        if (sb == null)
                        {
                            sb = new StringBuilder();
                        }

                        sb.Append(Text[i]);
                    }
                    else
                    {
                        if (sb != null)
                        {
                            blocks.Add(sb.ToString());
                            sb = null;
                        }
                    }
                }

                if (sb != null)
                {
                    blocks.Add(sb.ToString());
                }

                return blocks;
            }
        }

        private void InsertSeparator()
        {
            InsertSeparator(separator);
        }

        private void InsertSeparator(string separator)
        {
            SelectionColor = scolor;
            SelectedText = separator;
        }

        /// <summary>
        /// Enforces the rules about when the user can delete a value
        /// </summary>
        /// <param name="e">KeyDown event argument</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete)
            {
                return;
            }

            // Backspace with no selection targets the character before the caret, and at position
            // 0 that gives -1.
            int selectionStart = (e.KeyCode == Keys.Back && SelectionLength == 0) ? SelectionStart - 1 : SelectionStart;
            int selectionEnd = (e.KeyCode == Keys.Back) ? SelectionStart + SelectionLength - 1 : SelectionStart + SelectionLength;
            RichTextBox rb = new RichTextBox();
            rb.Rtf = Rtf;

            // Deletion is blocked at the very start and when only one character remains, so a
            // value can never be emptied to nothing.
            if (selectionStart < 0 || Text.Length == 1)
            {
                e.Handled = true;
                return;
            }

            rb.Select(selectionStart, 1);
            var color = rb.SelectionColor;

            // A deletion that crosses from a value into a separator, or from a separator into a
            // value, is refused, so the colour boundaries stay intact.
            for (int i = selectionStart; i < selectionEnd; ++i)
            {
                rb.Select(i, 1);

                if (color != rb.SelectionColor)
                {
                    e.Handled = true;
                    return;
                }
            }

            // A single character is deletable only if a neighbour has the same colour, so a
            // one-character value or separator cannot vanish. A range must also keep a
            // same-coloured neighbour at one end.
            if (!CanDelete(selectionStart) && !CanDelete(selectionEnd) ||
                (selectionStart != selectionEnd &&
                 !(CanDeleteToTheLeft(selectionStart) || CanDeleteToTheRight(selectionEnd))))
            {
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Can a character be deleted from the position given?
        /// </summary>
        /// <param name="index">The position from which deletion is being considered</param>
        /// <returns>Yes/No</returns>
        private bool CanDelete(int index)
        {
            return CanDeleteToTheLeft(index) || CanDeleteToTheRight(index);
        }

        /// <summary>
        /// Can a character be deleted from the position given going from right to left?
        /// </summary>
        /// <param name="index">The position from which deletion is being considered</param>
        /// <returns>Yes/No</returns>
        private bool CanDeleteToTheLeft(int index)
        {
            RichTextBox rb = new RichTextBox();
            rb.Rtf = Rtf;
            if (index < 0 || Text.Length == 1)
            {
                return false;
            }

            rb.Select(index, 1);
            var color = rb.SelectionColor;
            // Index 0 has no left neighbour, so it cannot be deleted leftward.
            bool can = (index != 0);

            if (can)
            {
                rb.Select(index - 1, 1);
                can = rb.SelectionColor == color;
            }

            return can;
        }

        /// <summary>
       /// Can a character be deleted from the position given going from left to right?
        /// </summary>
        /// <param name="index">The position from which deletion is being considered</param>
       /// <returns>Yes/No</returns>
        private bool CanDeleteToTheRight(int index)
        {
            RichTextBox rb = new RichTextBox();
            rb.Rtf = Rtf;

            if (index < 0 || Text.Length == 1)
            {
                return false;
            }

            rb.Select(index, 1);
            var color = rb.SelectionColor;
            bool can = (index < Text.Length - 1);

            if (can)
            {
                if (index == Text.Length - 1)
                {
                    can = false;
                }
                else
                {
                    rb.Select(index + 1, 1);
                    can = rb.SelectionColor == color;
                }
            }

            return can;
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            // TagOptionValueControl
            // 
            this.Name = "TagOptionValueControl";
            this.Size = new System.Drawing.Size(251, 271);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
