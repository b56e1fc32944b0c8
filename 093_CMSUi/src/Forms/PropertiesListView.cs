/*
 * Shows name/value pairs in a two-column list and keeps a tooltip showing the value of the row
 * under the mouse. Initialise adds the localised column headers and should be called before rows
 * are set. Setting DisplayProperties replaces every row and then sizes the columns. Mouse enter,
 * hover and move events refresh the tooltip once hovering has started and stop when the mouse
 * leaves.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using CMS.Business.Localisation;
using CMS.Ui.Util;

using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Domain;
using CMS.Business.Contact;


namespace CMS.Ui.Forms
{
	public class PropertiesListView : BaseListView
	{
        ToolTip propertiesToolTip = null;
        /// <summary>
        /// Set on hover and cleared on leave; mouse moves only update the tooltip while it is true.
        /// </summary>
        private bool hovering = false;
        /// <summary>
        /// Index of the row whose value the tooltip shows; -1 before any row has been shown.
        /// </summary>
        private int currentHoverIndex = -1;

        #region Data

        /// <summary>
        /// Write-only. Rows follow the dictionary's enumeration order, and a null value leaves the
        /// list empty, though the finally block still resizes the columns.
        /// </summary>
        public Dictionary<string, string> DisplayProperties
        {
            set
            {
                try
                {
                    this.Items.Clear();

                    if (value == null)
                    {
                        return;
                    }

                    foreach (string key in value.Keys)
                    {
                        this.Items.Add(new ListViewItem(new string[] { key, value[key] }));
                    }
                }
                finally
                {

                    // if resizing using the prefered focus is personal items is last as list is empty
                    if (this.Items.Count == 0)
                    {
                       foreach (ColumnHeader col in this.Columns)
                       {
                           this.AutoResizeColumn(col.Index, ColumnHeaderAutoResizeStyle.HeaderSize);

                           // due to bug in .net framework column width must be set twice
                           // (first time column increments actual width by 1 extra pixel and therefore the second resizing is to keep to desired width.
                           this.AutoResizeColumn(col.Index, ColumnHeaderAutoResizeStyle.HeaderSize);
                       }
                    }
                    else
                    {
                        //So header shows column full width  
                        foreach (ColumnHeader header in this.Columns)
                        {
                            // Each column ends at the larger of its content width and header
                            // width. Content 150 with header 60 restores 150; content 40 with
                            // header 60 keeps 60.
                            this.AutoResizeColumn(header.Index, ColumnHeaderAutoResizeStyle.ColumnContent);
                            int width = header.Width;
                            this.AutoResizeColumn(header.Index, ColumnHeaderAutoResizeStyle.HeaderSize);
                            if (width > header.Width)
                            {
                                header.Width = width;
                            }
                        }
                    }
                }
            }
        }


        #endregion

		public PropertiesListView() : base()
		{
            propertiesToolTip = new ToolTip( );
            // The tooltip stays up for 20 seconds and waits 2 seconds before showing again for a
            // new row.
            propertiesToolTip.AutoPopDelay = 20000;
            propertiesToolTip.ReshowDelay = 2000;
            ImageList imageList = null;
            this.LargeImageList = null;
            // Both image lists are null, so rows show no icons.
            this.SmallImageList = imageList;
            this.GridLines = true;
            this.HideSelection = false;
            this.MultiSelect = false;
			this.SortOrder = SortOrder.None;
		}

		public void Initialise()
		{
			ColumnHeader fieldColumnHeader	= new ColumnHeader();
			ColumnHeader valColumnHeader	= new ColumnHeader();

            // Header texts come from the localisation table by ID. The starting widths total 288
            // pixels.
            fieldColumnHeader.Text  = Local.Instance.GetText(200002);
			fieldColumnHeader.Name	= "name";
			fieldColumnHeader.Width = 80;

            valColumnHeader.Text    = Local.Instance.GetText(200003);
			valColumnHeader.Name	= "value";
			valColumnHeader.Width   = 208;

			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]{fieldColumnHeader, valColumnHeader});
		}

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e); 
            // Clears any earlier text, then shows the value of the row under the cursor.
            InitializeToolTipText( );
            SetToolTipText( );
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.hovering = true;
            SetToolTipText( );
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);    
            this.hovering = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves before the first hover event, or after leaving, do nothing.
            if (!hovering)
            {
                return;
            }
            SetToolTipText( );
        }


        private void InitializeToolTipText()
        {
            propertiesToolTip.SetToolTip(this, "");
        }

        private void SetToolTipText()
        {
            try
            {
                // The mouse position is in screen coordinates, so it is converted to client
                // coordinates before hit-testing.
                Point point = this.PointToClient(System.Windows.Forms.Control.MousePosition);
                ListViewItem item = this.GetItemAt(point.X, point.Y);
                if (item == null)
                {
                    return;
                }

                // Skips the update when the cursor is still over the row already shown.
                if (item.Index == this.currentHoverIndex)
                {
                    return;
                }

                // Only rows with exactly a name and a value update the tooltip.
                if (item.SubItems.Count == 2)
                {
                    propertiesToolTip.SetToolTip(this, item.SubItems[1].Text);
                    this.currentHoverIndex = item.Index;
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so a mouse event never throws from here.
                CMSLogger.Logger.Error("Properties list view: failed to set tool tip text", e);
            }
        }
    }
}
