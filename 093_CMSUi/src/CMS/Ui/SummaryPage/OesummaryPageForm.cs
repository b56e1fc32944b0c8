/*
 * A form that lays out plugin summary components in two scrolling columns: HIGH and MEDIUM
 * priority on the left, LOW on the right. Each component takes two rows, a header link label and
 * then its content below it. The constructor hooks the options dialog's add and remove events and
 * builds the title header, then gets the components from OESummaryPageController and lays out each
 * active one. _activeComponentDict records which components are switched on, and _compPosDict
 * records each content cell; header text updates use that cell to find the label one row above.
 * Events are marshalled to the form's thread with Invoke, and an add or remove clears one column
 * and lays it out again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Business.Plugin;
using CMS.Ui.Preference;
using CMS.Business.Domain;

namespace CMS.Ui.SummaryPage
{
	public partial class OeSummaryPage : CMSForm
    {
        /// <summary>
        /// Holds every discovered component, not only the visible ones; the value says whether the
        /// user has it switched on.
        /// </summary>
        private Dictionary<ISummaryPageComponent, bool> _activeComponentDict = null;

        /// <summary>
        /// Maps each laid-out component to its content cell; its header is always in the row
        /// directly above.
        /// </summary>
        private Dictionary<ISummaryPageComponent, TableLayoutPanelCellPosition> _compPosDict = null;

        private Color _componentColor = Color.White;

        //if we create these in the constructor we can use them from other threads.
        //they need to exist because we need to have an index to the panel cell position
        private TableLayoutPanel _narrowPanel = null;
        private TableLayoutPanel _widePanel = null;

        private Font _headerFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
        private Color _headerColor = Color.FromArgb(173, 216, 230);

		/// <summary>
		/// The options dialog events are hooked in CustomInitializeComponent before the table is
		/// built, so an add or remove can target a form whose panels are not yet created; the
		/// Invoke wrappers discard those failures.
		/// </summary>
		public OeSummaryPage()
		{
			InitializeComponent();
			CustomInitializeComponent();
            InitializeComponentTable();
            
		}

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Holds the components that are currently visible on the form.
        /// The key is the actual component, and the value tells whether it is active
        /// </summary>
        public Dictionary<ISummaryPageComponent, bool> ContributingComponents
        {
            get
            {
                if(_activeComponentDict != null)
                {
                    return _activeComponentDict;
                }

                // Before the table is initialised, callers get a new empty dictionary rather than
                // null.
                return new Dictionary<ISummaryPageComponent, bool>(0);
            }
        }

        /// <summary>
        /// Creates the header control.
        /// </summary>
        /// <param name="component">The component whose name is used as the title.</param>
        /// <returns>A link label with the userControls name as the title.</returns>
        private LinkLabel CreateHeaderLabel(ISummaryPageComponent component)
        {
            LinkLabel lbl = new LinkLabel();
            lbl.Font = _headerFont;
            lbl.Dock = DockStyle.Fill;
            lbl.LinkColor = Color.Black;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.LinkBehavior = LinkBehavior.HoverUnderline;
            lbl.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            // Clicking the header is forwarded to the component's own handler.
            lbl.LinkClicked += new LinkLabelLinkClickedEventHandler(component.OnNameHeaderClick);
            lbl.Text = component.ComponentName;
            
            return lbl;
        }

        /// <summary>
        /// Adds the components that are set as active to the form.It will sort active components according to their priority.
        /// </summary>
        private void InitializeComponentTable()
        {
            try
            {
                List<ISummaryPageComponent> narrowComponents = new List<ISummaryPageComponent>();
                List<ISummaryPageComponent> wideComponents = new List<ISummaryPageComponent>();

                //get the Set active components
                List<ISummaryPageComponent> availComponents = OESummaryPageController.Instance.GetContributingCommponents();

                _activeComponentDict = new Dictionary<ISummaryPageComponent, bool>();
                _compPosDict = new Dictionary<ISummaryPageComponent, TableLayoutPanelCellPosition>();

                // Every component starts active, and the two lists only size the columns.
                foreach (ISummaryPageComponent availComp in availComponents)
                {
                    //by default they are active.
                    _activeComponentDict.Add(availComp, true);

                    //sort the components to their right place.
                    if (availComp.Priority == SummaryPageComponentPriority.HIGH || 
                        availComp.Priority == SummaryPageComponentPriority.MEDIUM)
                    {
                        narrowComponents.Add(availComp);
                    }
                    else
                    {
                        wideComponents.Add(availComp);
                    }
                }



                //create a table for the high and normal priority components
                _narrowPanel = new TableLayoutPanel();
                _narrowPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                _narrowPanel.ColumnCount = 1;
                // Each component needs two rows, so three narrow components give a RowCount of 6.
                _narrowPanel.RowCount = narrowComponents.Count * 2;
                _narrowPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
                _narrowPanel.AutoScroll = true;
                _narrowPanel.Dock = DockStyle.Fill;
                _narrowPanel.BackColor = _componentColor;
                _narrowPanel.Padding = new Padding(10, 10, 1, 1);
                // Column 0 of the main table holds the narrow panel, and column 1 holds the wide
                // one.
                _mainTable.Controls.Add(_narrowPanel, 0, 0);


                //create a table for the low priority components
                _widePanel = new TableLayoutPanel();
                _widePanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                _widePanel.ColumnCount = 1;
                _widePanel.RowCount = wideComponents.Count * 2;
                _widePanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
                _widePanel.AutoScroll = true;
                _widePanel.Dock = DockStyle.Fill;
                _widePanel.BackColor = _componentColor;
                _widePanel.Padding = new Padding(10, 10, 1, 1);
                _mainTable.Controls.Add(_widePanel, 1, 0);
                

                List<SummaryPageComponentPriority> priorities = new List<SummaryPageComponentPriority>();
                priorities.Add(SummaryPageComponentPriority.HIGH);
                priorities.Add(SummaryPageComponentPriority.MEDIUM);
                priorities.Add(SummaryPageComponentPriority.LOW);
                
                // The first layout covers every priority, so both columns are filled.
                AddAllActiveComponents(priorities);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        private bool IsValidForDisplay(string componentName)
        {
            Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences(OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY);
            // The key is the dialog's display key followed by the component type's full name; a
            // missing entry counts as displayable.
            string key = OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY + componentName;
            return PreferenceController.GetBooleanValue(prefs, key, true);
        }

       
        /// <summary>
        /// Loads all components according to the supplied priority.
        /// </summary>
        /// <param name="priorities"></param>
        private void AddAllActiveComponents(List<SummaryPageComponentPriority> priorities)
        {
            try
            {
                // Each pass starts a fresh position map.
                _compPosDict = new Dictionary<ISummaryPageComponent, TableLayoutPanelCellPosition>();

                //count number of narrow and wide components
                List<ISummaryPageComponent> narrowComponents = new List<ISummaryPageComponent>();
                List<ISummaryPageComponent> wideComponents = new List<ISummaryPageComponent>();
                // Every known component is split by priority, active or not; the lists only decide
                // which column a component goes in.
                foreach (ISummaryPageComponent comp in _activeComponentDict.Keys)
                {
                    //sort the components to their right place.
                    if (comp.Priority == SummaryPageComponentPriority.HIGH ||
                        comp.Priority == SummaryPageComponentPriority.MEDIUM)
                    {
                        narrowComponents.Add(comp);
                    }
                    else
                    {
                        wideComponents.Add(comp);
                    }
                }


                //this will keep track of the number of added cells for sizing purposes
                int narrowRowCount = 0;
                int wideRowCount = 0;

                
                foreach (ISummaryPageComponent availComp in _activeComponentDict.Keys)
                {
                    //if its not active
                    if (!_activeComponentDict[availComp] 
                        || !IsValidForDisplay(availComp.GetType().FullName))
                    {
                        // A component is skipped if it is switched off in the options dialog or
                        // hidden by its display preference.
                        continue;
                    }

                    //we only want to add the ones passed in
                    if (!priorities.Contains(availComp.Priority))
                    {
                        // Only the requested priorities are laid out, so re-laying one column
                        // leaves the other column's controls in place.
                        continue;
                    }


                    availComp.ComponentContainer.BackColor = _componentColor;
                    availComp.ComponentContainer.Dock = DockStyle.Fill;
                    // These notifications drive the header text through OnComponentLoading and
                    // OnComponentLoaded.
                    availComp.ComponentLoading += new ComponentLoading(OnComponentLoading);
                    availComp.Loaded += new ComponentLoaded(OnComponentLoaded);

                    LinkLabel headerLabel = CreateHeaderLabel(availComp);



                    // Each column has its own running row counter, so the rows of the two columns
                    // are numbered independently.
                    TableLayoutPanel panel = null;
                    bool narrow = false;
                    int rowCount = 0;

                    // we need to figure out which column it is going to be a part of
                    //either it goes in the normal or the wide column..for now we go in based on priority..normal side will have high and normal priority
                    //while the wide side will have the wide priority
                    if (narrowComponents.Contains(availComp))
                    {
                        narrow = true;
                        rowCount = narrowRowCount;
                        panel = _narrowPanel;
                    }
                    else
                    {
                        rowCount = wideRowCount;
                        panel = _widePanel;
                    }

                    //add the header
                    panel.Controls.Add(headerLabel, 0, rowCount);


                    // RowStyles may be shorter than the row in use, or may hold entries from an
                    // earlier layout. A missing style is appended; otherwise it is overwritten so
                    // the header row gets the label's fixed height.
                    if (panel.RowStyles.Count <= rowCount)
                    {
                        panel.RowStyles.Add(new RowStyle(SizeType.Absolute, headerLabel.Height));
                    }
                    else
                    {
                        panel.RowStyles[rowCount].SizeType = SizeType.Absolute;
                        panel.RowStyles[rowCount].Height = headerLabel.Height;
                    }

                    rowCount++;

                    //keep track of the count
                    if (narrow)
                    {
                        narrowRowCount++;
                    }
                    else
                    {
                        wideRowCount++;
                    }

                    //add the container..it is the main body of the page.
                    panel.Controls.Add(availComp.ComponentContainer, 0, rowCount);
                    // Example: the second narrow component has its header at row 2 and its content
                    // at (0, 3), and ThreadSafeSetHeaderLabelText finds the header at row 3 - 1 =
                    // 2.
                    _compPosDict.Add(availComp, new TableLayoutPanelCellPosition(0, rowCount));
                   

                    //add a row for the content
                    if (panel.RowStyles.Count <= rowCount)
                    {
                        // Content rows are percent-sized at 30 each, so they share the space left
                        // after the fixed header rows.
                        panel.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
                    }
                    else
                    {
                        panel.RowStyles[rowCount].SizeType = SizeType.Percent;
                        panel.RowStyles[rowCount].Height = 30;
                    }
                    rowCount++;

                    if (narrow)
                    {
                        narrowRowCount++;
                    }
                    else
                    {
                        wideRowCount++;
                    }

                    // Components are loaded only once; a later re-layout reuses content that is
                    // already initialised.
                    if (!availComp.IsInitialized)
                    {
                        availComp.LoadComponent(this);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

       

        private void OnComponentAdded(System.Type componentType)
        {
            try
            {
                // Invoke runs the add on the form's thread and waits for it. Any exception,
                // including the one thrown before the window handle exists, is discarded.
                Invoke(new ThreadSafeAddRemoveMethod(ThreadSafeAddComponent), new object[] { componentType });
            }
            catch (Exception f)
            {
                //do nothing..it'll only through an exception during Initialization
            }
        }

        private void OnComponentRemoved(System.Type componentType)
        {
            try
            {
                // Same marshalling as an add; failures are dropped.
                Invoke(new ThreadSafeAddRemoveMethod(ThreadSafeRemoveComponent), new object[] { componentType });
            }
            catch (Exception f)
            { 
                //do nothing..it'll only through an exception during Initialization
            }
        }

        private void ThreadSafeRemoveComponent(Type componentType)
        {
            try
            {
                TableLayoutPanel panel = null;
                List<SummaryPageComponentPriority> priotities = new List<SummaryPageComponentPriority>();

                // Finds the first component of the given type that is still active, marks it
                // inactive and chooses its column. LOW priority re-lays the wide column, and any
                // other priority re-lays both narrow priorities.
                foreach (ISummaryPageComponent comp in _activeComponentDict.Keys)
                {
                    if (comp.GetType() == componentType)
                    {
                        if (_activeComponentDict[comp])
                        {
                            if (comp.Priority == SummaryPageComponentPriority.LOW)
                            {
                                panel = _widePanel;
                                priotities.Add(SummaryPageComponentPriority.LOW);
                            }
                            else
                            {
                                panel = _narrowPanel;
                                priotities.Add(SummaryPageComponentPriority.HIGH);
                                priotities.Add(SummaryPageComponentPriority.MEDIUM);
                                
                            }
                            _activeComponentDict[comp] = false;
                            break;
                        }
                    }
                }

                // panel stays null when no active component of that type exists, and nothing
                // changes.
                if (panel != null)
                {
                    
                    // The column is emptied before re-adding, because AddAllActiveComponents
                    // places controls by row index from 0.
                    ThreadSafeRemoveControlsFromPanel(panel);

                    AddAllActiveComponents(priotities);
                    
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        private void ThreadSafeRemoveControlsFromPanel(TableLayoutPanel panel)
        {
            try
            {
                // Every cell inside ColumnCount by RowCount is visited and its control removed;
                // any exception ends the walk silently.
                for (int i = 0; i < panel.ColumnCount; i++)
                {
                    for (int j = 0; j < panel.RowCount; j++)
                    {
                        Control c = panel.GetControlFromPosition(i, j);
                        if (c != null)
                            panel.Controls.Remove(c);
                    }
                }
            }
            catch (Exception e)
            {
                //do nothing
                return;
            }
            
        }

        private void ThreadSafeAddComponent(Type componentType)
        {
            try
            {
                TableLayoutPanel panel = null;
                List<SummaryPageComponentPriority> priotities = new List<SummaryPageComponentPriority>();

                foreach (ISummaryPageComponent comp in _activeComponentDict.Keys)
                {
                    if (comp.GetType() == componentType)
                    {
                        // Mirrors the remove: only a match that is currently inactive is switched
                        // on.
                        if (!_activeComponentDict[comp])
                        {
                            if (comp.Priority == SummaryPageComponentPriority.LOW)
                            {
                                priotities.Add(SummaryPageComponentPriority.LOW);
                                panel = _widePanel;
                            }
                            else
                            {
                                priotities.Add(SummaryPageComponentPriority.HIGH);
                                priotities.Add(SummaryPageComponentPriority.MEDIUM);
                                panel = _narrowPanel;
                            }
                            _activeComponentDict[comp] = true;
                            break;
                        }
                    }
                }

                if (panel != null)
                {

                    ThreadSafeRemoveControlsFromPanel(panel);

                    AddAllActiveComponents(priotities);

                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

		/// <summary>
		/// The options dialog is a single shared instance, so each form created here subscribes to
		/// its add and remove events. Both the form caption and the title label read the domain
		/// name followed by " Today".
		/// </summary>
		private void CustomInitializeComponent()
		{

            OESummaryPageOptionsDialog.Instance.ComponentAdded += new ComponentAddedEventHandler(OnComponentAdded);
            OESummaryPageOptionsDialog.Instance.ComponentRemoved += new ComponentRemovedEventHandler(OnComponentRemoved);

            _mainTable.BackColor = Color.White;

            
			
			//Form properties
			this.Text = DomainManager.Instance.Domain + " Today";
			this.AutoScroll = true;
            FormBorderStyle = FormBorderStyle.Sizable;

			OESummaryPageTitleControl headerCtl = new OESummaryPageTitleControl();						
			headerCtl.Dock = DockStyle.Fill;
            headerCtl.BackColor = _headerColor;
            headerCtl.TitleLabel.Text = DomainManager.Instance.Domain + " Today";
            headerCtl.TitleLabel.Font = new Font("Sans Serif", 12, FontStyle.Bold);
            headerCtl.OptionsButton.Click += OESummaryPageController.Instance.OnOptionsClick;
			_headerPanel.Controls.Add(headerCtl);
		}
        /// <summary>
        /// These delegate types let Invoke call the private handlers with their typed arguments.
        /// </summary>
        private delegate void ThreadSafeSetTextMethod(ISummaryPageComponent comp, string text);
        private delegate void ThreadSafeAddRemoveMethod(System.Type componentType);

        private void OnComponentLoading(ISummaryPageComponent component)
        {
            try
            {
                // Marshals the header change to "Loading" onto the form's thread; failures before
                // the handle exists are dropped.
                Invoke(new ThreadSafeSetTextMethod(ThreadSafeSetHeaderLabelText), new object[] { component, "Loading" });
            }
            catch (Exception f)
            {
                //do nothing..it'll only through an exception during Initialization
            }
        }

     
        private void ThreadSafeSetHeaderLabelText(ISummaryPageComponent comp, string text)
        {
            try
            {
                // A component with no recorded position throws here, and the empty catch drops the
                // update.
                TableLayoutPanelCellPosition position = _compPosDict[comp];

                TableLayoutPanel panel = _narrowPanel;
                // The column choice mirrors the layout: LOW priority is in the wide panel, and
                // anything else is in the narrow one.
                if (comp.Priority == SummaryPageComponentPriority.LOW)
                {
                    panel = _widePanel;
                }

                // The header is the LinkLabel one row above the content cell.
                LinkLabel labl = panel.GetControlFromPosition(position.Column, position.Row -1) as LinkLabel;
                labl.Text = text;
            }
            catch (Exception e)
            { 
            }
        }

        private void OnComponentLoaded(ISummaryPageComponent component)
        {
            try
            {
                // Once loading finishes, the header goes back to the component's name.
                Invoke(new ThreadSafeSetTextMethod(ThreadSafeSetHeaderLabelText), new object[] { component, component.ComponentName });
            }
            catch (Exception f)
            {
                //do nothing..it'll only through an exception during Initialization
            }
        }

        	
    }
}
