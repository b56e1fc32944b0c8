/*
 * Extends the DevExpress tab control with two optional behaviours: a header drop-down that lists
 * every tab title in a popup, and drag-to-reorder of tab headers. Setting DropDown to true adds a
 * combo header button. Its click builds a fresh list of labels inside a popup owned by a private
 * bar manager, plus a search box when there are at least two titles. Clicking a label, or pressing
 * Enter on a matching prefix in the search box, selects that page and closes the popup. Reordering
 * is gated by AllowDrop: mouse-down records the pressed page and point in shared fields,
 * mouse-move starts a drag once the pointer passes the system drag threshold, and drag-over moves
 * the dragged page live as the cursor crosses other tab headers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

namespace CMS.Ui.Forms
{
    public class TabControlEx : XtraTabControl
    {
        #region fields

        /// <summary>
        /// Popup that hosts the tab list; its contents are cleared and rebuilt on every header
        /// button click.
        /// </summary>
        private PopupControlContainer popupControlContainer;
        /// <summary>
        /// Owns the popup; calling CloseMenus on this manager is how the label click and search
        /// handlers dismiss the list.
        /// </summary>
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        #endregion fields

        /// <summary>
        /// Write-only switch that clears all custom header buttons before optionally adding the
        /// combo button, so any other custom header button is removed whichever value is set.
        /// </summary>
        public bool DropDown
        {
            set
            {
                CustomHeaderButtons.Clear();

                if (value)
                {
                    // The click handler does not check which custom button was pressed, so any
                    // custom header button opens the list.
                    CustomHeaderButtons.Add(new DevExpress.XtraTab.Buttons.CustomHeaderButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo,
                        "DropDown", -1, true, true,
                        DevExpress.XtraEditors.ImageLocation.MiddleCenter,
                        null, null, String.Empty, null, null, true));
                }
            }
        }

        public TabControlEx()
        {
            // The three mouse handlers share dragp and dragpage, and each does nothing unless
            // AllowDrop is true.
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTabControlMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnTabControlMouseMove);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTabControlMouseDragOver);
            this.CustomHeaderButtonClick += new CustomHeaderButtonEventHandler(OnDropDownHeaderButtonClick);

            this.popupControlContainer = new DevExpress.XtraBars.PopupControlContainer();
            this.barManager = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();

            // 
            // popupControlContainer
            // 
            this.popupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer.Location = new System.Drawing.Point(154, 84);
            // The popup needs a bar manager to show and close; the manager below is hosted on this
            // control through its Form property.
            this.popupControlContainer.Manager = this.barManager;
            // Losing focus or a click outside dismisses the popup without selecting a page.
            this.popupControlContainer.CloseOnLostFocus = true;
            this.popupControlContainer.CloseOnOuterMouseClick = true;
            this.popupControlContainer.Name = "popupControlContainer";
            this.popupControlContainer.Size = new System.Drawing.Size(227, 129);
            this.popupControlContainer.TabIndex = 0;
            this.popupControlContainer.Visible = false;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(674, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 473);
            this.barDockControlBottom.Size = new System.Drawing.Size(674, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 473);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(674, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 473);
        }

        private void OnDropDownHeaderButtonClick(object sender, CustomHeaderButtonEventArgs e)
        {
            // With no pages there is nothing to list, and the sizing code below reads
            // dropDown.Controls[0], which would not exist.
            if (this.TabPages.Count == 0)
            {
                return;
            }

            // Keyed by title, so pages sharing the same text collapse to one entry, the last such
            // page in tab order.
            var list = new Dictionary<string, XtraTabPage>();
            foreach (XtraTabPage page in this.TabPages)
            {
                list[page.Text] = page;
            }
            var names = new List<string>(list.Keys);
            names.Sort(StringComparer.OrdinalIgnoreCase);

            var dropDown = new ScrollableControl();
            dropDown.AutoScroll = true;
            dropDown.HorizontalScroll.Visible = false;
            dropDown.Dock = DockStyle.Fill;
            // Labels are added in reverse sorted order because, with DockStyle.Top, the last
            // control added is docked topmost; for titles A, B, C the adds go C, B, A and the list
            // reads A, B, C from top to bottom.
            for (int i = names.Count - 1; i >= 0; i--)
            {
                string name = names[i];
                XtraTabPage tabPage = list[name];
                // add to drop down
                Label label = new Label();
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label.Padding = new Padding(1);
                label.Text = name;
                label.Dock = DockStyle.Top;
                // The label carries its page in Tag so OnTabLabelClicked can select it without
                // looking it up by name.
                label.Tag = tabPage;
                label.Click += new EventHandler(this.OnTabLabelClicked);
                label.MouseEnter += new EventHandler(this.OnLabelMouseEnter);
                label.MouseLeave += new EventHandler(this.OnLabelMouseLeave);
                dropDown.Controls.Add(label);
            }
            // The search box is offered only when there are two or more titles; added last, it
            // docks above every label.
            if (dropDown.Controls.Count > 1)
            {
                TextBox searchText = new TextBox();
                searchText.Padding = new Padding(1);
                searchText.Dock = DockStyle.Top;
                searchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchTextKeyDown);
                searchText.Focus();
                dropDown.Controls.Add(searchText);
            }

            // The button's bounds come from the skin view info and anchor the popup just below the
            // button's lower-left corner.
            SkinTabControlViewInfo viewinfo = ((IXtraTab)this).ViewInfo
                as SkinTabControlViewInfo;
            System.Drawing.Rectangle btrect =
                viewinfo.HeaderInfo.Buttons.GetButtonBounds(e.Button);

            popupControlContainer.Controls.Clear();
            popupControlContainer.Controls.Add(dropDown);
            // Controls[0] is the first label added, the last title, which docks lowest, so its
            // bottom edge is the height of the whole list including the search box.
            int height = dropDown.Controls[0].Location.Y +
                dropDown.Controls[0].Height;
            // The height is capped at the tab control's own height, beyond which the AutoScroll
            // panel scrolls; a list ending at 400 pixels in a control 300 pixels high gives a
            // 300-pixel popup.
            popupControlContainer.Size = new Size(popupControlContainer.Width,
                height < this.Height ? height : this.Height);
            popupControlContainer.ShowPopup(this.PointToScreen(
                new System.Drawing.Point(btrect.X, btrect.Bottom)));
        }

        private void OnSearchTextKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            // Only Enter with some text acts; every other key goes on to the text box so the user
            // can keep typing.
            if (e.KeyCode == Keys.Return && !String.IsNullOrEmpty(textBox.Text))
            {
                // Rebuilds the same title-to-page map as the click handler, so duplicate titles
                // again resolve to the last page.
                var list = new Dictionary<string, XtraTabPage>();
                foreach (XtraTabPage page in this.TabPages)
                {
                    list[page.Text] = page;
                }
                var names = new List<string>(list.Keys);
                names.Sort(StringComparer.OrdinalIgnoreCase);

                // Walking the sorted names from the end selects the alphabetically last title that
                // starts with the typed text: for Alpha, Alps and Beta, typing "al" picks Alps.
                // With no match nothing is selected and the popup stays open.
                for (int i = names.Count - 1; i >= 0; i--)
                {
                    string name = names[i];
                    XtraTabPage tabPage = list[name];
                    if (tabPage.Text.StartsWith(textBox.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.SelectedTabPage = tabPage;
                        this.popupControlContainer.Manager.CloseMenus();
                        break;
                    }
                }
            }
        }

        private void OnLabelMouseLeave(object sender, EventArgs e)
        {
            if (!(sender is Label))
            {
                return;
            }
            Label thisControl = sender as Label;
            // A freshly created Label supplies the default background colour, undoing the
            // highlight set on mouse enter.
            thisControl.BackColor = new Label().BackColor;
        }

        private void OnLabelMouseEnter(object sender, EventArgs e)
        {
            if (!(sender is Label))
            {
                return;
            }
            Label thisControl = sender as Label;
            thisControl.BackColor = Color.LightGray;
        }

        private void OnTabLabelClicked(object sender, EventArgs e)
        {
            XtraTabPage tabPage = (sender as Control).Tag as XtraTabPage;
            if (tabPage != null)
            {
                this.SelectedTabPage = tabPage;
            }
            // The popup closes even when the label's Tag holds no page.
            this.popupControlContainer.Manager.CloseMenus();
        }

        /// <summary>
        /// Drag state shared by the three mouse handlers: the press point, or Point.Empty when no
        /// drag may start, and the page under that press.
        /// </summary>
        Point dragp = Point.Empty;
        XtraTabPage dragpage = null;

        private void OnTabControlMouseDown(object sender, MouseEventArgs e)
        {
            if (!this.AllowDrop)
            {
                return;
            }
            XtraTabControl tabControl = sender as XtraTabControl;

            // Hit-testing the press point decides whether a drag may start; where the hit test
            // finds no page, dragpage stays null and dragp is reset.
            this.dragp = new Point(e.X, e.Y);

            XtraTabHitInfo info = tabControl.CalcHitInfo(this.dragp);
            this.dragpage = info.Page;
            if (info.Page == null)
            {
                this.dragp = Point.Empty;
            }
        }

        private void OnTabControlMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.AllowDrop)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // D&D operation
            if (this.dragp != Point.Empty &&
                (Math.Abs(e.X - this.dragp.X) > SystemInformation.DragSize.Width ||
                    Math.Abs(e.Y - this.dragp.Y) > SystemInformation.DragSize.Height))
            {
                this.DoDragDrop(sender, DragDropEffects.Move);
            }
        }

        private void OnTabControlMouseDragOver(object sender, DragEventArgs e)
        {
            if (!this.AllowDrop)
            {
                return;
            }

            XtraTabControl tab = sender as XtraTabControl;
            if (tab == null)
            {
                return;
            }
            // Rejects drags whose data is not this very control instance, and drags whose page is
            // no longer in the collection.
            if (this.dragpage == null || e.Data == null || e.Data.GetData(this.GetType()) != this ||
                tab.TabPages.IndexOf(this.dragpage) < 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // DragEventArgs gives screen coordinates, hence PointToClient before hit-testing.
            XtraTabHitInfo info = tab.CalcHitInfo(tab.PointToClient(new Point(e.X, e.Y)));
            if (info.Page != null)
            {
                // Reordering happens here, while the cursor passes over headers, not on drop, so
                // the order is already final when the button is released.
                if (info.Page != this.dragpage)
                {
                    // Moving left, the dragged page is given the target's index; moving right, the
                    // index after it. For pages A, B, C with A dragged over C, index 2 is not less
                    // than 0, so Move receives 3.
                    if (tab.TabPages.IndexOf(info.Page) < tab.TabPages.IndexOf(this.dragpage))
                    {
                        tab.TabPages.Move(tab.TabPages.IndexOf(info.Page), this.dragpage);
                    }
                    else
                    {
                        tab.TabPages.Move(tab.TabPages.IndexOf(info.Page) + 1, this.dragpage);
                    }
                }
                // The Move effect shows over any tab header, including the dragged page's own;
                // anywhere else the drop is refused.
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
    }
}
