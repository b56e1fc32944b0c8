// Stand-in for Crownwood.DotNetMagic (no package served): the tab control and tab page, built on the
// WinForms TabControl. The styling settings of the original renderer are kept as set; pages, titles and
// selection work as on any WinForms tab control.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Common
{
    public enum VisualStyle
    {
        IDEOriginal,
        IDE2005,
        VS2012,
        Schema,
    }
}

namespace Crownwood.DotNetMagic.Controls
{
    using Crownwood.DotNetMagic.Common;

    public enum VisualAppearance
    {
        MultiDocument,
        MultiForm,
        MultiBox,
    }

    /// <summary>Default lets the control decide; Yes and No force the setting.</summary>
    public enum Status
    {
        Default,
        Yes,
        No,
    }

    /// <summary>A page of a <see cref="TabControl"/>; Title is the text on its tab.</summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage()
        {
        }

        public TabPage(string title)
            : base(title)
        {
            ToolTipText = title;
        }

        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
                ToolTipText = value;
            }
        }

        /// <summary>Whether this page is the selected page of its tab control; setting it selects the page.</summary>
        public bool Selected
        {
            get
            {
                System.Windows.Forms.TabControl owner = Parent as System.Windows.Forms.TabControl;
                return owner != null && owner.SelectedTab == this;
            }
            set
            {
                System.Windows.Forms.TabControl owner = Parent as System.Windows.Forms.TabControl;
                if (value && owner != null)
                {
                    owner.SelectedTab = this;
                }
            }
        }
    }

    /// <summary>The pages of a <see cref="TabControl"/>, found by position or by title.</summary>
    public class TabPageCollection : IEnumerable
    {
        private readonly TabControl _owner;

        internal TabPageCollection(TabControl owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _owner.BasePages.Count; }
        }

        public TabPage this[int index]
        {
            get { return (TabPage)_owner.BasePages[index]; }
        }

        /// <summary>The first page with this title, or null.</summary>
        public TabPage this[string title]
        {
            get
            {
                foreach (TabPage page in this)
                {
                    if (page.Title == title)
                    {
                        return page;
                    }
                }

                return null;
            }
        }

        public TabPage Add(TabPage page)
        {
            _owner.BasePages.Add(page);
            return page;
        }

        public void AddRange(TabPage[] pages)
        {
            _owner.BasePages.AddRange(pages);
        }

        public void Remove(TabPage page)
        {
            _owner.BasePages.Remove(page);
        }

        public IEnumerator GetEnumerator()
        {
            return _owner.BasePages.GetEnumerator();
        }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        // Qualified: inside this class the simple name would be the base class's nested collection.
        private readonly Crownwood.DotNetMagic.Controls.TabPageCollection _pages;
        private bool _boldSelectedPage;

        public TabControl()
        {
            _pages = new Crownwood.DotNetMagic.Controls.TabPageCollection(this);
        }

        public new Crownwood.DotNetMagic.Controls.TabPageCollection TabPages
        {
            get { return _pages; }
        }

        internal System.Windows.Forms.TabControl.TabPageCollection BasePages
        {
            get { return base.TabPages; }
        }

        public new VisualAppearance Appearance { get; set; }

        public VisualStyle Style { get; set; }

        /// <summary>Draws the selected page's tab text in bold.</summary>
        public bool BoldSelectedPage
        {
            get
            {
                return _boldSelectedPage;
            }
            set
            {
                _boldSelectedPage = value;
                DrawMode = value ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
                Invalidate();
            }
        }

        public bool IDEPixelArea { get; set; }

        public bool OfficeDockSides { get; set; }

        public bool OfficeHeaderBorder { get; set; }

        public bool ShowArrows { get; set; }

        public bool ShowClose { get; set; }

        public bool ShowDropSelect { get; set; }

        /// <summary>Shows a page's title as a tool tip on its tab.</summary>
        public bool TextTips
        {
            get { return ShowToolTips; }
            set { ShowToolTips = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            System.Drawing.Font font = e.Index == SelectedIndex ? new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) : Font;
            TextRenderer.DrawText(e.Graphics, BasePages[e.Index].Text, font, e.Bounds, ForeColor);
            if (font != Font)
            {
                font.Dispose();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_boldSelectedPage)
            {
                Invalidate();
            }
        }
    }
}
