/*
 * A RichTextBox that colours each single-quoted token in its text and shows a tooltip for the
 * quoted token under the mouse. Every text change restarts a one-second timer, so highlighting
 * runs only once typing pauses. SetFormulaHighlight then rebuilds the Attributes map from quoted
 * token to colour and recolours the text. On hover, when model is set, the text between quotes
 * under the cursor is looked up in that same map with quotes added, and the tooltip shows the name
 * of the attribute model whose "role" equals that text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.DataDriven.Forms {
    public class FormulaTextBox : RichTextBox {
        /// <summary>
        /// Debounce timer from System.Windows.Forms; its one-second interval and tick handler are
        /// set in the constructor.
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Hover lookups run only while this is set.
        /// </summary>
        public IDataDrivenModel model;

        /// <summary>
        /// When the text goes from null or empty to non-empty, OnTextChanged is also called
        /// explicitly after assigning, which restarts the highlight timer.
        /// </summary>
        public override string Text {
            get {
                return base.Text;
            }
            set {
                bool changed = false;
                if(String.IsNullOrEmpty(base.Text) && !String.IsNullOrEmpty(value)) {
                    changed = true;
                }
                
                base.Text = value;

                if(changed) {
                    OnTextChanged(EventArgs.Empty);
                }    
            }
        }

        private ToolTip tip = new ToolTip();
        /// <summary>
        /// Keys include the quote characters, e.g. "'Due Date'". Each highlight pass replaces this
        /// with a new case-insensitive dictionary; this initial one is case-sensitive.
        /// </summary>
        public Dictionary<string, Color> Attributes = new Dictionary<string, Color>();
        /// <summary>
        /// Colours are handed out in this order to distinct tokens; with 19 entries, the 20th
        /// distinct token gets MediumBlue again.
        /// </summary>
        private static List<Color> COLORS = new List<Color>() {
            Color.MediumBlue,
            Color.DarkSlateBlue,
            Color.DarkOrchid,
            Color.Green,
            Color.Red,
            Color.Navy,
            Color.DarkSlateGray,
            Color.DarkMagenta,
            Color.SeaGreen,
            Color.DimGray,
            Color.BlueViolet,
            Color.DarkGreen,
            Color.Purple,
            Color.Teal,
            Color.Olive,
            Color.Firebrick,
            Color.MidnightBlue,
            Color.DarkCyan,
            Color.SaddleBrown
        };

        public FormulaTextBox() {
            timer.Interval = 1000;
            timer.Tick += new EventHandler(OnTimerElapsed);
        }

        /// <summary>
        /// The word is tested with quotes added because Attributes keys carry them. The role match
        /// against the model is exact and case-sensitive, unlike the Attributes lookup. The tooltip
        /// appears at the control's top-left, and its text is empty when no role matches.
        /// </summary>
        protected override void OnMouseHover(EventArgs e) {
            base.OnMouseHover(e);

            if(model != null) {
                int charIndex = GetCharIndexFromPosition(PointToClient(Cursor.Position));

                string s = GetWordFromCharIndex(charIndex);

                if(Attributes.ContainsKey("'" + s + "'")) {
                    string tip = model.AttributeModels.FirstOrDefault(am => am.Attributes.ContainsKey("role") && am.Attributes["role"] == s)?.Name ?? string.Empty;
                    this.tip.Show(tip, this, 0, 0);
                } else {
                    this.tip.Hide(this);
                }
            }
        }

        /// <summary>
        /// Stop then Start resets the countdown, so each keystroke postpones highlighting until one
        /// second passes with no change.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);

            timer.Stop();
            timer.Start();
        }

        /// <summary>
        /// Stopping first makes each pause in typing produce a single highlight pass; Invoke moves
        /// the work to the UI thread if the tick arrives elsewhere.
        /// </summary>
        private void OnTimerElapsed(object sender, EventArgs e) {
            timer.Stop();
            if (this.InvokeRequired) {
                this.Invoke(new SetHighlightDelegate(SetFormulaHighlight));
            } else {
                SetFormulaHighlight();
            }
        }

        /// <summary>
        /// Both points are in client pixel coordinates.
        /// </summary>
        private struct CompoundedPos {            
            public Point StartPos;
            public Point EndPos;
        }

        /// <summary>
        /// Both points are set to the position of the last line's first character.
        /// </summary>
        private CompoundedPos GetLastLinePos() { // will get the position from the "start" of the last line.
            Point startPoint = new Point(0, 0);
            var lastLine = Lines.Length - 1;
            var lastLinePos = GetPositionFromCharIndex(GetFirstCharIndexFromLine(lastLine));
            CompoundedPos ret = new CompoundedPos() { StartPos = lastLinePos, EndPos = lastLinePos };
            return ret;
        }

        /// <summary>
        /// Example: the last line's top is at Y=30 and Font.Height is 15, so the limit is 45; a
        /// mouse at Y=50 counts as below the text.
        /// </summary>
        private bool IsMousePosOutOfLastLine() {
            CompoundedPos cpos = GetLastLinePos();
            var lastLineLimitY = cpos.StartPos.Y + Font.Height;
            return PointToClient(Control.MousePosition).Y > lastLineLimitY; // we are below the lastline.
        }
        /// <summary>
        /// Scans left until the character before is a quote and right until the current character
        /// is a quote. An out-of-range index at either line edge ends the scan through the empty
        /// catch, so the word runs to that edge. For "a 'Due Date' b" at index 4, the start is 3
        /// and the end is 11. The X values are taken from those characters, with 2 pixels
        /// subtracted from the start. Y is the line top plus one font height, and any failure
        /// leaves points at (0,0).
        /// </summary>
        private CompoundedPos GetWordPosBoundaries(int charIndex) { // from the character index, gets both the startPos for the word and the endPos for the word
            Point startPos = new Point(0, 0);
            Point endPos = new Point(0, 0);
            int posY = 0;
            
            int lineIndex = GetLineFromCharIndex(charIndex);
            string line = string.Empty;
            try {
                line = Lines[lineIndex];
            } catch {
                return new CompoundedPos();
            }
            
            int lineStartIndex = GetFirstCharIndexFromLine(lineIndex);            
            int lineEndIndex; 
            int charIndexInsideLine = charIndex - lineStartIndex;
            
            if(Lines.Length == lineIndex) {
                lineEndIndex = Text.Length;
            } else {
                lineEndIndex = GetFirstCharIndexFromLine(lineIndex + 1) - 1;
            }
            
            int wordStartIndex = charIndexInsideLine;
            int wordEndIndex = charIndexInsideLine;

            var separator = new char[] { '\'' };

            try {
                while(!separator.Contains(line[wordStartIndex - 1])) {
                    wordStartIndex -= 1;
                }
            }catch { }




            int lineLength = line.Length;
            try {
                while(!separator.Contains(line[wordEndIndex])) {
                    wordEndIndex += 1;
                }
            }catch { }

            try {
                posY = GetPositionFromCharIndex(lineStartIndex).Y + Font.Height;
                startPos = new Point(GetPositionFromCharIndex(wordStartIndex+lineStartIndex).X-2, posY);
                endPos = new Point(GetPositionFromCharIndex(wordEndIndex+lineStartIndex).X, posY);
            } catch { } // bad point, just return the default points;
                 
            return new CompoundedPos() { StartPos = startPos, EndPos = endPos } ;
        }

        /// <summary>
        /// A hit needs the mouse X strictly between the word's start and end X, and the mouse Y at
        /// or above the bottom of the line; &amp; evaluates both sides.
        /// </summary>
        private bool WordIsTargetedByMouse(int charIndex) { 
            CompoundedPos pos = GetWordPosBoundaries(charIndex);
            Point mousePos = PointToClient(Control.MousePosition);

            var startPosX = pos.StartPos.X;
            var endPosX = pos.EndPos.X;
            var mouseX = mousePos.X;
            return (mouseX > startPosX & mouseX < endPosX) & ((mousePos.Y)  <= pos.StartPos.Y);
            
        }

        /// <summary>
        /// Returns a word only when there is text, the mouse is not below the last line and the
        /// mouse lies over the word's span. It repeats the same quote-bounded scan as
        /// GetWordPosBoundaries, so for "a 'Due Date' b" at index 4 it returns "Due Date" without
        /// the quotes, trimmed.
        /// </summary>
        private string GetWordFromCharIndex(int cIndex) {
            string word = string.Empty;

            if (this.TextLength > 0) {
                if(!IsMousePosOutOfLastLine() & WordIsTargetedByMouse(cIndex)) {
                    int lineIndex = GetLineFromCharIndex(cIndex);
                    string line = string.Empty;
                    try {
                        line = Lines[lineIndex];
                    } catch {
                        return word;
                    }
                    int lineStartIndex = GetFirstCharIndexFromLine(lineIndex);
                    int lineEndIndex;
                    int charIndexInsideLine = cIndex - lineStartIndex;
                    
                    if(Lines.Length == lineIndex) {
                        lineEndIndex = Text.Length;
                    } else {
                        lineEndIndex = GetFirstCharIndexFromLine(lineIndex + 1) - 1;
                    }
                    
                    int wordStartIndex = charIndexInsideLine;
                    int wordEndIndex = charIndexInsideLine;

                    var separator = new char[] { '\'' };

                    try {
                        while(!separator.Contains(line[wordStartIndex - 1])) {
                            wordStartIndex -= 1;
                        }
                    } catch { }

                    int lineLength = line.Length;
                    try {
                        while(!separator.Contains(line[wordEndIndex])) {
                            wordEndIndex += 1;
                        }
                    } catch { }


                    try {
                        // Takes characters from the start up to but not including the end index;
                        // equal indexes give an empty word.
                        word = line.Substring(wordStartIndex, wordEndIndex - wordStartIndex);
                    }catch { }
                    
                }
            }


            return word.Trim();
        }

        private delegate void SetHighlightDelegate();
        /// <summary>
        /// The pattern is a quote, one or more non-quote characters, then a quote. Matches do not
        /// overlap, so "'A' + 'B'" yields 'A' and 'B', not "' + '". The case-insensitive dictionary
        /// gives 'due' and 'Due' one colour and keeps the first spelling as the key.
        /// </summary>
        private void SetFormulaHighlight() {
            Regex regex = new Regex("'[^']+'", RegexOptions.Singleline);
            Attributes = new Dictionary<string, Color>(StringComparer.CurrentCultureIgnoreCase);
            int colorIndex = 0;
            foreach (Match match in regex.Matches(Text)) {
                if (!Attributes.ContainsKey(match.Value)) {
                    Attributes[match.Value] = COLORS[colorIndex++];
                    if (colorIndex >= COLORS.Count) {
                        colorIndex = 0;
                    }
                }
            }
            
            try {
                // Saves the caret before Select moves it; painting everything black first clears
                // colours left from tokens that no longer appear.
                int resetStart = SelectionStart;
                Select(0, TextLength);
                SelectionColor = Color.Black;
                Select(resetStart, 0);
                foreach (string keyword in Attributes.Keys) {
                    int index = -1;
                    int selectStart = SelectionStart; // remember this because it gets lost
                    // Searching from index + 1 finds every case-insensitive occurrence of the key,
                    // including one that sits inside longer text.
                    while ((index = Text.IndexOf(keyword, index + 1, StringComparison.CurrentCultureIgnoreCase)) != -1) {
                        Select(index, keyword.Length);
                        if (SelectionColor != Attributes[keyword]) {
                            SelectionColor = Attributes[keyword];
                        }

                        // Returns the caret after each colouring and sets black at that
                        // zero-length selection, so text typed at the caret is not in the token's
                        // colour.
                        Select(selectStart, 0);
                        SelectionColor = Color.Black;
                    }
                }
            }
            finally {
            }
        }
    }
}
