using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Forms
{
	/// <summary>
	/// Summary description for DataDrivenAttributePanel.
	/// </summary>
	public class DataDrivenAttributePanel : DataDrivenPanel
	{
		private DataDrivenAttributeGroup group = null;
		private List<string> attributeSubset = null;
		private List<string> attributeExcludeSubset = null;

		// key->AttributeName, value->IDataDrivenInfo
		private Dictionary<string, IDataDrivenInfo> attributeNameToInfo = null;
		private Hashtable renderers = null;
        public Hashtable Renderers { get { return renderers; } }
		public readonly static string VISIBILITY_FORMULA = "visibility";

        
        public static ConcurrentDictionary<string, Type> typeCache = 
            new System.Collections.Concurrent.ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		
        // key->renderAttributeGroup.  Value - renderers
		private Dictionary<string, List<DataDrivenRendererCell>> renderTable = new Dictionary<string, List<DataDrivenRendererCell>>();

		/// <summary>
		/// One renderer in a layout row, with its width share and the flags that decide whether it
		/// shows.
		/// </summary>
		public class DataDrivenRendererCell
		{
            public IRenderer Renderer { get { return control as IRenderer; } }
			public Control control = null;
			/// <summary>
			/// The width percentage of the row; a value of zero or less means the row is split
			/// evenly.
			/// </summary>
			public int percentage = 100;
			public bool visible = true;
			public bool fixedLabelWidth = true;
			public bool blacklisted = false;
			public bool whitelisted = true;
			public string visibilityFormula = string.Empty;
			
			public DataDrivenRendererCell()
			{}

			public DataDrivenRendererCell(Control control): this(control, 100)
			{}

			public DataDrivenRendererCell(Control control, int percentage)
			{
				this.control = control;
				this.percentage = percentage;
			}

			public override string ToString()
			{
                IRenderer renderer = Renderer;
                return renderer == null ? string.Empty : renderer.Label;
			}
		}

		private Size drawSize = new Size(0,0);
		private List<IRenderer> visibleRenderers = new List<IRenderer>();
        public List<IRenderer> VisibleRenderers { get { return visibleRenderers; } }

		/// <summary>
		/// Used to add renderers to the reconcile panel.
		/// Technically we need this because the system does not know that we have added renderers to the window
		/// until the user resizes the form. More specifically the system does not know that the renderers are visible.
		/// </summary>
        [field: NonSerialized] 
        public event EventHandler VisibilityChanged = null;

		/// <summary>
		/// Informs the 'owner' form that the minimum size of the child control has changed.
		/// Necessary to ensure consistency of panel sizes.
		/// </summary>
        [field: NonSerialized] 
		public event SizeEventHandler MinimumSizeChanged = null;

		private bool	initialized = false;
		private DataDrivenControlEx control = null;

		public DataDrivenAttributePanel(DataDrivenControlEx control)
		{
			this.control = control;
			this.AutoScroll = true;
			this.renderers = new Hashtable();
		}

		public DataDrivenAttributePanel(DataDrivenAttributeGroup group, DataDrivenControlEx control, bool displayOnly, Dictionary<string, IDataDrivenInfo> attributeNameToInfo, List<string> attributeSubset, List<string> attributeExcludeSubset):
			this(control)
		{
			this.attributeSubset = attributeSubset;
			this.attributeExcludeSubset = attributeExcludeSubset;
			this.group = group;
			this.attributeNameToInfo = attributeNameToInfo;
			this.Description = group.Description;
            this.displayOnly = displayOnly;
			this.InitializeComponent();
		}

        public Dictionary<string, IDataDrivenInfo> AttributeNameToInfo
        {
            get { return attributeNameToInfo; }
            set { attributeNameToInfo = value; }
        }
		
		public void InitializeData()
		{
			// Renderers are built only once per panel; later calls return at once.
			if (this.initialized)
				return;

			this.initialized = true;
			// The label width only ever grows across attributes because each measuring label uses
			// the previous width as its minimum, capped at 200 pixels.
			int maxLabelWidth = 18;

            Dictionary<string, List<CMS.Business.DataDriven.IDataDrivenAttributeModel>> groupToAttributeModles = new Dictionary<string, List<CMS.Business.DataDriven.IDataDrivenAttributeModel>>();
         
            foreach (CMS.Business.DataDriven.IDataDrivenAttributeModel ddAttributeModel in group.DDAttributes)
			{
                // calculate label width
				using (Label obj = new Label())
				{
					obj.AutoSize = true;
                    // show name or title attribute
                    obj.Text = EntityUtil.GetNameOrTitle(ddAttributeModel);
					obj.MaximumSize = new Size(200, 1000);
					obj.MinimumSize = new Size(maxLabelWidth, 17);
					maxLabelWidth = obj.Width;
				}

                if (ddAttributeModel.UiControl == null)
                    continue;

                // check if group name has delimiter to indicate UniformRenderer group
                string[] parts = ddAttributeModel.AttributeGroup.Split('.');
                if (parts.Length != 2)
                    continue;

                // get group string size i.e 3 for A.BA1:3A2:3
                string[] groupParts = parts[1].Split(':');
                  
                // parts[1] will be A1 , A2 example
                // if does not have ':' separator, group string size is pointless
                string groupName = groupParts.Length == 1 ? parts[1] : groupParts[0];

                List<CMS.Business.DataDriven.IDataDrivenAttributeModel> modelList = groupToAttributeModles.ContainsKey(groupName) ? groupToAttributeModles[groupName] : new List<CMS.Business.DataDriven.IDataDrivenAttributeModel>();
                groupToAttributeModles[groupName] = modelList;
                modelList.Add(ddAttributeModel);
			}

            
            // uniform renderer use
            foreach (string groupName in groupToAttributeModles.Keys)
            {
                // A group with a single member needs no uniform layout.
                if (groupToAttributeModles[groupName].Count <= 1)
                    continue;

                bool hasDetailed = false;
                foreach (CMS.Business.DataDriven.IDataDrivenAttributeModel model in groupToAttributeModles[groupName])
                {
                    if (!model.UiControl.Attributes.ContainsKey("layout"))
                        continue;

                    // if any one renderer has detailed layout, due to design issues, it must be applied to other renderers too
                    if (string.Compare(model.UiControl.Attributes["layout"] as string, "detailed", true) == 0)
                    {
                        hasDetailed = true;
                        break;
                    }
                }

                // enforce detailed layout for all if one has detailed layout
                if (hasDetailed)
                {
                    foreach (CMS.Business.DataDriven.IDataDrivenAttributeModel model in groupToAttributeModles[groupName])
                    {
                        if (!model.UiControl.Attributes.ContainsKey("layout") ||
                            string.Compare((string)model.UiControl.Attributes["layout"], "detailed", true) != 0)
                        {
                            Console.WriteLine("here");
                        }

                        // When any member of a group asks for detailed layout, every member gets
                        // the configured uniform layout so the row's renderers line up.
                        model.UiControl.Attributes["layout"] = Config.CMSConfigurationSettings.GetConfigString("cms.renderer.uniform.layout", "detailed");
                    }
                }                
            }




			for (int i = 0; i < this.group.DDAttributes.Count; i++)
			{
				CMS.Business.DataDriven.IDataDrivenAttributeModel ddAttributeModel = this.group.DDAttributes[i];
				if (ddAttributeModel == null || ddAttributeModel.UiControl == null || ddAttributeModel.UiControl.ClassName == string.Empty )
					continue;
				if (attributeSubset != null && !EntityUtil.IsAttribute(attributeSubset, ddAttributeModel, false))
					continue;
				if (attributeExcludeSubset != null && EntityUtil.IsAttribute(attributeExcludeSubset, ddAttributeModel, false))
					continue;

				try
				{
					// Types are cached by class name without regard to case and shared across all
					// panels; a name that fails to resolve is cached as null and keeps being
					// skipped.
					if( !typeCache.ContainsKey(ddAttributeModel.UiControl.ClassName) )
                        typeCache[ddAttributeModel.UiControl.ClassName] = Type.GetType(ddAttributeModel.UiControl.ClassName);
                    var type = typeCache[ddAttributeModel.UiControl.ClassName];
					if (type == null)
					{
                        CMSLogger.Logger.ErrorFormat("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute - {1}", ddAttributeModel.UiControl, ddAttributeModel.Name);
						continue;
					}

					IRenderer renderer = Activator.CreateInstance(type) as IRenderer;
					if (renderer == null)
					{
						CMSLogger.Logger.ErrorFormat("Failed to create datadriven attribute '{0}' as create failed for renderer type - {1}", ddAttributeModel.Name, type);
						continue;
					}


                    var configDictionary = ddAttributeModel.UiControl.Attributes;
                    if (configDictionary == null)
                    {
                        configDictionary = new Hashtable();
                    }

                    // Info and model objects are written into the renderer's configuration before
                    // Initialise so the renderer can read them during setup.
                    if (attributeNameToInfo.ContainsKey(ddAttributeModel.Name))
                    {
                        configDictionary[ADefaultRenderer.INFO_OBJECT] = attributeNameToInfo[ddAttributeModel.Name];
                    }
					
                    configDictionary[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = ddAttributeModel;

                    // Pass the config session key to the configuration
                    configDictionary[ADefaultRenderer.CONFIG_SESSION_KEY] = this.control.ConfigSessionKey;

                    if (!renderer.Initialise(configDictionary))
                    {
                        CMSLogger.Logger.WarnFormat("Failed to initialise renderer for attribute '{0}'.", ddAttributeModel.Name);
                        continue;
                    }

					//check whether the renderer needs to be intitialised up with additional info
                    if(renderer is IDataDrivenInfoRenderer && attributeNameToInfo.ContainsKey(ddAttributeModel.Name))
                    {
                        (renderer as IDataDrivenInfoRenderer).Initialise(attributeNameToInfo[ddAttributeModel.Name]);
					}

                    int labelWidth = maxLabelWidth;
                    // A configured label width is used only when it is wider than the measured
                    // maximum; text that fails to parse leaves the measured width.
                    if (configDictionary.ContainsKey(ADefaultRenderer.LABEL_WIDTH) && !string.IsNullOrEmpty((string)configDictionary[ADefaultRenderer.LABEL_WIDTH]))
                    {
                        int width = 0;
                        int.TryParse(configDictionary[ADefaultRenderer.LABEL_WIDTH] as string, out width);
                        if (width > maxLabelWidth)
                        {
                            labelWidth = width;
                        }
                    }
					renderer.LabelWidth = labelWidth;
					renderer.Label = ddAttributeModel.Name;
                    // A missing, unparsable or negative SQL size falls back to 4000.
                    renderer.MaxValue = int.TryParse(ddAttributeModel.SqlSize, out int size) ? size < 0 ? 4000 : size : 4000;
					renderer.Mandatory = ddAttributeModel.Mandatory;
					

                    bool displayOnly = this.displayOnly;

                    if (attributeNameToInfo.ContainsKey(ddAttributeModel.Name))
                    {
                        string editRoles = string.Empty;
                        // insert
                        if(attributeNameToInfo[ddAttributeModel.Name].ID == Business.Util.InfoBase.INVALID_ID)
                        {
                            editRoles = ddAttributeModel.Attributes.GetString(ADefaultRenderer.CREATE_ROLE, string.Empty);
                            if (string.IsNullOrEmpty(editRoles))
                            {
                                //check singular role 
                                editRoles = ddAttributeModel.Attributes.GetString(ADefaultRenderer.CREATE_OR_EDIT_ROLE, string.Empty);
                            }
                        }
                        else // edit
                        {
                            editRoles = ddAttributeModel.Attributes.GetString(ADefaultRenderer.EDIT_ROLE, string.Empty);
                            if (string.IsNullOrEmpty(editRoles))
                            {
                                //check singular role 
                                editRoles = ddAttributeModel.Attributes.GetString(ADefaultRenderer.CREATE_OR_EDIT_ROLE, string.Empty);
                            }
                        }

                        // When roles are configured, the field is read-only unless the logged-on
                        // user holds at least one of the semicolon-separated roles; blank entries
                        // are ignored. With no roles, the panel-wide display-only setting stands.
                        if (!string.IsNullOrEmpty(editRoles))
                        {
                            displayOnly = true;
                            string[] roles = editRoles.Split(';');
                            foreach (string role in roles)
                            {
                                if (string.IsNullOrWhiteSpace(role))
                                    continue;

                                if( Authentication.Instance.LoggedOnUser.HasRole(role) )
                                {
                                    displayOnly = false;
                                    break;
                                }
                            }

                        }

                    }

                    renderer.DisplayOnly = displayOnly;
                    renderer.Description = ddAttributeModel.Description;
					
					string[] groupsplit = ddAttributeModel.AttributeGroup.Split('.');

					renderers[ddAttributeModel.Name] = renderer;


					// determine render composite attribute group
					string visiblityFormula = string.Empty;
					// determine any renderer property visiblity formula
					if (ddAttributeModel.UiControl != null && ddAttributeModel.UiControl.Attributes != null)
					{
						// The visibility formula key is matched without regard to case.
						foreach (string att in ddAttributeModel.UiControl.Attributes.Keys)
						{
							if (string.Compare(att, VISIBILITY_FORMULA, true) == 0)
							{
								visiblityFormula = ddAttributeModel.UiControl.Attributes[att].ToString();
								break;
							}
						}
					}

					bool blacklisted = false;
					bool whitelisted = true;
					//Get the list of activeSecurityLists.
					SecurityListManager.Instance.Evaluate(ddAttributeModel, Authentication.Instance.LoggedOnUser, ref blacklisted, ref whitelisted);

					if (groupsplit.Length == 2)
					{
                        string[] groupParts = groupsplit[1].Split(':');

                        // parts[1] will be A1 , A2 example
                        // if does not have ':' separator, group string size is pointless
                        string groupName = groupParts.Length == 1 ? groupsplit[1] : groupParts[0];

                        // The number after the colon becomes the cell's percentage; without a
                        // colon it is -1, which later means an even split. A non-numeric value
                        // throws and the attribute is skipped by the catch below.
                        int uniformGroupSize = groupParts.Length == 1 ? -1 : Convert.ToInt32(groupParts[1]);


                        List<DataDrivenRendererCell> cellList = null;
						if (renderTable.ContainsKey(groupName))
						{
							cellList = renderTable[groupName];
						}
						else
						{
							cellList = new List<DataDrivenRendererCell>();
							renderTable[groupName] = cellList;
						}


						DataDrivenRendererCell cell = new DataDrivenRendererCell(renderer as Control, uniformGroupSize);
						cell.visible = renderer is ADefaultRenderer ? (renderer as ADefaultRenderer).Visibility : true;
						cell.blacklisted = blacklisted;
						cell.whitelisted = whitelisted;
						cell.visibilityFormula = visiblityFormula;
						cellList.Add(cell);
					}
					else
					{
						DataDrivenRendererCell cell = new DataDrivenRendererCell(renderer as Control);
						cell.visible = renderer is ADefaultRenderer ? (renderer as ADefaultRenderer).Visibility : true;
						cell.blacklisted = blacklisted;
						cell.whitelisted = whitelisted;
						cell.visibilityFormula = visiblityFormula;
                        List<DataDrivenRendererCell> cells = new List<DataDrivenRendererCell>() { cell };
                        // An ungrouped attribute gets a unique key from the clock ticks and its
                        // index, so it always has its own row.
                        renderTable[string.Format("{0}{1}", DateTime.Now.Ticks.ToString(), i)] = cells;
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Failed to create datadriven attribute - " + ddAttributeModel.Name, ex);
					
				}
			}
			
			// calculate visibility
			this.CalculateVisibility(this.control, new Dictionary<string, bool>());
		}

		public void Draw(Size size, bool force = false)
		{
            // Repeated calls with an unchanged size do nothing unless forced, which is how
            // CalculateVisibility requests a redraw.
            if (!force && size == drawSize)
                return;

			if (!initialized)
				InitializeData();

			try
			{
				SuspendLayout();				

				// determine what ADefaultRenderer has focus
				ADefaultRenderer focusControl = null;
                bool isFocus = false;
				// The renderer holding focus is found before relayout so focus can be restored
				// after controls move.
				if (this.Controls.Count > 0 && 
					this.Controls[0].Controls.Count > 0 && 
					this.Controls[0].Controls[0] is RendererPanel)
				{
					RendererPanel rendererPanel = this.Controls[0].Controls[0] as RendererPanel;
					foreach (Control control in rendererPanel.Controls)
					{
						ADefaultRenderer renderer = control as ADefaultRenderer;
						if (renderer != null && renderer.ValueControl != null && renderer.ValueControl.ContainsFocus)
						{
							focusControl = renderer;
							break;
						}
					}
				}
			

				List<Control> rendererControls = new List<Control>();
			
				DevExpress.XtraEditors.XtraScrollableControl scrollableControl = null;
				RendererPanel rendererPanel2 = null;
				// list the existing renderers
				// setup and place panels
				// check to see whether we have already created the dynamic layout. Necessary to ensure only one set of renderers is displayed
				// all other times we only need to reposition the already created panels
				if (this.Controls.Count > 0 && this.Controls[0] is DevExpress.XtraEditors.XtraScrollableControl)
				{
					scrollableControl = this.Controls[0] as DevExpress.XtraEditors.XtraScrollableControl;
					if (scrollableControl.Controls.Count > 0 && scrollableControl.Controls[0] is RendererPanel)
					{
						rendererPanel2 = scrollableControl.Controls[0] as RendererPanel;

						foreach (Control c in rendererPanel2.Controls)
						{
							rendererControls.Add(c);
						}
					}
				}
				else
				{
					scrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
					rendererPanel2 = new RendererPanel();
					scrollableControl.Controls.Add(rendererPanel2);
					this.Controls.Add(scrollableControl);
				}
			
				// layout the controls
				int locY = 0;
				int height = 0;
				
				// A large provisional scroll size is set before sizing; the real size is set from
				// the final layout further down.
				scrollableControl.AutoScrollMinSize = new Size(1000, 1000);

				// do pre sizing
				foreach (string groupname in this.renderTable.Keys)
				{
					int maxHeight = 0;

					// include all visible renderers
					foreach (DataDrivenRendererCell cell in this.renderTable[groupname])
					{
						if (cell.visible)
						{
							if (cell.control.Height > maxHeight)
								maxHeight = cell.control.Height;
						}

						// add controls
						if (cell.control.Parent == null)
							rendererPanel2.Controls.Add(cell.control);
					}

					height += maxHeight;
				}

				this.drawSize = new Size(size.Width, size.Height);
				scrollableControl.Dock = DockStyle.Fill;
				scrollableControl.Size = size;
				scrollableControl.AutoScroll = true;
				rendererPanel2.Size = size;

				// determine the width taking into account scrollbar
				int currentWidth = this.drawSize.Width;
				// The vertical scrollbar width is subtracted only when the summed row heights
				// exceed the visible height, so widths leave room for the bar.
				if (scrollableControl.Height < height)
					currentWidth -= SystemInformation.VerticalScrollBarWidth;
				
				int tabIndex = 0;
				int maxWidth = currentWidth;
				this.visibleRenderers = new List<IRenderer>();

				foreach (string groupname in this.renderTable.Keys)
				{
					int  locX = 0;
					int maxHeight = 0;
					int maxGroupWidth = 0;

					List<DataDrivenRendererCell> visibleRenderers = new List<DataDrivenRendererCell>();
					// do two passes
					// first pass - make all visible
					foreach (DataDrivenRendererCell cell in this.renderTable[groupname])
					{
						cell.control.Visible = cell.visible;
						if (cell.visible)
							visibleRenderers.Add(cell);
					}

					// A row with no visible cell adds no height and takes no tab index.
					if (visibleRenderers.Count == 0)
						continue;
				
					foreach (DataDrivenRendererCell cell in visibleRenderers)
					{
                        //<CMSWARN bugtype="outdated development configuration" message="debugging border control, should not run in production">
                        if (cell.control is UserControl && Config.CMSConfigurationSettings.GetConfigBoolean("cms.debug.renderer.layout", false))
                        {
                            // use border to show grouping
                            (cell.control as UserControl).BorderStyle = BorderStyle.FixedSingle;
                        }
                        //</CMSWARN>

						cell.control.TabIndex = tabIndex++;
						this.visibleRenderers.Add(cell.Renderer);

						if (cell.control == focusControl)
							isFocus = true;

						
						cell.control.Location = new Point(locX, locY);

						// percentage default is 100. In such situation we have to
						// calculate the % according to the no. of renderers visible
						int percentage = cell.percentage <= 0 ? Convert.ToInt32(Math.Round((100.00 / this.renderTable[groupname].Count), 0)) : cell.percentage;

						// controls sizes are percentage of the size
                        if (cell.control is ADefaultRenderer)
                        {
                            // Width is the percentage of the usable width, for example 33% of 600
                            // gives 198.
                            int w = Convert.ToInt32(Math.Round(Convert.ToDecimal(currentWidth * (percentage / 100.00)), 0));
							(cell.control as ADefaultRenderer).SetLocations(w, cell.fixedLabelWidth);
                            Size size2 = new Size(w, cell.control.Height);
								if ( cell.control.Size != size2 )
								cell.control.Size = size2;

							maxGroupWidth += size2.Width;
                        }

						// Each next cell starts one pixel left of the previous right edge, so
						// adjacent borders overlap.
						locX += (cell.control.Width - 1);
						if (cell.control.Height > maxHeight)
							maxHeight = cell.control.Height;
					}

					locY += maxHeight;

					maxWidth = (maxGroupWidth > maxWidth) ? maxGroupWidth : maxWidth;
				}

					// The scroll area takes the widest row total so wide groups can scroll
					// sideways.
					scrollableControl.Size = new Size(maxWidth, this.drawSize.Height);

				// The minimum scroll size is the full laid-out height, and owners are told of it
				// so panel sizes stay consistent.
				scrollableControl.AutoScrollMinSize = rendererPanel2.Size = new Size(currentWidth, locY);
				
				// reset the focus
				if (isFocus && focusControl != null)
					focusControl.ValueControl.Select();

				// we need to inform up of the size change
				if (this.MinimumSizeChanged != null)
					MinimumSizeChanged(this, scrollableControl.AutoScrollMinSize);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
				
			finally
			{
				ResumeLayout(true);
			}
		}

		/// <summary>
		/// Handles the attribute change on the control
		/// </summary>
		/// <param name="control">the attribute that was changed</param>
        public void OnAttributeChanged(DataDrivenControlEx control)
        {
            // The recalculation touches controls, so it is marshalled to the UI thread when called
            // from another thread.
            if (this.InvokeRequired)
			{
                this.Invoke(new Action<Control>(InvokeOnAttributeChanged), new object[] { control });
			}
			else
                InvokeOnAttributeChanged(control);
        }

        private void InvokeOnAttributeChanged(Control control)
        {
            try
            {
                // The panel visibility is captured first so VisibilityChanged fires only when the
                // recalculation actually shows or hides the panel.
                bool isVisibleChanged = this.Visible;

                CalculateVisibility(control as DataDrivenControlEx, new Dictionary<string, bool>());

                if (isVisibleChanged != this.Visible)
				{
					if (VisibilityChanged != null)
						VisibilityChanged(this, EventArgs.Empty);
				}
            }
            finally
            {
                ResumeLayout();
            }
        }

		/// <summary>
		/// This method is called anytime the datadriven model changes attribute value.
		/// It allows the DataDrivenAttributePanel to potentially react to value changes on the datadriven attributes and process accordingly.
		/// One example of this is changing the layout to account for attribute visibility changes.
		/// For example a visibility formula calculation may return true in one instance and false in another.
		/// In such instances the renderer must be made hidden or visible.
		/// </summary>
		/// <param name="control">the control whose datadriven info the formulas are calculated against</param>
		/// <param name="cachedCalculations">results of visibility formulas already calculated</param>
		internal bool CalculateVisibility(DataDrivenControlEx control, Dictionary<string, bool> cachedCalculations)
		{
			bool resized = false;
			bool visible = false;
			try
			{
				foreach (string groupname in this.renderTable.Keys)
				{
					foreach (DataDrivenRendererCell cell in this.renderTable[groupname])
					{
						try
						{
							// visiblity
							bool prevVisibility = cell.visible;
							// blacklist/whitelist
							if (!cell.visible && cell.whitelisted && !cell.blacklisted && String.IsNullOrWhiteSpace(cell.visibilityFormula))
							{
								cell.visible = false;
							}
							else
							{
								cell.visible = cell.whitelisted && !cell.blacklisted;

								// formula, only applies if blacklisted or whitelisted are false
								if (cell.visible && !String.IsNullOrEmpty(cell.visibilityFormula))
								{
                                    // Results are cached per formula text for this pass only, so
                                    // cells sharing one formula evaluate it once against the same
                                    // DataDrivenInfo.
                                    if (!cachedCalculations.ContainsKey(cell.visibilityFormula))
                                    {
                                        cachedCalculations.Add(cell.visibilityFormula, CalculationEngine.Instance.CalculateBoolean(cell.visibilityFormula, control.DataDrivenInfo));
                                    }
                                    cell.visible = cachedCalculations[cell.visibilityFormula];
                                }
							}

							if (cell.visible != prevVisibility)
								resized = true;

							// potentially calclulate the visibility
							if (cell.visible)
								visible = true;

							// need to set BEFORE drawn so that we do not get misplacements
							if (cell.Renderer is ADefaultRenderer)
								(cell.Renderer as ADefaultRenderer).Visibility = cell.visible;
						}
						catch (Exception ex) 
						{
							CMS.Business.Util.CMSLogger.Logger.Error(ex);
						}
					}
				}


				// set visibility
				if (this.Visible != visible)
				{
					if (!this.InvokeRequired)
					{
						this.Visible = visible;
					}					
					else 
						this.Invoke(new SetVisible(InvokeSetVisible), new object[] { visible });
				}
			}
			catch (Exception ex) 
			{
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}
			finally
			{
				// A redraw runs only when at least one cell changed visibility. Before the first
				// Draw, drawSize is empty, so the panel's own size is used.
				if (resized)
					this.Draw(this.drawSize == Size.Empty ? this.Size : drawSize, true);
			}

			return resized;
		}

        private delegate void SetVisible(bool visible);

        public void InvokeSetVisible(bool visible)
		{
			if (this.Visible != visible)
				this.Visible = visible;
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Dock = DockStyle.Fill;
		}
		#endregion
	}

	public class RendererPanel : Panel
	{
		public RendererPanel() : base()
		{}

	
	}

}
