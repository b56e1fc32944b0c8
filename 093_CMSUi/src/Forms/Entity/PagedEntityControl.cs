/*
 * Builds a strip of clickable labels that filter entities by first character, picking one of 28
 * prebuilt groupings of digits and letters by how many WIDTH by HEIGHT labels fit along the
 * control's width or height. Each label's Tag holds the characters it stands for, usually an empty
 * list for "All". SelectPages bolds the label whose list matches a requested set and stores that
 * set in pages and the label text in selected. ClickLabel reports the result through PageChanged,
 * or through PageClicked when the bold single-character label is clicked again. OnSizeChanged
 * discards and rebuilds the labels whenever the fitting grouping has a different label count, then
 * restores the selection and the "All" visibility. Font styles carry state: bold marks the
 * selection, underline the pages set through AvailablePages and italic the mouse hover, so most
 * restyles rebuild the font keeping the other flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.Preference;

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// Summary description for PagedEntityControl.
    /// </summary>
    public partial class PagedEntityControl : UserControl, IPreference
    {
        /// <summary>
        /// Height of a page control
        /// </summary>
        public static int HEIGHT = 23;

        /// <summary>
        /// Width of a page control
        /// </summary>
        public static int WIDTH = 35;

        /// <summary>
        /// The Name space for all this object's preferences
        /// </summary>
        private static string PREFERENCE_NS = "oe.ui.pageentitycontrol.";

        /// <summary>
        /// The delegate defining the form of the events
        /// </summary>
        /// <param name="sender">The object firing the event</param>
        /// <param name="pages">The pages involved in the event</param>
        public delegate void PagedEventHandler(object sender, List<string> pages);

        #region Properties

        /// <summary>
        /// Direction in which the page controls are laid out
        /// </summary>
        public GrowOrientation GrowOrientation
        {
            // Only stores the value; labels are laid out along the new direction the next time
            // OnSizeChanged rebuilds them, which needs a size change whose fitting label count
            // differs from the current child count.
            get
            {
                return growOrientation;
            }
            set
            {
                growOrientation = value;
            }
        }

        /// <summary>
        /// Event after a different page item has been selected
        /// 
        /// Method signature (object sender, List<string> pages);
        /// </summary>
        [field: NonSerialized]
        public event PagedEventHandler PageChanged;

        /// <summary>
        /// Event after the mouse is clicked on the already selected Page item
        /// 
        /// Method signature (object sender, List<string> pages);
        /// </summary>
        [field: NonSerialized]
        public event PagedEventHandler PageClicked;

        /// <summary>
        /// Paged Entity Control's Page List
        /// </summary>
        public List<string> Pages
        {
            // Returns the same list instance that SelectPages stored and that PageChanged and
            // PageClicked handlers receive, so changes made through it change the current
            // selection.
            get
            {
                return pages;
            }
            // Assigning here restyles no label; the new set is matched against the labels only
            // when OnSizeChanged rebuilds them and calls SelectPages(pages), or when a caller
            // invokes SelectPages itself.
            set
            {
                pages = value;
            }
        }

        /// <summary>
        ///  PagedEntityControl's Selected Label
        /// </summary>
        public string SelectedLabel
        {
            // Text of the label SelectPages last chose, or "All" initially and when it found none;
            // LoadPreferences also writes it directly from the stored preference before any label
            // is matched.
            get
            {
                return selected;
            }
        }

        /// <summary>
        /// Select the corresponding label, if available
        /// </summary>
        /// <param name="labelText"></param>
        public void SelectLabel(string labelText)
        {
            // Null or empty text is ignored. Otherwise the first child whose runtime type is
            // exactly Label, not a subclass, and whose Text equals labelText case-sensitively goes
            // to ClickLabel, so the call behaves like a user click and raises PageChanged or
            // PageClicked; an unknown text changes nothing.
            if (string.IsNullOrEmpty(labelText)) return;
                        
            Label selectedLabel = null;
            foreach (object o in Controls)
            {
                if (o.GetType() == typeof(Label))
                {
                    if((o as Label).Text == labelText)
                    {
                        selectedLabel = (Label) o;
                        break;
                    }
                }
            }

            if(selectedLabel != null)
                ClickLabel(selectedLabel);
        }

        /// <summary>
        /// Indicate the Available Pages, which ones are enabled for use
        /// </summary>
        public List<string> AvailablePages
        {
            // Underlines every label whose character list shares at least one entry with the given
            // pages (ComparePages in non-exact mode), plus every label with an empty list, which
            // in most groupings is "All"; other labels lose the underline. Bold and italic are
            // carried over both ways so selection and hover styling survive. Example: {"a","c"}
            // with 19 labels underlines "All", "ab" and "cd" and clears "ef". There is no getter;
            // the state lives only in the fonts.
            set
            {
                foreach (Label tempLabel in Controls)
                {
                    List<string> subList = tempLabel.Tag as List<string>;

                    if (subList.Count == 0 || ComparePages(subList, value, false) == 0)
                    {
                        // An already underlined label keeps its current font object, so no new
                        // font is created for it.
                        if (tempLabel.Font.Underline)
                        {
                            continue;
                        }
                        else
                        {
                            FontStyle fStyle = FontStyle.Underline;

                            if (tempLabel.Font.Bold)
                            {
                                fStyle = fStyle | FontStyle.Bold;
                            }

                            if (tempLabel.Font.Italic)
                            {
                                fStyle = fStyle | FontStyle.Italic;
                            }

                            // The replacement font uses the fixed 9-point family and size that the
                            // rebuilt labels use, not the label's previous family and size.
                            tempLabel.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
                        }
                    }
                    else if (tempLabel.Font.Underline)
                    {
                        {
                            // Starts from Regular so only the underline is dropped; bold and
                            // italic are added back below.
                            FontStyle fStyle = FontStyle.Regular;

                            if (tempLabel.Font.Bold)
                            {
                                fStyle = fStyle | FontStyle.Bold;
                            }

                            if (tempLabel.Font.Italic)
                            {
                                fStyle = fStyle | FontStyle.Italic;
                            }

                            tempLabel.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the 'All' button should be enabled
        /// </summary>
        public bool EnableAll
        {
            get
            {
                return enableAll;
            }
            set
            {
                // Stores the flag and shows or hides every current child whose text is "all" in
                // any case. Labels created later start visible, so OnSizeChanged re-assigns this
                // property after each rebuild. In the one-label groupings the only label is "All",
                // so turning this off hides every label.
                enableAll = value;
                foreach (Control temp in Controls)
                {
                    if (String.Compare(temp.Text, "all", true) == 0)
                    {
                        temp.Visible = enableAll;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Page List
        /// </summary>
        private List<string> pages = new List<string>();

        /// <summary>
        /// Grow Orientation
        /// </summary>
        private GrowOrientation growOrientation = GrowOrientation.Width;

        /// <summary>
        /// Data structure to map Dictionaries of pages keyed by '# of Page Controls'
        /// </summary>
        private Dictionary<int, Dictionary<string, List<string>>> values = new Dictionary<int, Dictionary<string, List<string>>>();

        /// <summary>
        /// Preference settings
        /// </summary>
        private Dictionary<string, object> preferences = null;

        /// <summary>
        /// Indicates which page is currently selected
        /// </summary>
        private string selected = "All";

        /// <summary>
        /// Indicates whether the 'All' button should be enabled
        /// </summary>
        private bool enableAll = true;

        /// <summary>
        /// Indicates the UserControl is updating
        /// </summary>
        private bool updating = false;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PagedEntityControl()
        {
            // InitializeComponent runs while values is still empty; its Size assignment already
            // raises OnSizeChanged, which returns early on the empty dictionary instead of
            // indexing a missing key.
            InitializeComponent();

            // Hard Code all the Pages
            values[28] = Level1();
            // values maps a label count to the grouping shown at that count, from 28
            // single-character labels down to one. For keys 3 to 28 the key equals the number of
            // entries, e.g. Level10 behind key 19: All, 123, eight pairs ab to op, q, r, s, t, uv,
            // w, x, y and z. Keys 2 and 1 each hold a single "All" entry; key 2's covers ten
            // digits and 26 letters, key 1's is empty.
            values[27] = Level2();
            values[26] = Level3();
            values[25] = Level4();
            values[24] = Level5();
            values[23] = Level6();
            values[22] = Level7();
            values[21] = Level8();
            values[20] = Level9();
            values[19] = Level10();
            values[18] = Level11();
            values[17] = Level12();
            values[16] = Level13();
            values[15] = Level14();
            values[14] = Level15();
            values[13] = Level16();
            values[12] = Level17();
            values[11] = Level18();
            values[10] = Level19();
            values[9] = Level20();
            values[8] = Level21();
            values[7] = Level22();
            values[6] = Level23();
            values[5] = Level24();
            values[4] = Level25();
            values[3] = Level26();
            values[2] = Level27();
            values[1] = Level28();
        }

        /// <summary>
        /// Indicate which pages are being used
        /// </summary>
        /// <param name="pages">The pages in use</param>
        /// <param name="matchExact">The pages to match are exact or just matched</param>
        public void SelectPages(List<string> pages, bool matchExact = true)
        {
            // Walks the labels in Controls order, casting each to Label, so the control expects to
            // hold only labels. The first label whose Tag compares equal to pages becomes bold,
            // keeping its underline; every other label is set to Regular plus its underline, which
            // also clears hover italic and any previous bold.
            Label tempLabel = null;

            foreach (Label tempTempLabel in Controls)
            {
                // Once tempLabel is set, later labels fall to the else branch even if they also
                // match, so at most one label is bold.
                if (null == tempLabel && ComparePages(pages, tempTempLabel.Tag as List<string>, matchExact) == 0)
                {
                    if (!tempTempLabel.Font.Bold)
                    {
                        FontStyle fStyle = FontStyle.Bold;

                        if (tempTempLabel.Font.Underline)
                        {
                            fStyle = fStyle | FontStyle.Underline;
                        }

                        tempTempLabel.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
                    }

                    tempLabel = tempTempLabel;
                }
                else
                {
                    FontStyle fStyle = FontStyle.Regular;

                    if (tempTempLabel.Font.Underline)
                    {
                        fStyle = fStyle | FontStyle.Underline;
                    }

                    tempTempLabel.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
                }
            }

            //If the list has not been recognized as a page set, for match exact set option
            //and try not to match exact

            if (null == tempLabel && matchExact)
            {
                // No exact match: the second pass accepts any label sharing one character with
                // pages. Example with 19 labels: {"c"} matches no tag exactly because "cd" holds
                // two entries, so the retry bolds "cd". An empty pages list matches an empty tag
                // in the exact pass but never in the non-exact pass, which has nothing to look up.
                SelectPages(pages, false);
                return;
            }
            
            {
                // On an exact match the stored set becomes the label's Tag list itself, on a
                // partial match the caller's list; with no match, or a null Tag, it becomes a new
                // empty list and selected falls back to "All". Continuing the example, pages stays
                // {"c"} while selected becomes "cd".
                this.pages = (tempLabel == null || (null == tempLabel.Tag)) ? new List<string>() : ( matchExact? tempLabel.Tag as List<string> : pages);
                selected   = (tempLabel == null) ? "All" : tempLabel.Text;
            }
        }

        /// <summary>
        /// Utility function to compare the pages
        /// </summary>
        /// <param name="pagesA">Page A</param>
        /// <param name="pagesB">Page B</param>
        /// <param name="exact">Indicate if the pages have to match exactly. Or just one result matching</param>
        /// <returns>0 - page set maching </returns>
        /// <returns>-1 - page set not maching</returns>
        private int ComparePages(List<string> pagesA, List<string> pagesB, bool exact)
        {
            // One item needs to match
            if (!exact)
            {
                // Non-exact mode returns 0 as soon as any entry of pagesA occurs in pagesB and -1
                // otherwise, so an empty pagesA never matches. Exact mode compares counts, then
                // requires every entry of pagesA in pagesB, ignoring order: {"u","v"} against
                // {"v","u"} gives 0, {"u"} against {"u","v"} gives -1. Contains compares strings
                // ordinally, so "C" does not match "c".
                foreach (string pageA in pagesA)
                {
                    if (pagesB.Contains(pageA))
                    {
                        return 0;
                    }
                }

                return -1;
            }

            // Two empty lists pass this check and the loop below, so they compare equal; this is
            // how an empty selection finds an "All" label with an empty list.
            if (pagesA.Count != pagesB.Count)
            {
                return -1;
            }

            foreach (string pageA in pagesA)
            {
                if (!pagesB.Contains(pageA))
                {
                    return -1;
                }
            }

            return 0;
        }//ComparePages

        /// <summary>
        /// On Paint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // While OnSizeChanged clears and re-adds labels, painting is skipped so the half-built
            // strip is not drawn; the rebuild ends with Refresh to paint the final state.
            if (updating)
            {
                return;
            }

            base.OnPaint(e);
        }//OnPaint

        /// <summary>
        /// On Size Changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // values is empty only while InitializeComponent runs inside the constructor; a zero
            // dimension leaves nothing to lay out.
            if (values.Count == 0 || Height == 0 || Width == 0)
            {
                return;
            }

            try
            {
                SuspendLayout();

                if (growOrientation == GrowOrientation.Width)
                {
                    // Number of labels that fit after leaving 10 pixels unused, capped at
                    // values.Count (28) and raised to at least 1 so values[nPages] always exists.
                    // Example: the designer width 693 gives (693 - 10) / 35 = 19, so the 19-label
                    // grouping spans x = 0 to 665; a width of 40 gives 0, raised to one label.
                    // WIDTH is public and static, so changing it changes the count for every
                    // instance on its next resize.
                    int nPages = (Width - 10)/WIDTH;

                    if (nPages > values.Count)
                    {
                        nPages = values.Count;
                    }

                    if (nPages == 0)
                    {
                        nPages = 1;
                    }

                    // Only counts are compared, so a grouping with as many labels as there are
                    // current children, counting the three labels InitializeComponent adds, leaves
                    // the strip as it is. The return still passes through the finally block, which
                    // resumes layout and repaints.
                    if (values[nPages].Count == Controls.Count)
                    {
                        return;
                    }

                    // updating suppresses OnPaint from here until the new labels are in place.
                    updating = true;
                    Controls.Clear();

                    Dictionary<string, List<string>> pageGroups = values[nPages];

                    int x = 0;
                    int y = 0;

                    // One font instance is shared by all new labels; later restyling gives a label
                    // its own new font rather than altering this one.
                    Font pagesFont = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));

                    foreach (string tempPage in pageGroups.Keys)
                    {
                        Label tempLabel = new Label();

                        tempLabel.Text = tempPage;
                        tempLabel.Font = pagesFont;
                        // Tag carries the grouping's character list that SelectPages,
                        // AvailablePages and ClickLabel compare and pass on; it is the same list
                        // object held in values, so an exact selection stores that very list as
                        // pages.
                        tempLabel.Tag = pageGroups[tempPage];

                        tempLabel.MouseEnter += label_MouseEnter;
                        tempLabel.MouseHover += label_MouseHover;
                        tempLabel.MouseLeave += label_MouseLeave;
                        tempLabel.Click += label_Click;

                        tempLabel.AutoSize = false;
                        tempLabel.Size = new Size(WIDTH, HEIGHT);
                        // Labels sit edge to edge from the left, each WIDTH wide, in the
                        // dictionary's enumeration order, which becomes the Controls order every
                        // later search follows.
                        tempLabel.Location = new Point(x, y);

                        x += WIDTH;

                        Controls.Add(tempLabel);
                    }
                }
                //Else Grow Orientation Height
                else
                {
                    // Vertical variant with the same 10-pixel allowance, cap and floor, counted in
                    // HEIGHT steps: a height of 300 gives 290 / 23 = 12 labels stacked from y = 0
                    // to 253, each still WIDTH wide. At the designer height of 22 the count is 0,
                    // raised to one label.
                    int nPages = (Height - 10)/HEIGHT;

                    if (nPages > values.Count)
                    {
                        nPages = values.Count;
                    }

                    if (nPages == 0)
                    {
                        nPages = 1;
                    }

                    if (values[nPages].Count == Controls.Count)
                    {
                        return;
                    }

                    updating = true;
                    Controls.Clear();

                    Dictionary<string, List<string>> pageGroups = values[nPages];

                    int x = 0;
                    int y = 0;

                    Font pagesFont = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));

                    foreach (string tempPage in pageGroups.Keys)
                    {
                        Label tempLabel = new Label();

                        tempLabel.Text = tempPage;
                        tempLabel.Font = pagesFont;
                        tempLabel.Tag = pageGroups[tempPage];

                        tempLabel.MouseEnter += label_MouseEnter;
                        tempLabel.MouseHover += label_MouseHover;
                        tempLabel.MouseLeave += label_MouseLeave;
                        tempLabel.Click += label_Click;

                        tempLabel.AutoSize = false;
                        tempLabel.Size = new Size(WIDTH, HEIGHT);
                        tempLabel.Location = new Point(x, y);

                        // Each label is placed directly below the previous one.
                        y += HEIGHT;

                        Controls.Add(tempLabel);
                    }
                }

                updating = false;

                // New labels all start Regular; SelectPages(pages) re-bolds the label for the kept
                // selection, which can differ by grouping. Example: "c" chosen with 28 labels
                // leaves pages as {"c"}; after shrinking to 19 the partial pass bolds "cd", and
                // growing back bolds "c" again because pages itself is unchanged.
                SelectPages(pages);
                // New labels start visible, so re-assigning the flag hides the fresh "All" label
                // when it is disabled.
                EnableAll = enableAll;
            }
            finally
            {
                // Runs on every exit, including the early returns: the auto-scale settings from
                // InitializeComponent are applied again, the layout suspended at the start is
                // resumed and Refresh repaints the control at once.
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                ResumeLayout(false);
                PerformLayout();

                // Need to re-paint
                Refresh();
            }
        }//OnSizeChanged

        /// <summary>
        /// Label Click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_Click(object sender, EventArgs e)
        {
            // sender is one of the labels OnSizeChanged attached this handler to.
            ClickLabel(sender as Label);
        }//label_Click

        /// <summary>
        /// Click Label
        /// </summary>
        /// <param name="label">The label being clicked</param>
        private void ClickLabel(Label label)
        {
            // A click on the bold label counts as a repeat only when the current selection has
            // exactly one entry; it then raises PageClicked with the unchanged pages. Any other
            // click reselects through SelectPages and raises PageChanged, even for the same bold
            // label. Example: with "a" selected, clicking "a" raises PageClicked; with "cd" chosen
            // exactly, pages holds two entries, so clicking "cd" raises PageChanged again, as does
            // clicking a bold "All" with its empty list.
            if (label.Font.Bold && pages.Count == 1)
            {
                //Fire only if user has specifically clicked a paged label
                if (null != PageClicked)
                {
                    PageClicked(this, pages);
                }
            }
            else
            {
                // The Tag is cast directly, so the clicked label must carry a character list;
                // SelectPages tries it exactly first, which selects this label itself.
                SelectPages((List<string>) label.Tag);

                if (null != PageChanged)
                {
                    // Handlers run synchronously after the restyling and receive the pages list
                    // the control now holds.
                    PageChanged(this, pages);
                }
            }
        }//ClickLabel

        /// <summary>
        /// Label Mouse Enter Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_MouseEnter(object sender, EventArgs e)
        {
            // Hover styling: a non-bold label turns italic while keeping its underline; the bold
            // selected label is left alone so its selection font is not replaced. Bold is not
            // added to the new font because bold labels never reach this branch.
            Label label = sender as Label;

            if (label.Font.Bold)
            {
                //nothing
            }
            else
            {
                FontStyle fStyle = FontStyle.Italic;

                if (label.Font.Underline)
                {
                    fStyle = fStyle | FontStyle.Underline;
                }

                label.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
            }
        }

        /// <summary>
        /// Restores a non-bold label to Regular plus its underline, removing the italic set on
        /// enter or hover; the bold selected label is not touched.
        /// </summary>
        private void label_MouseLeave(object sender, EventArgs e)
        {
            Label label = sender as Label;

            if (label.Font.Bold)
            {
                //nothing
            }
            else
            {
                FontStyle fStyle = FontStyle.Regular;

                if (label.Font.Underline)
                {
                    fStyle = fStyle | FontStyle.Underline;
                }

                label.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
            }
        }

        /// <summary>
        /// Applies the same italic styling as label_MouseEnter when the pointer rests on a non-bold
        /// label, so the hover look returns if a restyle reset the label after the pointer entered.
        /// </summary>
        private void label_MouseHover(object sender, EventArgs e)
        {
            Label label = sender as Label;

            if (label.Font.Bold)
            {
                //nothing
            }
            else  
            {
                FontStyle fStyle = FontStyle.Italic;

                if (label.Font.Underline)
                {
                    fStyle = fStyle | FontStyle.Underline;
                }

                label.Font = new Font("Microsoft Sans Serif", 9, fStyle, GraphicsUnit.Point, ((byte) (0)));
            }
        }

        #region IPreference Members

        /// <summary>
        /// Save Preferences
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool SavePreferences(string instance)
        {
            // Replaces Preferences with a new case-insensitive dictionary holding one entry: the
            // key PREFERENCE_NS, then the instance name and ".Index", valued with the selected
            // label text. Any exception while building or saving is logged as a warning, and the
            // method returns true in every case.
            long startingTicks = DateTime.Now.Ticks;

            Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            try
            {
                //Save the sorting information into the table for this settings.
                Preferences.Add(
                    string.Format("{0}{1}.Index", PREFERENCE_NS, instance),
                    selected);

                // The whole dictionary goes to the shared PreferenceController instance;
                // LoadPreferences looks for the same key, formed from the same prefix and
                // instance.
                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to save Page Control Preferences", e);
            }

            return true;
        }

        /// <summary>
        /// Load Preferences
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool LoadPreferences(string instance)
        {
            // Reads the dictionary stored under the namespace plus instance, makes it the new
            // Preferences and, for each entry it holds, resolves the saved selection against the
            // labels currently in Controls; with no entries nothing changes. The loop body uses
            // the entry only in its log message, so each pass repeats the same resolution. Returns
            // true in every case.
            long startingTicks = DateTime.Now.Ticks;

            string columnName = string.Empty;
            string controlName = string.Format("{0}{1}", PREFERENCE_NS, instance);

            Preferences = PreferenceController.Instance.ReadPreferences(controlName);

            foreach (KeyValuePair<string, object> p in Preferences)
            {
                try
                {
                    string settingName = string.Format("{0}.Index", controlName);

                    // Default when nothing usable was stored: "All", or "a" when the All label is
                    // disabled.
                    selected = enableAll ? "All" : "a";

                    if (Preferences.ContainsKey(settingName))
                    {
                        // A stored value that is not a string becomes null through the as cast and
                        // is replaced by the default just below.
                        selected = Preferences[settingName] as string;
                    }

                    // Empty text, or "All" in any case while that label is disabled, falls back to
                    // the default; this also guarantees that selected[0] exists for the letter
                    // searches below.
                    if (string.IsNullOrEmpty(selected) || 
                        (string.Compare(selected, "all", true) == 0 && !enableAll))
                    {
                        selected = enableAll? "All" : "a";
                    }

                    Label selectedTemp = null;

                    //Try to match Exact Text
                    foreach (Control temp in Controls)
                    {
                        // First stage: a label whose text equals the stored text ignoring case,
                        // e.g. a stored "cd" finds "cd" whenever the current grouping has that
                        // label.
                        if (temp is Label && string.Compare(temp.Text, selected, true) == 0)
                        {
                            selectedTemp = temp as Label;
                            break;
                        }
                    }

                    //Try to Match First Letter
                    if (null == selectedTemp)
                    {
                        foreach (Control temp in Controls)
                        {
                            // Second stage, for text saved under a different grouping: the first
                            // label whose first character matches the stored first character
                            // ignoring case, e.g. a stored "cd" picks "c" with 28 labels.
                            // Whichever matching label comes first in Controls wins, and "All"
                            // also starts with a.
                            if (temp is Label && !string.IsNullOrEmpty(temp.Text) && 
                                char.ToUpper(temp.Text[0]) == char.ToUpper(selected[0]))
                            {
                                selectedTemp = temp as Label;
                                break;
                            }
                        }
                    }

                    //Try to Match one of the Enumerated Letters
                    if (null == selectedTemp)
                    {
                        foreach (Control temp in Controls)
                        {
                            // Third stage: any label containing the stored first character,
                            // ignoring case under the current culture. Example: a stored "uv" with
                            // 11 labels finds no "uv" and no label starting with u, but "s-u"
                            // contains u and is chosen. Range labels show only their end letters,
                            // so a stored "m" with 10 labels matches nothing, as "k-n" contains no
                            // m.
                            if (temp is Label && !string.IsNullOrEmpty(temp.Text) &&
                                (temp.Text.IndexOf(selected[0].ToString(), StringComparison.CurrentCultureIgnoreCase) != -1))
                            {
                                selectedTemp = temp as Label;
                                break;
                            }
                        }
                    }

                    // The found label is selected by its Tag through SelectPages, which updates
                    // pages and selected but raises neither PageChanged nor PageClicked; a label
                    // already bold is skipped. When no stage finds a label, selected keeps the
                    // resolved stored text while the bold label and pages stay as they were.
                    if (selectedTemp != null && !selectedTemp.Font.Bold)
                    {
                        SelectPages(selectedTemp.Tag as List<string>);
                    }
                }
                catch (Exception e)
                {
                    // A failure for one entry is logged with that entry's key, and the loop moves
                    // on to the next entry.
                    CMSLogger.Logger.Warn("Failed to load panel preference setting: " + p.Key, e);
                }
            }

            return true;
        }

        /// <summary>
        /// Preferences
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            // Holds the dictionary last written by SavePreferences or read by LoadPreferences;
            // both replace it outright.
            get
            {
                return preferences;
            }
            set
            {
                preferences = value;
            }
        }

        #endregion

        #region Hard Coded Pages

        /// <summary>
        /// Letter Grouping Level 1 page
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<string>> Level1()
        {
            // Each call builds fresh lists holding lowercase letters and digits, which
            // ComparePages matches case-sensitively. This grouping, public unlike the others,
            // gives 28 labels: "All" with an empty list, "123" for all ten digits, then one label
            // per letter from a to z.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a"] = new List<string> {"a"};
            result["b"] = new List<string> {"b"};
            result["c"] = new List<string> {"c"};
            result["d"] = new List<string> {"d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["i"] = new List<string> {"i"};
            result["j"] = new List<string> {"j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["o"] = new List<string> {"o"};
            result["p"] = new List<string> {"p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["u"] = new List<string> {"u"};
            result["v"] = new List<string> {"v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Paged Level 2
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level2()
        {
            // Each following level has one label fewer than the one before, made by merging
            // neighbours; this one joins u and v into "uv", giving 27 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a"] = new List<string> {"a"};
            result["b"] = new List<string> {"b"};
            result["c"] = new List<string> {"c"};
            result["d"] = new List<string> {"d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["i"] = new List<string> {"i"};
            result["j"] = new List<string> {"j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["o"] = new List<string> {"o"};
            result["p"] = new List<string> {"p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Letter Grouping Level 3
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level3()
        {
            // 26 labels: "op" is added to the merges.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a"] = new List<string> {"a"};
            result["b"] = new List<string> {"b"};
            result["c"] = new List<string> {"c"};
            result["d"] = new List<string> {"d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["i"] = new List<string> {"i"};
            result["j"] = new List<string> {"j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Letter Grouping Level 4
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level4()
        {
            // 25 labels: "ij" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a"] = new List<string> {"a"};
            result["b"] = new List<string> {"b"};
            result["c"] = new List<string> {"c"};
            result["d"] = new List<string> {"d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["ij"] = new List<string> {"i", "j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Letter Grouping Level 5
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level5()
        {
            // 24 labels: "cd" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a"] = new List<string> {"a"};
            result["b"] = new List<string> {"b"};
            result["cd"] = new List<string> {"c", "d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["ij"] = new List<string> {"i", "j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Letter Grouping Level 6
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level6()
        {
            // 23 labels: "ab" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["e"] = new List<string> {"e"};
            result["f"] = new List<string> {"f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["ij"] = new List<string> {"i", "j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Letter Grouping Level 7
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level7()
        {
            // 22 labels: "ef" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["g"] = new List<string> {"g"};
            result["h"] = new List<string> {"h"};
            result["ij"] = new List<string> {"i", "j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 8
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level8()
        {
            // 21 labels: "gh" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["k"] = new List<string> {"k"};
            result["l"] = new List<string> {"l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 9
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level9()
        {
            // 20 labels: "kl" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["m"] = new List<string> {"m"};
            result["n"] = new List<string> {"n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 10
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level10()
        {
            // 19 labels, the grouping the designer width of 693 selects: "mn" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["mn"] = new List<string> {"m", "n"};
            result["op"] = new List<string> {"o", "p"};
            result["q"] = new List<string> {"q"};
            result["r"] = new List<string> {"r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 11
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level11()
        {
            // 18 labels: "qr" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["mn"] = new List<string> {"m", "n"};
            result["op"] = new List<string> {"o", "p"};
            result["qr"] = new List<string> {"q", "r"};
            result["s"] = new List<string> {"s"};
            result["t"] = new List<string> {"t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 12
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level12()
        {
            // 17 labels: "st" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["mn"] = new List<string> {"m", "n"};
            result["op"] = new List<string> {"o", "p"};
            result["qr"] = new List<string> {"q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["w"] = new List<string> {"w"};
            result["x"] = new List<string> {"x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 13
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level13()
        {
            // 16 labels: "wx" joins the pairs.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["mn"] = new List<string> {"m", "n"};
            result["op"] = new List<string> {"o", "p"};
            result["qr"] = new List<string> {"q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["wx"] = new List<string> {"w", "x"};
            result["y"] = new List<string> {"y"};
            result["z"] = new List<string> {"z"};

            return result;
        }

        /// <summary>
        /// Level 14
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level14()
        {
            // 15 labels: with "yz" every letter now sits in a pair.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["ef"] = new List<string> {"e", "f"};
            result["gh"] = new List<string> {"g", "h"};
            result["ij"] = new List<string> {"i", "j"};
            result["kl"] = new List<string> {"k", "l"};
            result["mn"] = new List<string> {"m", "n"};
            result["op"] = new List<string> {"o", "p"};
            result["qr"] = new List<string> {"q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["wx"] = new List<string> {"w", "x"};
            result["yz"] = new List<string> {"y", "z"};

            return result;
        }

        /// <summary>
        /// Level 15
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level15()
        {
            // 14 labels: the pairs are regrouped with two triples; a hyphenated text such as "e-g"
            // names only its end letters while the list holds every letter in the range.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["ab"] = new List<string> {"a", "b"};
            result["cd"] = new List<string> {"c", "d"};
            result["e-g"] = new List<string> {"e", "f", "g"};
            result["hi"] = new List<string> {"h", "i"};
            result["jk"] = new List<string> {"j", "k"};
            result["lm"] = new List<string> {"l", "m"};
            result["no"] = new List<string> {"n", "o"};
            result["p-r"] = new List<string> {"p", "q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["wx"] = new List<string> {"w", "x"};
            result["yz"] = new List<string> {"y", "z"};

            return result;
        }

        /// <summary>
        /// Level 16
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level16()
        {
            // 13 labels: a to i become three triples.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-c"] = new List<string> {"a", "b", "c"};
            result["d-f"] = new List<string> {"d", "e", "f"};
            result["g-i"] = new List<string> {"g", "h", "i"};
            result["jk"] = new List<string> {"j", "k"};
            result["lm"] = new List<string> {"l", "m"};
            result["no"] = new List<string> {"n", "o"};
            result["p-r"] = new List<string> {"p", "q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["wx"] = new List<string> {"w", "x"};
            result["yz"] = new List<string> {"y", "z"};

            return result;
        }

        /// <summary>
        /// Level 17
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level17()
        {
            // 12 labels: j to r also become triples.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-c"] = new List<string> {"a", "b", "c"};
            result["d-f"] = new List<string> {"d", "e", "f"};
            result["g-i"] = new List<string> {"g", "h", "i"};
            result["j-l"] = new List<string> {"j", "k", "l"};
            result["m-o"] = new List<string> {"m", "n", "o"};
            result["p-r"] = new List<string> {"p", "q", "r"};
            result["st"] = new List<string> {"s", "t"};
            result["uv"] = new List<string> {"u", "v"};
            result["wx"] = new List<string> {"w", "x"};
            result["yz"] = new List<string> {"y", "z"};


            return result;
        }

        /// <summary>
        /// Level 18
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level18()
        {
            // 11 labels: triples run up to x, leaving "yz".
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-c"] = new List<string> {"a", "b", "c"};
            result["d-f"] = new List<string> {"d", "e", "f"};
            result["g-i"] = new List<string> {"g", "h", "i"};
            result["j-l"] = new List<string> {"j", "k", "l"};
            result["m-o"] = new List<string> {"m", "n", "o"};
            result["p-r"] = new List<string> {"p", "q", "r"};
            result["s-u"] = new List<string> {"s", "t", "u"};
            result["v-x"] = new List<string> {"v", "w", "x"};
            result["yz"]  = new List<string> {"y", "z"};

            return result;
        }

        /// <summary>
        /// Level 19
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level19()
        {
            // 10 labels, mixing four-letter and three-letter ranges.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-d"] = new List<string> {"a", "b", "c", "d"};
            result["e-g"] = new List<string> {"e", "f", "g"};
            result["h-j"] = new List<string> {"h", "i", "j"};
            result["k-n"] = new List<string> {"k", "l", "m", "n"};
            result["o-q"] = new List<string> {"o", "p", "q"};
            result["r-t"] = new List<string> {"r", "s", "t"};
            result["u-w"] = new List<string> {"u", "v", "w"};
            result["x-z"] = new List<string> {"x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 20
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level20()
        {
            // 9 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-d"] = new List<string> {"a", "b", "c", "d"};
            result["e-h"] = new List<string> {"e", "f", "g", "h"};
            result["i-l"] = new List<string> {"i", "j", "k", "l"};
            result["m-p"] = new List<string> {"m", "n", "o", "p"};
            result["q-t"] = new List<string> {"q", "r", "s", "t"};
            result["u-w"] = new List<string> {"u", "v", "w"};
            result["x-z"] = new List<string> {"x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 21
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level21()
        {
            // 8 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-e"] = new List<string> {"a", "b", "c", "d", "e"};
            result["f-j"] = new List<string> {"f", "g", "h", "i", "j"};
            result["k-n"] = new List<string> {"k", "l", "m", "n"};
            result["o-r"] = new List<string> {"o", "p", "q", "r"};
            result["s-v"] = new List<string> {"s", "t", "u", "v"};
            result["w-z"] = new List<string> {"w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 22
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level22()
        {
            // 7 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-f"] = new List<string> {"a", "b", "c", "d", "e", "f"};
            result["g-k"] = new List<string> {"g", "h", "i", "j", "k"};
            result["l-p"] = new List<string> {"l", "m", "n", "o", "p"};
            result["q-u"] = new List<string> {"q", "r", "s", "t", "u"};
            result["v-z"] = new List<string> {"v", "w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 23
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level23()
        {
            // 6 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-g"] = new List<string> {"a", "b", "c", "d", "e", "f", "g"};
            result["h-n"] = new List<string> {"h", "i", "j", "k", "l", "m", "n"};
            result["o-t"] = new List<string> {"o", "p", "q", "r", "s", "t"};
            result["u-z"] = new List<string> {"u", "v", "w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 24
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level24()
        {
            // 5 labels.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-i"] = new List<string> {"a", "b", "c", "d", "e", "f", "g", "h", "i"};
            result["j-r"] = new List<string> {"j", "k", "l", "m", "n", "o", "p", "q", "r"};
            result["s-z"] = new List<string> {"s", "t", "u", "v", "w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 25
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level25()
        {
            // 4 labels: the alphabet in two halves.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-m"] = new List<string> {"a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m"};
            result["n-z"] = new List<string> {"n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 26
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level26()
        {
            // 3 labels: "All", "123" and one "a-z" label for every letter.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();
            result["123"] = new List<string> {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
            result["a-z"] = new List<string> {"a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"};

            return result;
        }

        /// <summary>
        /// Level 27
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level27()
        {
            // A single "All" that lists all 36 characters, so an empty selection finds no label
            // here, while any selection holding a listed letter or digit partially matches it.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>
                                {
                                    "1", "2", "3", "4", "5", "6", "7", "8", "9", "0",
                                    "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"
                                };

            return result;
        }

        /// <summary>
        /// Level 28
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<string>> Level28()
        {
            // A single "All" with an empty list; this is the grouping used when only one label
            // fits.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            result["All"] = new List<string>();

            return result;
        }

        #endregion

        /// <summary>
        /// Handler wired by InitializeComponent to the three designer labels. It sets every label
        /// in Controls to Regular, dropping underline and italic as well, then makes the clicked
        /// label bold, reusing each label's own family, size, unit and character set. It changes
        /// neither pages nor selected and raises no event; labels built by OnSizeChanged use
        /// label_Click instead.
        /// </summary>
        private void OnClicked(object sender, EventArgs e)
        {
            foreach (Control ctrl in Controls)
            {
                Label lbl = ctrl as Label;

                if (lbl == null)
                    continue;

                lbl.Font = new System.Drawing.Font(lbl.Font.Name, lbl.Font.Size, FontStyle.Regular,
                                                   lbl.Font.Unit, lbl.Font.GdiCharSet);
            }//foreach

            var label = sender as Label;
            label.Font = new System.Drawing.Font(label.Font.Name, label.Font.Size, FontStyle.Bold,
                                                   label.Font.Unit, label.Font.GdiCharSet);
        }
    }
}
