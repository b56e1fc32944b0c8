/*
 * Presents a data-driven model's attribute groups as buttons on a bar panel that fills the
 * control. Each button carries its group in Tag and its panel in UiControl. Callers add groups
 * with AddGroup, then read Panels or SelectedAttributePanel back from those buttons. Bar clicks
 * and the accept and cancel buttons are re-raised as GroupChanged, AcceptClicked and CancelClicked
 * with this control as sender, and panel minimum-size changes are passed on unchanged. ModelGroups
 * builds the group list to render and merges in groups from linked models.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.DataDriven.Render;
using CMS.Business.DataDriven;
using System.Windows.Forms;
using System.Drawing;

namespace CMS.Ui.DataDriven.Forms
{
  public class OldDataDrivenGroupStyle: Control, IDataDrivenGroupStyle
  {
	/// <summary>
	/// Created once in the constructor and never replaced; the button, panel and selection
	/// properties all read through it.
	/// </summary>
	protected DataDrivenBarPanel dataDrivenBarPanel;

	/// <summary>
	/// The field: target puts NonSerialized on the hidden delegate field behind each event, so
	/// subscribers are left out if the control is serialized.
	/// </summary>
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

	protected IDataDrivenModel model = null;
	protected Boolean autoDraw = false;
	public OldDataDrivenGroupStyle ()
	{
	    dataDrivenBarPanel = new DataDrivenBarPanel ();
	    dataDrivenBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
	    dataDrivenBarPanel.Location = new System.Drawing.Point (0, 0);
	    dataDrivenBarPanel.Name = "dataDrivenBarPanel";
	    dataDrivenBarPanel.Size = new System.Drawing.Size (636, 431);
	    dataDrivenBarPanel.TabIndex = 0;
	    dataDrivenBarPanel.AcceptButton.Click += new System.EventHandler (OnAcceptButtonClicked);
	    dataDrivenBarPanel.CancelButton.Click += new System.EventHandler (OnCancelButtonClicked);	    
	    // Accept starts disabled and hidden, so only the cancel button, labelled with the close
	    // text, shows until a caller changes it through AcceptButton.
	    dataDrivenBarPanel.AcceptButton.Enabled = false;
	    dataDrivenBarPanel.AcceptButton.Visible = false;
	    dataDrivenBarPanel.CancelButton.Text = DataDrivenControlEx.CLOSE_TEXT;
	    dataDrivenBarPanel.ButtonClicked += new DataDrivenBarPanel.ButtonClickEventHandler (OnButtonClicked);
	    Controls.Add (dataDrivenBarPanel);
	}
	public IDataDrivenModel Model
	{
	    get {return model;}
	    // Only stores the model; no buttons are built from it here, so groups still have to be
	    // added through AddGroup.
	    set 
	    {
		model = value;
	    }
	}
	public Size PanelSize
	{
	    get {return this.Size;}
	}
	public void Draw (DataDrivenAttributePanel panel, Size size)
	{
	    panel.Draw (size, false);
	}
	public bool AutoDraw
	{
	    get {return autoDraw;}
	    set {autoDraw = value;}
	}
	public Button AcceptButton 
	{
	    get {return dataDrivenBarPanel.AcceptButton;}
	}
	public Button CancelButton
	{
	    get {return dataDrivenBarPanel.CancelButton;}
	}
	public bool Initialized
	{
	    // True once at least one group button has been added.
	    get {return dataDrivenBarPanel.ButtonCount != 0;}
	}
	public List<DataDrivenPanel> Panels
	{
	    get 
	    {
		List<DataDrivenPanel> panels = new List<DataDrivenPanel> ();
		foreach (DataDrivenBarButton button in dataDrivenBarPanel.Buttons)
		    panels.Add (button.UiControl);
		return panels;
	    }
	}
	public bool ShowButtons
	{
	    set 
	    {
		dataDrivenBarPanel.ButtonsPanel.Visible = value;
	    }
	}
	public DataDrivenAttributePanel SelectedAttributePanel
	{
	    get 
	    {
		DataDrivenBarButton button = dataDrivenBarPanel.SelectedButton;
		// Null when no button is selected or when the selected button's panel is not an attribute
		// panel.
		return button != null ? button.UiControl as DataDrivenAttributePanel : null;
	    }
	}
	/// <summary>
	/// Appends one bar button per call, so adding the same group twice gives two buttons. Only
	/// attribute panels get their minimum-size changes forwarded.
	/// </summary>
	public void AddGroup (DataDrivenAttributeGroup group, DataDrivenPanel panel)
	{
	    DataDrivenBarButton button = new DataDrivenBarButton ();
	    button.Text = group.DisplayName;
	    button.Tag = group;
	    button.UiControl = panel;
	    if (panel is DataDrivenAttributePanel)
		  (panel as DataDrivenAttributePanel).MinimumSizeChanged += new SizeEventHandler (OnMinumumSizeChanged);
	    dataDrivenBarPanel.AddButton (button);
	}
	private void OnMinumumSizeChanged (Object sender, Size size)
	{
		  if (MinimumSizeChanged != null)
			  MinimumSizeChanged (sender, size);
	}
	/// <summary>
	/// Copies each group's name, display name and description into a new group that holds the same
	/// attributes. For a qualifying linked attribute it appends the linked model's attributes into
	/// a same-named group or into a new group at the end. Example: if group General of model A
	/// links model B, whose groups are General and Extra, the result is General with A's and B's
	/// attributes, followed by Extra with B's attributes.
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
		    // Merge only when the attribute is one-to-one, merging is not switched off (it
		    // defaults to on), its UI control is flagged many-to-many with a case-insensitive
		    // true, and it names a model other than this one, so a model never merges itself.
		    if (attr.Attributes.GetBoolean (OneToManyConstants.ONE_TO_ONE, false) && attr.Attributes.GetBoolean (OneToManyConstants.MERGE_ATTRIBUTES, true)
			&& attr.UiControl != null && attr.UiControl.Attributes.ContainsKey (OneToManyConstants.MANY_TO_MANY) 
			&& String.Compare (Convert.ToString (attr.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), Boolean.TrueString, true) == 0
			&& attr.UiControl.Attributes.ContainsKey (OneToManyConstants.MODEL)
			&& String.Compare (Convert.ToString (attr.UiControl.Attributes[OneToManyConstants.MODEL]), model.ID, true) != 0) 
		    {
			IDataDrivenModel otmModel = DDMdlCache.Instance.GetModel(Convert.ToString(attr.UiControl.Attributes[OneToManyConstants.MODEL]));
			// A linked model missing from the cache skips only this attribute, which has already
			// been added to its own group.
			if (otmModel == null)
			continue;
			foreach (IDataDrivenAttributeGroup otmGroup in otmModel.Groups)
			{	
			    DataDrivenAttributeGroup newOtmGroup = null;
			    // Names match case-insensitively, so linked attributes join any same-named group
			    // already in the list, including groups copied from this model.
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
	/// Does nothing in this style, so groups cannot be hidden.
	/// </summary>
	public void SetVisibility (DataDrivenAttributePanel panel, Boolean visible)
	{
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
	private void OnButtonClicked (DataDrivenBarButton button)
	{
	    // The group comes from the button's Tag set in AddGroup; a Tag of any other type yields
	    // null.
	    if (GroupChanged != null)
		GroupChanged (this, button.Tag as DataDrivenAttributeGroup);
	}


	#region IDataDrivenGroupStyle Members

	public void BeginUpdate()
	{
	    // This method does nothing as we do not use tabstyles here
	}

	public void EndUpdate()
	{
	    // This method does nothing as we do not use tabstyles here
	}
	#endregion
    }
}
