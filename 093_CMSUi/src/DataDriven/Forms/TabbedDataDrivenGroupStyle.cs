/*
 * Shows a data-driven model's attribute groups as pages of a DevExpress tab control, with a Save
 * and Close button strip docked below. Assigning Model tears down and rebuilds the child controls,
 * and only after that does AddGroup add one page per group with the pair {group, panel} in the
 * page Tag. Panels, SelectedAttributePanel, SetVisibility and tab-change handling all read that
 * pair back. Page resizes record the page size and, when auto-draw is on or a Draw call is
 * pending, redraw the selected panel at PanelSize. BeginUpdate and EndUpdate nest redraw
 * suspension through Win32 messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Config;
using DevExpress.XtraTab;
using CMS.Ui.DataDriven.Render;
using System.Drawing;
using System.Runtime.InteropServices;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Forms
{
  public class TabbedDataDrivenGroupStyle: Control, IDataDrivenGroupStyle
  {
	/// <summary>
	/// Win32 SendMessage, used only by StopDrawing and StartDrawing.
	/// </summary>
	[DllImport("user32", CharSet=CharSet.Auto)]
	private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
	/// <summary>
	/// WM_SETREDRAW with a wParam of 0 suspends repainting of this control's window, and 1 resumes
	/// it.
	/// </summary>
	private const int WM_SETREDRAW = 11;
	private const int WM_USER = 0x400;
	private const int EM_GETEVENTMASK = (WM_USER + 59);
	private const int EM_SETEVENTMASK = (WM_USER + 69);

	protected XtraTabControl tabControl = null;
	protected Panel panelControl = null;
	protected Button acceptButton = null;
	protected Button cancelButton = null;
	protected Panel buttonPanel = null;
	protected IDataDrivenModel model = null;
	/// <summary>
	/// Last known page size, where Empty means unknown. Model sets it to the control's size, each
	/// AddGroup resets it to Empty, and the selected page's resize fills it in.
	/// </summary>
	protected Size pageSize = Size.Empty;
	protected bool autoDraw = false;
	/// <summary>
	/// Set by Draw when tabs exist, so the next resize of the selected page redraws once even with
	/// AutoDraw off; it is cleared after that redraw.
	/// </summary>
	private bool tabAutoDraw = false;
	/// <summary>
	/// Event mask saved by the outermost StopDrawing and restored when the count returns to zero.
	/// </summary>
	private IntPtr eventMask = IntPtr.Zero;
	/// <summary>
	/// Nesting depth of StopDrawing calls; only the change from 0 to 1 and the change back to 0
	/// send messages to the window.
	/// </summary>
	private int drawStopCount;

	
	[field: NonSerializedAttribute()]
	public event EventHandler AcceptClicked;
	[field: NonSerializedAttribute()]
	public event EventHandler CancelClicked;
	[field: NonSerializedAttribute()]
	public event EventHandler ButtonsChanged;
	[field: NonSerializedAttribute()]
	public event DataDrivenAttributeGroupEventHandler GroupChanged;
	[field: NonSerializedAttribute()]
	public event SizeEventHandler MinimumSizeChanged;

	public IDataDrivenModel Model
	{
	    get{return model;}
	    set 
	    {
		// Every assignment discards all existing children, including earlier pages and their
		// panels, and builds a fresh button strip and tab control, so groups must be added again
		// afterwards.
		model = value;
		Controls.Clear ();
		tabControl = null;
		panelControl = null;
		buttonPanel = new Panel ();
		acceptButton = new Button ();
		cancelButton = new Button ();
		buttonPanel.Controls.Add (acceptButton);
		buttonPanel.Controls.Add (cancelButton);
		buttonPanel.Dock = DockStyle.Bottom;
		buttonPanel.Location = new System.Drawing.Point (0, 218);
		buttonPanel.Name = "buttonPanel";
		buttonPanel.Size = new System.Drawing.Size (482, 46);
		buttonPanel.TabIndex = 1;
		acceptButton.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		acceptButton.Location = new System.Drawing.Point (314, 6);
		acceptButton.Name = "acceptButton";
		acceptButton.Size = new System.Drawing.Size (75, 23);
		acceptButton.TabIndex = 0;
		acceptButton.Text = "Save";
		acceptButton.UseVisualStyleBackColor = true;
		acceptButton.Click += new System.EventHandler (OnAcceptButtonClicked);
		// Save starts disabled and hidden, so only Close shows until a caller changes it through
		// AcceptButton.
		acceptButton.Enabled = acceptButton.Visible = false;
		cancelButton.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		cancelButton.Location = new System.Drawing.Point (395, 6);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new System.Drawing.Size (75, 23);
		cancelButton.TabIndex = 1;
		cancelButton.Text = DataDrivenControlEx.CLOSE_TEXT;
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new System.EventHandler (OnCancelButtonClicked);
		Controls.Clear ();
		tabControl = new XXtraTabControl ();
		pageSize = Size;
		// The header position comes from configuration and is matched case-insensitively. Any
		// value other than top, left or right, including a missing setting, gives bottom.
		String tabLocation = CMSConfigurationSettings.GetConfigString ("cms.datadriven.attribute.group.location", "bottom");
		if (String.Compare (tabLocation, "top", true) == 0)
			tabControl.HeaderLocation  = TabHeaderLocation.Top;
		else if (String.Compare (tabLocation, "left", true) == 0)
			tabControl.HeaderLocation  = TabHeaderLocation.Left;
		else if (String.Compare (tabLocation, "right", true) == 0)
			tabControl.HeaderLocation  = TabHeaderLocation.Right;
		else 
			tabControl.HeaderLocation  = TabHeaderLocation.Bottom;
		tabControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
		tabControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
		tabControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
		tabControl.Dock = DockStyle.Fill;
		tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler (OnSelectedAttributeGroupChanged);
		tabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
		Controls.Add (tabControl);
		// 
		// buttonPanel
		// 
		Controls.Add (buttonPanel);
		if (panelControl != null)
		    panelControl.BringToFront ();
		else if (tabControl != null)
		    tabControl.BringToFront ();
			// This check is not part of the else branch above, so ButtonsChanged is raised after
			// every Model assignment.
			if (ButtonsChanged != null)
				ButtonsChanged (this, EventArgs.Empty);
		}
	}
	public Size PanelSize
	{
	    get
	    {
		// Uses the recorded page size, else the fallback panel's size, else this control's size,
		// then takes 12 off each side when both sides are non-zero. That 12 equals the 6-pixel
		// padding on both sides that AddGroup applies. Example: 500x300 gives 488x288, while 0x300
		// comes back unchanged.
		Size size = pageSize != Size.Empty ? pageSize : panelControl != null ? panelControl.Size : this.Size;
		return size.Height != 0 && size.Width != 0 ? new Size (size.Width - 12, size.Height - 12) : size;
	    }
	}
        public bool AutoDraw
	{
	    get {return autoDraw;}
	    set {autoDraw = value;}
	}
	/// <summary>
	/// Draws the panel at once at the given size and, when tabs exist, arms one more redraw on the
	/// next resize of the selected page.
	/// </summary>
	public void Draw (DataDrivenAttributePanel panel, Size size)
	{
	    if (tabControl != null)
		tabAutoDraw = true;
	    panel.Draw (size, false);
	}
	public Button AcceptButton
	{
	    get {return acceptButton;}
	}
	public Button CancelButton
	{
	    get {return cancelButton;}
	}
	public bool Initialized
	{
	    // With tabs, this is true once any page exists; otherwise it is true only if the fallback
	    // panel holds a control.
	    get {return tabControl != null ? tabControl.TabPages.Count != 0 : panelControl != null && panelControl.Controls.Count != 0;}
	}
	public List<DataDrivenPanel> Panels
	{
	    get 
	    {
		List<DataDrivenPanel> panels = new List<DataDrivenPanel> ();
		if (tabControl != null)
		{
		    foreach (XtraTabPage page in tabControl.TabPages)
		    {
			// Index 1 of the Tag pair is the panel; index 0 is the group.
			panels.Add (((object[])page.Tag)[1] as DataDrivenPanel);
		    }
		}
		else if (panelControl != null && panelControl.Tag != null)
		{
		    panels.Add (((object[])panelControl.Tag)[1] as DataDrivenPanel);
		}
		return panels;
	    }
	}
	public bool ShowButtons
	{
	    set 
	    {
		if (buttonPanel != null)
		    buttonPanel.Visible = value;
	    }
	}
	public DataDrivenAttributePanel SelectedAttributePanel
	{
	    get 
	    {
		if (tabControl != null && tabControl.SelectedTabPage != null)
		    return ((object[])tabControl.SelectedTabPage.Tag)[1] as DataDrivenAttributePanel;
		else if (panelControl != null && panelControl.Tag != null)
		    return ((object[])panelControl.Tag)[1] as DataDrivenAttributePanel;
		return null;
	    }
	}
	public void AddGroup (DataDrivenAttributeGroup group, DataDrivenPanel panel)
	{
	    if (tabControl != null)
	    {
		XtraTabPage page = new XXtraTabPage ();
		// Dropping pageSize makes PanelSize use the control's size until the new page reports its
		// real size through OnTabPageSizeChanged.
		pageSize = Size.Empty;
		page.Text = ADefaultRenderer.RemoveMnemonic (group.DisplayName);
		page.Tag = new object [] {group, panel};
		// This padding matches the 12 that PanelSize subtracts from each dimension.
		panel.Padding = new Padding (6);
		panel.Dock = DockStyle.Fill;
		page.Controls.Add (panel);
		page.SizeChanged += new EventHandler (OnTabPageSizeChanged);
		page.AlwaysScrollActiveControlIntoView = true;
		tabControl.TabPages.Add (page);
	    }
	    else if (panelControl != null)
	    {
		// Without tabs, the single panel's pair replaces the Tag and GroupChanged is raised at
		// once, because no tab selection will raise it.
		panel.Padding = new Padding (6);
		panelControl.Tag = new object [] {group, panel};
		panelControl.Controls.Add (panel);
		  if (GroupChanged != null)
		  GroupChanged(this, group);
	    }
	    
	    if (panel is DataDrivenAttributePanel)
		  (panel as DataDrivenAttributePanel).MinimumSizeChanged += new SizeEventHandler (OnMinimumSizeChanged);
	}
	private void OnMinimumSizeChanged (Object sender, Size size)
	{
		  // Adds the button strip's height so the requested size covers both panel and strip: a
		  // 400x300 minimum with the strip at its initial 46 pixels becomes 400x346.
		  if (MinimumSizeChanged != null)
			  MinimumSizeChanged (sender, new Size (size.Width, size.Height + buttonPanel.Size.Height));
	}
	private void OnTabPageSizeChanged (Object sender, EventArgs e)
	{
	    // Only a resize of the page holding the selected panel counts. It records that page's
	    // size, and on auto-draw or a pending Draw it redraws the panel at PanelSize, which is the
	    // page minus its padding; the pending flag is then consumed.
	    XXtraTabPage changedPage = sender as XXtraTabPage;
	    DataDrivenAttributePanel selectedPanel = this.SelectedAttributePanel;
	    if (selectedPanel != null && changedPage != null && changedPage.Panel == selectedPanel)
	    {
		pageSize = changedPage.Size;
		if  (autoDraw || tabAutoDraw)
		{
		    changedPage.Panel.Draw (this.PanelSize, false);
		    if (tabAutoDraw)
			tabAutoDraw = false;
		}
	    }
	}
	/// <summary>
	/// Turns on the drop-down header and refuses drops. Once the handle exists, size-change
	/// handling is posted with BeginInvoke, so SizeChanged subscribers run after the current
	/// message has been processed.
	/// </summary>
	private class XXtraTabControl: TabControlEx
	{
		public XXtraTabControl()
		{
			DropDown = true;
			this.AllowDrop = false;
		}
		protected override void OnSizeChanged (EventArgs e)
		{
			if (this.IsHandleCreated)
				this.BeginInvoke (new MethodInvoker (delegate {base.OnSizeChanged (e);}));
			else 
				base.OnSizeChanged (e);
		}
	}
	private class XXtraTabPage: XtraTabPage
	{
	    public DataDrivenAttributePanel Panel
	    {
		// The page's first child when that child is an attribute panel, otherwise null; AddGroup
		// places the panel there as the page's only child.
		get {return Controls.Count != 0 && Controls[0] is DataDrivenAttributePanel ? 
			Controls[0] as DataDrivenAttributePanel : null;}
	    }

		protected override void OnSizeChanged (EventArgs e)
		{
			// Uses the same deferral as the tab control, so OnTabPageSizeChanged runs after the
			// current message has been processed.
			if (this.IsHandleCreated)
				this.BeginInvoke (new MethodInvoker (delegate {base.OnSizeChanged (e);}));
			else 
				base.OnSizeChanged (e);
		}
	}
	/// <summary>
	/// Copies each group's header and attributes. For a one-to-one, merging, many-to-many attribute
	/// that points at another cached model, it appends that model's attributes to the same-named
	/// group (matched case-insensitively) or to a new group at the end. Example: General in model A
	/// linking model B with General and Extra yields General holding both models' attributes, then
	/// Extra. A linked model missing from the cache skips only that attribute.
	/// </summary>
	public List<DataDrivenAttributeGroup> ModelGroups (IDataDrivenModel model)
	{
	    List<DataDrivenAttributeGroup> groups = new List<DataDrivenAttributeGroup> ();
	    foreach (DataDrivenAttributeGroup group in model.Groups)
	    {
		DataDrivenAttributeGroup newGroup = new DataDrivenAttributeGroup ();
		newGroup.Name = group.Name;
		newGroup.DisplayName = group.DisplayName;
		newGroup.Description = group.Description;
		groups.Add (newGroup);
		foreach (IDataDrivenAttributeModel attr in group.DDAttributes)
		{
		    newGroup.DDAttributes.Add (attr);
		    if (attr.Attributes.GetBoolean (OneToManyConstants.ONE_TO_ONE, false) && attr.Attributes.GetBoolean (OneToManyConstants.MERGE_ATTRIBUTES, true)
			&& attr.UiControl != null && attr.UiControl.Attributes.ContainsKey (OneToManyConstants.MANY_TO_MANY) 
			&& String.Compare (Convert.ToString (attr.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), Boolean.TrueString, true) == 0
			&& attr.UiControl.Attributes.ContainsKey (OneToManyConstants.MODEL)
			&& String.Compare (Convert.ToString (attr.UiControl.Attributes[OneToManyConstants.MODEL]), model.ID, true) != 0)
		{
		    IDataDrivenModel otmModel = DDMdlCache.Instance.GetModel (Convert.ToString (attr.UiControl.Attributes[OneToManyConstants.MODEL]));
		    if (otmModel == null)
			continue;
		    foreach (IDataDrivenAttributeGroup otmGroup in otmModel.Groups)
		    {
			DataDrivenAttributeGroup newOtmGroup = null;
			foreach (DataDrivenAttributeGroup tmpGroup in groups)
			  if (String.Compare (tmpGroup.Name, otmGroup.Name, true) == 0)
			  {
			      newOtmGroup = tmpGroup;
			      break;
			  }
			if (newOtmGroup == null)
			{
			    newOtmGroup = new DataDrivenAttributeGroup ();
			    newOtmGroup.Name = otmGroup.Name;
			    newOtmGroup.DisplayName = otmGroup.DisplayName;
			    newOtmGroup.Description = otmGroup.Description;
			    groups.Add (newOtmGroup);
			}
			newOtmGroup.DDAttributes.AddRange (otmGroup.DDAttributes);
		    }
		}
		}
	    }
	    return groups;
	}
	/// <summary>
	/// Shows or hides the page whose panel is the given one, compared by reference; without tabs,
	/// nothing happens.
	/// </summary>
	public void SetVisibility (DataDrivenAttributePanel panel, Boolean visible)
	{
	    if (tabControl != null)
	    {
		foreach (XtraTabPage page in tabControl.TabPages)
		{
		    if (((object[])page.Tag)[1] == panel)
				page.PageVisible = visible;
		}
	    }
	}
        public void OnAcceptButtonClicked (Object sender, EventArgs e)
	{
		if (AcceptClicked != null)
		    AcceptClicked (this, e);
	}
	public void OnCancelButtonClicked (Object sender, EventArgs e)
	{
		if (CancelClicked != null)
		    CancelClicked (this, e);
	}
	public void OnSelectedAttributeGroupChanged (Object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
	{
		// The group is index 0 of the selected page's Tag. Redraw stays suspended while
		// subscribers handle the change, so it paints once at EndUpdate.
		if (GroupChanged != null && tabControl.SelectedTabPage != null)
		{
		    BeginUpdate ();
		    GroupChanged (this, ((object[])tabControl.SelectedTabPage.Tag)[0] as DataDrivenAttributeGroup);
		    EndUpdate ();
		}
	}


	#region IDataDrivenGroupStyle Members

	public void BeginUpdate()
	{
	    StopDrawing ();
	}
	public void EndUpdate ()
	{
	    StartDrawing ();
	}
	public void StopDrawing()
	{
		 // Nested calls only count. Example: Begin, Begin, End, End means only the first call
		 // suspends drawing and saves the mask, and only the last one resumes it.
		 if (drawStopCount == 0)
		 {
			SendMessage(Handle, WM_SETREDRAW, 0, IntPtr.Zero);
			this.eventMask = SendMessage(Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
		 }
		 drawStopCount++;
	}

	public void StartDrawing()
	{
	    // Must pair with an earlier StopDrawing. When the count reaches zero, the saved mask is
	    // restored, redraw is re-enabled, and Invalidate followed by Refresh repaints at once what
	    // was skipped.
	    drawStopCount--;
		if (drawStopCount == 0)
		{
			SendMessage(Handle, EM_SETEVENTMASK, 0, this.eventMask);
			SendMessage(Handle, WM_SETREDRAW, 1, IntPtr.Zero);
			this.Invalidate();
			this.Refresh();
		}
	}
	#endregion
  }
}
