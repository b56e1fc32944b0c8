// Stand-in for Crownwood.DotNetMagic (no package served): the wizard dialog, its wizard control and pages,
// built on WinForms panels and buttons (the dialog is in Crownwood.DotNetMagic.Forms). The control shows one page at a time under a header with the
// page's title, subtitle and the wizard picture, above Back, Next, Finish and Cancel buttons; moving
// between pages raises the page leave and enter notifications that the dialogs override.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>A page of a <see cref="WizardControl"/>. FullPage hides the header while it is shown.</summary>
    public class WizardPage : Panel
    {
        private string _title;
        private string _subTitle;
        private string _captionTitle;

        public event EventHandler HeaderChanged;

        public string Title
        {
            get { return _title; }
            set { _title = value; OnHeaderChanged(); }
        }

        public string SubTitle
        {
            get { return _subTitle; }
            set { _subTitle = value; OnHeaderChanged(); }
        }

        public string CaptionTitle
        {
            get { return _captionTitle; }
            set { _captionTitle = value; OnHeaderChanged(); }
        }

        public bool FullPage { get; set; }

        public string ToolTip { get; set; }

        public Color InactiveBackColor { get; set; }

        public Color InactiveTextBackColor { get; set; }

        public Color InactiveTextColor { get; set; }

        public Color SelectBackColor { get; set; }

        public Color SelectTextBackColor { get; set; }

        public Color SelectTextColor { get; set; }

        /// <summary>Whether the wizard shows this page; setting it moves the wizard to the page.</summary>
        public bool Selected
        {
            get
            {
                WizardControl wizard = Wizard;
                return wizard != null && wizard.SelectedPage == this;
            }
            set
            {
                WizardControl wizard = Wizard;
                if (value && wizard != null)
                {
                    wizard.SelectedIndex = wizard.WizardPages.IndexOf(this);
                }
            }
        }

        internal WizardControl Wizard { get; set; }

        private void OnHeaderChanged()
        {
            EventHandler handler = HeaderChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The pages of a wizard, in order.</summary>
    public class WizardPageCollection : IEnumerable
    {
        private readonly WizardControl _owner;
        private readonly ArrayList _pages = new ArrayList();

        internal WizardPageCollection(WizardControl owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _pages.Count; }
        }

        public WizardPage this[int index]
        {
            get { return (WizardPage)_pages[index]; }
        }

        public int IndexOf(WizardPage page)
        {
            return _pages.IndexOf(page);
        }

        public void Add(WizardPage page)
        {
            _pages.Add(page);
            page.Wizard = _owner;
            page.HeaderChanged += _owner.OnPageHeaderChanged;
            _owner.OnPagesChanged();
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
            {
                Add(page);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _pages.GetEnumerator();
        }
    }

    public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);

    public class WizardControl : UserControl
    {
        private readonly Panel _headerPanel = new Panel();
        private readonly Panel _trailerPanel = new Panel();
        private readonly Panel _pagePanel = new Panel();
        private readonly Label _titleLabel = new Label();
        private readonly Label _subTitleLabel = new Label();
        private readonly PictureBox _pictureBox = new PictureBox();
        private readonly Button _backButton = new Button();
        private readonly Button _nextButton = new Button();
        private readonly Button _finishButton = new Button();
        private readonly Button _cancelButton = new Button();
        private readonly WizardPageCollection _pages;
        private int _selectedIndex = -1;
        private bool _changing;
        private string _title;
        private Status _enableBack;
        private Status _enableNext;
        private Status _enableFinish;
        private Status _showBack;
        private Status _showNext;

        public WizardControl()
        {
            _pages = new WizardPageCollection(this);

            _pictureBox.Dock = DockStyle.Right;
            _pictureBox.Width = 72;
            _pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            _titleLabel.Dock = DockStyle.Top;
            _titleLabel.Height = 24;
            _titleLabel.Font = new Font(Font, FontStyle.Bold);
            _titleLabel.Padding = new Padding(8, 6, 0, 0);
            _subTitleLabel.Dock = DockStyle.Fill;
            _subTitleLabel.Padding = new Padding(16, 4, 8, 0);
            _headerPanel.Dock = DockStyle.Top;
            _headerPanel.Height = 64;
            _headerPanel.BackColor = SystemColors.Window;
            _headerPanel.Controls.Add(_subTitleLabel);
            _headerPanel.Controls.Add(_titleLabel);
            _headerPanel.Controls.Add(_pictureBox);

            _backButton.Text = "< Back";
            _nextButton.Text = "Next >";
            _finishButton.Text = "Finish";
            _cancelButton.Text = "Cancel";
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Fill;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Padding = new Padding(4, 10, 4, 4);
            buttons.Controls.AddRange(new Control[] { _cancelButton, _finishButton, _nextButton, _backButton });
            _trailerPanel.Dock = DockStyle.Bottom;
            _trailerPanel.Height = 48;
            _trailerPanel.Controls.Add(buttons);

            _pagePanel.Dock = DockStyle.Fill;
            Controls.Add(_pagePanel);
            Controls.Add(_headerPanel);
            Controls.Add(_trailerPanel);

            _backButton.Click += delegate { if (!Cancelled(BackClick)) SelectedIndex = _selectedIndex - 1; };
            _nextButton.Click += delegate { if (!Cancelled(NextClick)) SelectedIndex = _selectedIndex + 1; };
            _finishButton.Click += delegate { Raise(FinishClick); };
            _cancelButton.Click += delegate { Raise(CancelClick); };
        }

        public event WizardPageHandler WizardPageEnter;

        public event WizardPageHandler WizardPageLeave;

        public event EventHandler FinishClick;

        public event EventHandler CancelClick;

        /// <summary>Raised before Next moves on; a handler that sets Cancel keeps the page.</summary>
        public event CancelEventHandler NextClick;

        /// <summary>Raised before Back moves back; a handler that sets Cancel keeps the page.</summary>
        public event CancelEventHandler BackClick;

        private bool Cancelled(CancelEventHandler handler)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (handler != null)
            {
                handler(this, e);
            }
            return e.Cancel;
        }

        public Panel HeaderPanel
        {
            get { return _headerPanel; }
        }

        public Panel TrailerPanel
        {
            get { return _trailerPanel; }
        }

        public Button BackButton
        {
            get { return _backButton; }
        }

        public Button NextButton
        {
            get { return _nextButton; }
        }

        public Button FinishButton
        {
            get { return _finishButton; }
        }

        public Button CancelButton
        {
            get { return _cancelButton; }
        }

        public WizardPageCollection WizardPages
        {
            get { return _pages; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; UpdateHeader(); }
        }

        public Font SubTitleFont
        {
            get { return _subTitleLabel.Font; }
            set { _subTitleLabel.Font = value; }
        }

        public Image Picture
        {
            get { return _pictureBox.Image; }
            set { _pictureBox.Image = value; }
        }

        public Status EnableBackButton
        {
            get { return _enableBack; }
            set { _enableBack = value; UpdateButtons(); }
        }

        public Status EnableNextButton
        {
            get { return _enableNext; }
            set { _enableNext = value; UpdateButtons(); }
        }

        public Status EnableFinishButton
        {
            get { return _enableFinish; }
            set { _enableFinish = value; UpdateButtons(); }
        }

        public Status ShowBackButton
        {
            get { return _showBack; }
            set { _showBack = value; UpdateButtons(); }
        }

        public Status ShowNextButton
        {
            get { return _showNext; }
            set { _showNext = value; UpdateButtons(); }
        }

        public WizardPage SelectedPage
        {
            get { return _selectedIndex >= 0 && _selectedIndex < _pages.Count ? _pages[_selectedIndex] : null; }
        }

        /// <summary>
        /// The shown page. Setting it leaves the current page and enters the new one; a leave handler may
        /// set it again to send the wizard elsewhere.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (_changing || _pages.Count == 0)
                {
                    _selectedIndex = value;
                    return;
                }

                if (value < 0 || value >= _pages.Count || value == _selectedIndex)
                {
                    return;
                }

                WizardPage left = SelectedPage;
                _changing = true;
                try
                {
                    _selectedIndex = value;
                    if (left != null && WizardPageLeave != null)
                    {
                        WizardPageLeave(left, this);
                    }
                }
                finally
                {
                    _changing = false;
                }

                ShowSelectedPage();
                if (SelectedPage != null && WizardPageEnter != null)
                {
                    WizardPageEnter(SelectedPage, this);
                }
            }
        }

        internal void OnPagesChanged()
        {
            if (SelectedPage == null && _pages.Count > 0)
            {
                _selectedIndex = Math.Max(0, Math.Min(_selectedIndex, _pages.Count - 1));
            }

            ShowSelectedPage();
        }

        internal void OnPageHeaderChanged(object sender, EventArgs e)
        {
            if (sender == SelectedPage)
            {
                UpdateHeader();
            }
        }

        private void ShowSelectedPage()
        {
            WizardPage page = SelectedPage;
            _pagePanel.SuspendLayout();
            _pagePanel.Controls.Clear();
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                _pagePanel.Controls.Add(page);
            }

            _pagePanel.ResumeLayout();
            UpdateHeader();
            UpdateButtons();
        }

        private void UpdateHeader()
        {
            WizardPage page = SelectedPage;
            _headerPanel.Visible = page == null || !page.FullPage;
            string title = page == null ? null : !string.IsNullOrEmpty(page.CaptionTitle) ? page.CaptionTitle : page.Title;
            _titleLabel.Text = string.IsNullOrEmpty(title) ? _title : title;
            _subTitleLabel.Text = page == null ? string.Empty : page.SubTitle;
        }

        private void UpdateButtons()
        {
            bool first = _selectedIndex <= 0;
            bool last = _selectedIndex >= _pages.Count - 1;
            _backButton.Visible = _showBack != Status.No;
            _nextButton.Visible = _showNext != Status.No;
            _backButton.Enabled = Decide(_enableBack, !first);
            _nextButton.Enabled = Decide(_enableNext, !last);
            _finishButton.Enabled = Decide(_enableFinish, last);
        }

        private static bool Decide(Status status, bool automatic)
        {
            return status == Status.Default ? automatic : status == Status.Yes;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

namespace Crownwood.DotNetMagic.Forms
{
    using Crownwood.DotNetMagic.Controls;

    /// <summary>
    /// A dialog holding a <see cref="WizardControl"/>. Finish and Cancel close it with OK and Cancel; the
    /// page notifications and the button handlers are there to override.
    /// </summary>
    public class WizardDialog : Form
    {
        protected WizardControl wizardControl;

        public WizardDialog()
        {
            wizardControl = new WizardControl();
            wizardControl.Dock = DockStyle.Fill;
            wizardControl.WizardPageEnter += OnWizardPageEnter;
            wizardControl.WizardPageLeave += OnWizardPageLeave;
            wizardControl.FinishClick += OnFinishClick;
            wizardControl.CancelClick += OnCancelClick;
            wizardControl.NextClick += OnNextClick;
            wizardControl.BackClick += OnBackClick;
            Controls.Add(wizardControl);
        }

        protected virtual void OnWizardPageEnter(WizardPage wp, WizardControl wc)
        {
        }

        protected virtual void OnWizardPageLeave(WizardPage wp, WizardControl wc)
        {
        }

        protected virtual void OnFinishClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected virtual void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected virtual void OnNextClick(object sender, CancelEventArgs e)
        {
        }

        protected virtual void OnBackClick(object sender, CancelEventArgs e)
        {
        }
    }
}
