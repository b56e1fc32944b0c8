/*
 * A WinForms user control for paging through results. With the Navigate style it shows first,
 * previous, next and last arrow labels around a dropdown of pages; with any other style it shows a
 * single load-more button instead. The host sets TotalPages, which rebuilds the dropdown and
 * resets to page zero, and can set TotalRows and PageSize, which feed the button caption. Each
 * navigation handler moves currentPage within range and raises PageChange with the zero-based
 * page. The fireEvents flag stops PageChange from being raised while CurrentPage is assigned in
 * code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Business;
using CMS.Shared;
using CMS.Ui.Images;

namespace CMS.Ui.Forms.Entity
{
	public class PagingControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Receives the zero-based index of the newly selected page.
		/// </summary>
		public delegate void PageChangeHandler(object sender, int page);

		#region Private Variables
		private System.Guid id = System.Guid.Empty;
		private int currentPage = 0;
		private int totalPages = 0;
		private int pageSize = 0;
		private int totalRows = 0;
		private PagingControlStyle	style = PagingControlStyle.Navigate;
		private System.Windows.Forms.Label ippLabel;
		private DevExpress.XtraEditors.ComboBoxEdit ippComboBox;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.Label previousLabel;
		private DevExpress.XtraEditors.ComboBoxEdit pageText;
		private System.Windows.Forms.Label lastLabel;
		private System.Windows.Forms.Label nextLabel;
		/// Required designer variable.

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel navigatePanel = null;
		private System.Windows.Forms.Panel buttonPanel = null;
		private System.Windows.Forms.Button moreButton = null;

		/// <summary>
		/// Base caption for the load-more button; SetText appends the page and row counts to it.
		/// </summary>
		private string loadMoreText = "Load More";
		#endregion
		
		#region Public Functions
		/// <summary>
		/// The control subscribes its own OnPageChanged before any host can, so on every raise the
		/// dropdown is synced to the new page before host handlers run.
		/// </summary>
		public PagingControl()
		{
			// This call is required by the Windows.Forms Designer.			
			InitializeComponent();

			// Let's add the events			
			this.PageChange += new PagingControl.PageChangeHandler (this.OnPageChanged);
		}
		#endregion

		#region Class Implementation
		
		/// <summary>
		/// Dropdown entry that stores a zero-based page but displays it one-based, so PageItem(0,
		/// 5) shows "Page 1 of 5".
		/// </summary>
		public class PageItem
		{
			private int page = -1;
			private int totalPages = -1;

			public PageItem(int page, int totalPages)
			{
				this.page = page;
				this.totalPages = totalPages;
			}

			public override string ToString()
			{
				return string.Format("Page {0} of {1}", page + 1, totalPages);
			}

			public int Page
			{
				get{ return page; }
				set{ page = value; }
			}
		}
		#endregion

		/// <summary>
		/// Builds the button caption from the pages after the current one. With totalPages 5,
		/// currentPage 1, pageSize 25 and totalRows 110, remainingPages is 3 and remainder is 110 -
		/// 50 = 60, giving "Load More x3 (60 remaining)". When there are no rows or the remainder
		/// is not positive, the parentheses hold no count. On the last page the button is disabled,
		/// and only the TotalPages setter enables it again.
		/// </summary>
		private void SetText()
		{
			int remainingPages = totalPages - (currentPage + 1);
			if (remainingPages > 0)
			{
				int remainder = 0;
				if (totalRows != 0 && pageSize != 0)
				{
					remainder =  totalRows - (pageSize * (currentPage + 1));
				}
				moreButton.Text = string.Format("{0} x{1} ({2} remaining)", loadMoreText, remainingPages, remainder > 0 ? remainder.ToString() : string.Empty);
			}
			else
			{
				moreButton.Text = loadMoreText;
				moreButton.Enabled = false;
			}
		}

		#region Events

		/// <summary>
		/// Finds the PageItem for the page by linear scan and selects it. The resulting
		/// SelectedIndexChanged reaches OnSelectedPageChanged, which returns because currentPage
		/// already equals that page, so PageChange is not raised twice.
		/// </summary>
		private void OnPageChanged(object sender, int page)
		{
			foreach (Object o in pageText.Properties.Items)
			{
				PageItem item = o as PageItem;
				if (item != null)
				{
					if (item.Page == page)
					{
						pageText.SelectedItem = item;
						break;
					}
				}
			}
		}

		[field: NonSerialized]
		public event PageChangeHandler PageChange;

		/// <summary>
		/// Handles a page picked in the dropdown, taking the page from the selected PageItem and
		/// raising PageChange only when it differs from currentPage.
		/// </summary>
		private void OnSelectedPageChanged(object sender, System.EventArgs e)
		{
			if (!fireEvents)
				return;
          
			try
			{
				PageItem item = pageText.SelectedItem as PageItem;
            
				// Check the current page, as we can hit this point several
				// times during a page change, if so exit,.
				if (pageText.SelectedIndex == -1 || currentPage == item.Page)
					return;
            
				currentPage = item.Page;

				if (null != PageChange)
				{
					PageChange(this, currentPage);
				}
			}
			catch (System.Exception ex)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}	
		}

		/// <summary>
		/// Measures each arrow label with AutoSize on, then fixes all four to the widest width and
		/// lays them out left to right with the dropdown in the middle. With a widest label of 19
		/// and a dropdown of 100, the control becomes 19 + 19 + 100 + 19 + 19 = 176 wide.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// OK.. what did the labels say?
			Label[] labels = { startLabel, previousLabel, nextLabel, lastLabel };
			int maxWidth = 0;
			foreach (Label l in labels)
			{
				l.AutoSize = true;
				if (l.Width > maxWidth)
					maxWidth = l.Width;
				l.AutoSize = false;
			}

			// OK. Now we can do deal with layout..
			int x = 0;
			int y = startLabel.Location.Y;
			
			startLabel.Location = new Point(x, y);
			startLabel.Size = new Size (maxWidth, startLabel.Height);
			x += maxWidth;

			previousLabel.Location = new Point (x, y);
			previousLabel.Size = new Size (maxWidth, startLabel.Height);
			x += maxWidth;

			pageText.Location = new Point(x, pageText.Location.Y);
			x += pageText.Width;

			nextLabel.Location = new Point(x, y);
			nextLabel.Size = new Size (maxWidth, startLabel.Height);
			x += maxWidth;

			lastLabel.Location = new Point (x, y);
			lastLabel.Size = new Size (maxWidth, startLabel.Height);
			x += maxWidth;

			// OK -we are full size.
			this.Size = new Size(x, this.Height);

		}

		/// <summary>
		/// With totalPages 5 and currentPage 4, 4 + 1 &gt; 4 holds, so the button is disabled and
		/// nothing is raised. SetText runs before PageChange so the caption already reflects the
		/// new page.
		/// </summary>
		private void OnLoadMoreClicked(object sender, System.EventArgs e)
		{
			// Do they have more pages to come?
			if (totalPages <= 0 || (currentPage + 1 > totalPages - 1))
			{
				moreButton.Enabled = false;
				return;
			}
			currentPage++;

			SetText();

			// Fire event
			if (null != PageChange)
			{
				PageChange(this, currentPage);
			}
		}
		/// <summary>
		/// Jumps straight to the final page, totalPages - 1, unless already there or no pages
		/// exist.
		/// </summary>
		private void OnLastClicked(object sender, System.EventArgs e)
		{
			// Do they have more pages to come?
			if (totalPages <= 0 || currentPage == totalPages - 1)
				return;

			currentPage = totalPages - 1;

			// Fire event
			if (null != PageChange)
			{
				PageChange(this, currentPage);
			}
		}
		/// <summary>
		/// Parses the chosen size into pageSize and stores the trimmed text under
		/// "cms.entity.page.size", the same key InitializeComponent reads for the initial value. It
		/// neither recomputes pages nor raises PageChange.
		/// </summary>
		private void OnItemsPerPageChanged(object sender, System.EventArgs e)
		{	
			pageSize = Int32.Parse(ippComboBox.EditValue.ToString());
			
			// save the vlaue
			CMS.Config.CMSConfigurationSettings.AppSettings["cms.entity.page.size"] = 
				System.Convert.ToString(ippComboBox.SelectedItem).Trim();

		}
		private void OnNextClicked(object sender, System.EventArgs e)
		{
			// Do they have more pages to come?
			if (totalPages <= 0 || (currentPage + 1 > totalPages - 1))
				return;
			currentPage++;

			// Fire event
			if (null != PageChange)
			{
				PageChange(this, currentPage);
			}
		}
		/// <summary>
		/// Steps back one page; does nothing on page zero or when there are no pages.
		/// </summary>
		private void OnPreviousClicked(object sender, System.EventArgs e)
		{
			// Are there earlier pages?
			if (totalPages <= 0 ||   (currentPage - 1 < 0))
				return;
			currentPage--;


			// Fire event
			if (null != PageChange)
			{
				PageChange(this, currentPage);
			}
		}
		/// <summary>
		/// Returns to page zero unless already there or no pages exist.
		/// </summary>
		private void OnFirstClicked(object sender, System.EventArgs e)
		{
			// Are we already on the first page?
			if (totalPages <= 0 || currentPage == 0)
				return;
			currentPage = 0;

			// Fire event
			if (null != PageChange)
			{
				PageChange(this, currentPage);
			}
		}

		#endregion
		
		#region Public Properties
		
		public System.Guid Id
		{
			get{ return id; }
			set{ id = value; }
		}

		/// <summary>
		/// The setter stores the value without range checks and selects the matching dropdown item
		/// if one exists. fireEvents is cleared meanwhile, so this selection never raises
		/// PageChange; SetText then refreshes the button caption.
		/// </summary>
		public int CurrentPage
		{
			get{ return currentPage; }
			set 
			{ 
				currentPage = value;

				fireEvents = false;

				foreach (Object o in pageText.Properties.Items)
				{
					PageItem item = o as PageItem;
					if (item != null)
					{
						if (item.Page == value)
						{
							pageText.SelectedItem = item;
							break;
						}
					}
				}
				SetText();
				fireEvents = true;
			}
		}
		
		/// <summary>
		/// Rebuilding resets currentPage to 0 without raising PageChange. Selecting index 0 reaches
		/// OnSelectedPageChanged, which exits because currentPage is already 0. The button is
		/// enabled only when more than one page exists.
		/// </summary>
		public int TotalPages
		{
			get{ return totalPages; }
			set 
			{ 
				totalPages = value; 
				currentPage = 0;
				pageText.Text = string.Empty;
				pageText.Properties.Items.Clear();
				
				// Populate the dropdown with correct list of pages.
				for (int i=0; i < totalPages; i++)
				{
					pageText.Properties.Items.Add(new PageItem (i, totalPages));
				}
				
				if (pageText.Properties.Items.Count != 0)
				{
					pageText.SelectedIndex = 0;
				}
				
				if (totalPages > 1)
				{
					moreButton.Enabled = true;
					SetText();
				}
				else
				{
					moreButton.Enabled = false;
					moreButton.Text = loadMoreText;
				}
			}			
		}

		public int TotalRows
		{
			get { return totalRows; }
			set { totalRows = value; }
		}

		public int PageSize
		{
			get{ return pageSize; }
			set
			{
				pageSize = value;			
			}
		}

		/// <summary>
		/// The getter returns the caption currently shown, while the setter only changes the base
		/// text used the next time SetText or TotalPages writes the caption.
		/// </summary>
		public string ButtonText
		{
			get{ return moreButton.Text; }
			set{ loadMoreText = value; }
		}

		public Label pagLabel
		{
			get{ return ippLabel; }
		}

		public DevExpress.XtraEditors.ComboBoxEdit pagComboBoxEdit
		{
			get{ return ippComboBox; }
		}


		public bool FirstEnabled
		{
			get{ return startLabel.Visible; }
			set{ startLabel.Visible = value; }
		}
		public bool PrevEnabled
		{
			get{ return previousLabel.Visible; }
			set{ previousLabel.Visible = value;}
		}
		public bool NextEnabled
		{
			get{ return nextLabel.Visible; }
			set{ nextLabel.Visible = value;}
		}
		public bool LastEnabled
		{
			get{ return lastLabel.Visible; }
			set{ lastLabel.Visible = value; }
		}

		/// <summary>
		/// Shows exactly one of the two panels and brings it to the front. Assigning the current
		/// value returns early, so the initial Navigate layout depends on InitializeComponent
		/// hiding buttonPanel.
		/// </summary>
		public PagingControlStyle Style
		{
			get{ return style;}
			set
			{
				if (value == style)
					return;
				style = value;
				buttonPanel.Visible = style != PagingControlStyle.Navigate;
				navigatePanel.Visible = style == PagingControlStyle.Navigate;

				Panel p = style == PagingControlStyle.Navigate ? navigatePanel : buttonPanel;
				p.BringToFront();
			}
		} 
		#endregion
		
		#region Clean Up Resources
		/// <summary>
		/// Disposes designer-tracked components only on an explicit dispose, then defers to the
		/// base control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ippComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.ippLabel = new System.Windows.Forms.Label();
			this.startLabel = new System.Windows.Forms.Label();
			this.previousLabel = new System.Windows.Forms.Label();
			this.pageText = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lastLabel = new System.Windows.Forms.Label();
			this.nextLabel = new System.Windows.Forms.Label();
			this.navigatePanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.moreButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// startLabel
			// 
			this.startLabel.Location = new System.Drawing.Point(0, 3);
			this.startLabel.Name = "startLabel";
			this.startLabel.Size = new System.Drawing.Size(19, 20);
			this.startLabel.TabIndex = 0;
			this.startLabel.Text = "     ";
			this.startLabel.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.FirstPage];
			this.startLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.startLabel.Click += new System.EventHandler(this.OnFirstClicked);
			// 
			// previousLabel
			// 
			this.previousLabel.Location = new System.Drawing.Point(15, 3);
			this.previousLabel.Name = "previousLabel";
			this.previousLabel.Size = new System.Drawing.Size(19, 20);
			this.previousLabel.TabIndex = 1;
			this.previousLabel.Text = "     ";
			this.previousLabel.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.PreviousPage];
			this.previousLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.previousLabel.Click += new System.EventHandler(this.OnPreviousClicked);
			// 
			// textEdit
			// 
			this.pageText.Location = new System.Drawing.Point(38, 4);
			this.pageText.Name = "textEdit";
			this.pageText.Size = new System.Drawing.Size(100, 20);
			this.pageText.TabIndex = 2;
			this.pageText.EditValue = "";
			this.pageText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.pageText.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.pageText.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.pageText.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.pageText.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.pageText.SelectedIndexChanged += new System.EventHandler(this.OnSelectedPageChanged);
			// 
			// nextLabel
			// 
			this.nextLabel.Location = new System.Drawing.Point(157, 3);
			this.nextLabel.Name = "nextLabel";
			this.nextLabel.Size = new System.Drawing.Size(19, 20);
			this.nextLabel.TabIndex = 3;
			this.nextLabel.Text = "     ";
			this.nextLabel.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.NextPage];
			this.nextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.nextLabel.Click += new System.EventHandler(this.OnNextClicked);
			// 
			// lastLabel
			// 
			this.lastLabel.Location = new System.Drawing.Point(190, 3);
			this.lastLabel.Name = "lastLabel";
			this.lastLabel.Size = new System.Drawing.Size(19, 20);
			this.lastLabel.TabIndex = 4;
			this.lastLabel.Text = "     ";
			this.lastLabel.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.LastPage];
			this.lastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lastLabel.Click += new System.EventHandler(this.OnLastClicked);
			// 
			// ippLabel
			// 
			this.ippLabel.Location = new System.Drawing.Point(190, 3);
			this.ippLabel.Name = "ippLabel";
			this.ippLabel.Size = new System.Drawing.Size(87, 23);
			this.ippLabel.TabIndex = 1;
			this.ippLabel.Text = "Items per page:";
			this.ippLabel.Visible = false;
			this.ippLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ippComboBox
			// 
			this.ippComboBox.EditValue = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.entity.page.size", 200);
			this.ippComboBox.Location = new System.Drawing.Point(280, 3);
			this.ippComboBox.Name = "ippComboBox";
			this.ippComboBox.Properties.Items.AddRange(new object[] {
																		"25",
																		"50",
																		"75",
																		"100",
																		"150",
																		"250",
																		"500"});
			this.ippComboBox.Size = new System.Drawing.Size(62, 20);
			this.ippComboBox.Visible = false;
			this.ippComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.ippComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.ippComboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.ippComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.ippComboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.ippComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.ippComboBox.SelectedIndexChanged += new System.EventHandler(this.OnItemsPerPageChanged);
			// 
			// navigatePanel
			// 
			this.navigatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navigatePanel.Location = new System.Drawing.Point(0, 0);
			this.navigatePanel.Controls.Add(this.lastLabel);
			this.navigatePanel.Controls.Add(this.nextLabel);
			this.navigatePanel.Controls.Add(this.pageText);
			this.navigatePanel.Controls.Add(this.previousLabel);
			this.navigatePanel.Controls.Add(this.startLabel);
			this.navigatePanel.Controls.Add(this.ippLabel);
			this.navigatePanel.Controls.Add(this.ippComboBox);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonPanel.Controls.Add(this.moreButton);
			this.buttonPanel.Location = new System.Drawing.Point(0, 0);

			//
			// moreButton
			//
			this.moreButton.Text = "Load More";
			this.moreButton.Location = new System.Drawing.Point(1, 1);
			this.moreButton.Size = new System.Drawing.Size(100,23);
			this.moreButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
			this.moreButton.Enabled = false;
			this.moreButton.Click += new System.EventHandler(this.OnLoadMoreClicked);
			this.moreButton.AutoSize = true;
			buttonPanel.Visible = false;
			// 
			// PagingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.navigatePanel);
			this.Name = "PagingControl";
			this.Size = new System.Drawing.Size(176, 25);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Support Fields
		/// <summary>
		/// Cleared by the CurrentPage setter so that dropdown selections made in code do not raise
		/// PageChange.
		/// </summary>
		private bool					fireEvents = true;
		#endregion
	}
}
