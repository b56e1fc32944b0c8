// Stand-in for DevExpress (DevExpress.XtraWizard): a wizard of pages with a header (the page's text and
// description) and Back / Next / Finish / Cancel buttons. Moving between pages raises
// SelectedPageChanging (which may cancel or redirect) and SelectedPageChanged; Finish and Cancel raise
// FinishClick and CancelClick and, unless cancelled, close the form.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { Wizard97, WizardAero }
    public enum Direction { Forward, Backward }

    public class BaseWizardPage : Panel
    {
        bool allowNext = true, allowBack = true, allowFinish = true, allowCancel = true;

        public BaseWizardPage() { Dock = DockStyle.Fill; }

        internal WizardControl Owner { get { return Parent as WizardControl; } }
        void Changed() { Owner?.UpdateButtons(); }

        public bool AllowNext { get { return allowNext; } set { allowNext = value; Changed(); } }
        public bool AllowBack { get { return allowBack; } set { allowBack = value; Changed(); } }
        public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; Changed(); } }
        public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; Changed(); } }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Owner?.UpdateHeader(); }

        /// <summary>The text under the page title in the header.</summary>
        internal virtual string HeaderDescription { get { return string.Empty; } }
    }

    public class WizardPage : BaseWizardPage
    {
        string descriptionText = string.Empty;
        public string DescriptionText { get { return descriptionText; } set { descriptionText = value ?? string.Empty; Owner?.UpdateHeader(); } }
        internal override string HeaderDescription { get { return descriptionText; } }
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        readonly Label introduction = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        public WelcomeWizardPage() { Controls.Add(introduction); }
        public string IntroductionText { get { return introduction.Text; } set { introduction.Text = value; } }
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        readonly Label finish = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        public CompletionWizardPage() { Controls.Add(finish); }
        public string FinishText { get { return finish.Text; } set { finish.Text = value; } }
    }

    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        readonly WizardControl owner;
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }

        /// <summary>Adds a new page with this text.</summary>
        public WizardPage Add(string text)
        {
            var page = new WizardPage { Text = text };
            Add(page);
            return page;
        }

        public void AddRange(BaseWizardPage[] pages) { foreach (var page in pages) if (!Contains(page)) Add(page); }

        /// <summary>Puts the page at the index; false when it is already in the wizard.</summary>
        public new bool Insert(int index, BaseWizardPage page)
        {
            if (Contains(page)) return false;
            base.Insert(index, page);
            return true;
        }

        protected override void InsertItem(int index, BaseWizardPage item)
        {
            base.InsertItem(index, item);
            owner.OnPageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var page = this[index];
            base.RemoveItem(index);
            owner.OnPageRemoved(page);
        }
    }

    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage; Page = page; Direction = direction;
        }
        public BaseWizardPage PrevPage { get; private set; }
        /// <summary>The page to go to; a handler may set another.</summary>
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; private set; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; private set; }
        public Direction Direction { get; private set; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    /// <summary>A command button as CustomizeCommandButtons hands it: settings go to the shown button.</summary>
    public class WizardButton
    {
        readonly Button button;
        internal WizardButton(Button button) { this.button = button; }
        public bool Visible { get { return button.Visible; } set { button.Visible = value; } }
        public bool Enabled { get { return button.Enabled; } set { button.Enabled = value; } }
        public string Text { get { return button.Text; } set { button.Text = value; } }
        public Point Location { get { return button.Location; } set { button.Location = value; } }
        public Size Size { get { return button.Size; } set { button.Size = value; } }
    }

    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        internal CustomizeCommandButtonsEventArgs(WizardControl wizard, BaseWizardPage page)
        {
            Page = page;
            NextButton = new WizardButton(wizard.nextButton);
            FinishButton = new WizardButton(wizard.finishButton);
            CancelButton = new WizardButton(wizard.cancelButton);
        }
        public BaseWizardPage Page { get; private set; }
        public WizardButton NextButton { get; private set; }
        public WizardButton FinishButton { get; private set; }
        public WizardButton CancelButton { get; private set; }
    }
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class WizardControl : Control, ISupportInitialize
    {
        readonly WizardPageCollection pages;
        readonly UserLookAndFeel lookAndFeel;
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 58, BackColor = SystemColors.Window };
        readonly Label headerTitle = new Label { Location = new Point(12, 8), AutoSize = true };
        readonly Label headerDescription = new Label { Location = new Point(24, 30), AutoSize = true };
        readonly PictureBox headerPicture = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.Zoom };
        readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        internal readonly Button backButton = new Button { Text = "< Back", Size = new Size(75, 23) };
        internal readonly Button nextButton = new Button { Text = "Next >", Size = new Size(75, 23) };
        internal readonly Button finishButton = new Button { Text = "Finish", Size = new Size(75, 23), Visible = false };
        internal readonly Button cancelButton = new Button { Text = "Cancel", Size = new Size(75, 23) };
        BaseWizardPage selectedPage;
        bool useCancelButton = true;

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        public WizardControl()
        {
            pages = new WizardPageCollection(this);
            lookAndFeel = new UserLookAndFeel(this);
            Dock = DockStyle.Fill;
            headerTitle.Font = new Font(Font, FontStyle.Bold);
            header.Controls.Add(headerTitle);
            header.Controls.Add(headerDescription);
            header.Controls.Add(headerPicture);
            buttonBar.Controls.AddRange(new Control[] { backButton, nextButton, finishButton, cancelButton });
            buttonBar.Resize += (s, e) => LayoutButtons();
            Controls.Add(buttonBar);
            Controls.Add(header);
            backButton.Click += (s, e) => Go(Direction.Backward);
            nextButton.Click += (s, e) => Go(Direction.Forward);
            finishButton.Click += (s, e) => Finish();
            cancelButton.Click += (s, e) => Cancel();
        }

        protected override Size DefaultSize { get { return new Size(500, 350); } }

        public WizardPageCollection Pages { get { return pages; } }
        /// <summary>
        /// The look-and-feel object is made and handed out, but no code in this stub reads it, so
        /// it has no effect on how the wizard is painted; DevExpress paints the wizard with the
        /// skin it selects.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        /// <summary>
        /// Here the style only decides, in UpdateHeader, whether the header shows on welcome and
        /// completion pages; DevExpress lays out and paints the whole wizard differently for each
        /// style.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }
        public Image HeaderImage { get { return headerPicture.Image; } set { headerPicture.Image = value; } }
        /// <summary>
        /// The image is only stored here and never shown; DevExpress shows it on the welcome and
        /// completion pages.
        /// </summary>
        public Image Image { get; set; }
        public bool UseCancelButton { get { return useCancelButton; } set { useCancelButton = value; UpdateButtons(); } }

        public BaseWizardPage SelectedPage
        {
            get { return selectedPage; }
            set { if (value != null && value != selectedPage) ChangePage(value, pages.IndexOf(value) < pages.IndexOf(selectedPage) ? Direction.Backward : Direction.Forward); }
        }

        /// <summary>The index of the shown page; setting it moves there, through SelectedPageChanging.</summary>
        public int SelectedIndex
        {
            get { return selectedPage == null ? -1 : pages.IndexOf(selectedPage); }
            set { if (value >= 0 && value < pages.Count) SelectedPage = pages[value]; }
        }

        internal void OnPageAdded(BaseWizardPage page)
        {
            if (page.Parent != this) Controls.Add(page);
            page.Visible = false;
            if (selectedPage == null) ShowPage(page);
            UpdateButtons();
        }

        internal void OnPageRemoved(BaseWizardPage page)
        {
            if (page == selectedPage) ShowPage(pages.FirstOrDefault());
            UpdateButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as BaseWizardPage;
            if (page != null) { page.Visible = page == selectedPage; page.BringToFront(); }
        }

        void Go(Direction direction)
        {
            int index = SelectedIndex + (direction == Direction.Forward ? 1 : -1);
            if (index < 0 || index >= pages.Count) return;
            ChangePage(pages[index], direction);
        }

        void ChangePage(BaseWizardPage page, Direction direction)
        {
            var e = new WizardPageChangingEventArgs(selectedPage, page, direction);
            SelectedPageChanging?.Invoke(this, e);
            if (e.Cancel || e.Page == null) return;
            var previous = selectedPage;
            ShowPage(e.Page);
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, e.Page, direction));
        }

        void ShowPage(BaseWizardPage page)
        {
            if (selectedPage != null) selectedPage.Visible = false;
            selectedPage = page;
            if (page != null) { page.Visible = true; page.BringToFront(); }
            UpdateHeader();
            UpdateButtons();
        }

        void Finish()
        {
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            if (e.Cancel) return;
            var form = FindForm();
            if (form != null) { form.DialogResult = DialogResult.OK; form.Close(); }
        }

        void Cancel()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            if (e.Cancel) return;
            var form = FindForm();
            if (form != null) { form.DialogResult = DialogResult.Cancel; form.Close(); }
        }

        internal void UpdateHeader()
        {
            headerTitle.Text = selectedPage?.Text ?? string.Empty;
            headerDescription.Text = selectedPage?.HeaderDescription ?? string.Empty;
            header.Visible = !(selectedPage is WelcomeWizardPage || selectedPage is CompletionWizardPage) || WizardStyle == WizardStyle.WizardAero;
        }

        internal void UpdateButtons()
        {
            int index = SelectedIndex;
            bool last = index == pages.Count - 1;
            bool completion = selectedPage is CompletionWizardPage || last;
            backButton.Enabled = index > 0 && (selectedPage?.AllowBack ?? false);
            nextButton.Visible = !completion;
            nextButton.Enabled = selectedPage?.AllowNext ?? false;
            finishButton.Visible = completion;
            finishButton.Enabled = selectedPage?.AllowFinish ?? false;
            cancelButton.Visible = useCancelButton;
            cancelButton.Enabled = selectedPage?.AllowCancel ?? true;
            LayoutButtons();
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(this, selectedPage));
        }

        void LayoutButtons()
        {
            int x = buttonBar.Width - 12, y = (buttonBar.Height - 23) / 2;
            foreach (var button in new[] { cancelButton, finishButton, nextButton, backButton })
            {
                if (!button.Visible) continue;
                x -= button.Width;
                button.Location = new Point(x, y);
                x -= 7;
            }
        }

        public void BeginInit() { }
        public void EndInit() { UpdateHeader(); UpdateButtons(); }
    }
}
