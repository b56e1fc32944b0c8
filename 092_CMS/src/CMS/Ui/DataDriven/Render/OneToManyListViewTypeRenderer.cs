/*
 * Shows a one-to-many entity reference as a list view with a vertical column of New, Find, Select,
 * Open and Delete buttons, and keeps the collection it edits in step with what the list shows.
 * Initialise must run after construction and before use: it reads the configuration, resolves the
 * session, picks sorting or drag ordering, optionally builds a deep-copied master collection to
 * select from, lays out the buttons and sets the control height. SetValue loads a collection into
 * the view. Every reorder or change then goes through InvokeValueChanged, which rebuilds the value
 * from the view's items and raises ValueChanged. Button clicks, keyboard shortcuts, double clicks
 * and the context menu all hand the actual work to OneToManyListViewActions and the menu command
 * classes.
 */
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Render.MenuCommands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Renders a one to many entity type reference as a ListView control
    /// </summary>
    public class OneToManyListViewTypeRenderer : ADefaultRenderer, IDataDrivenOneToManyRenderer
    {
        #region Unmanaged C
        /// <summary>
        /// Win32
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern short GetKeyState(int virtualKeyCode);
        #endregion

        #region Members
        /// <summary>
        /// OneToMany session
        /// </summary>
        private static IDataDrivenOneToManyMgmtSession SESSION = null;
        /// <summary>
        /// Attribute info reference
        /// </summary>
        private IDataDrivenInfo parentInfo = null;
        /// <summary>
        /// Id of the data-driven model for the listed entities, taken from the mandatory MODEL
        /// setting; it is compared case-insensitively against each entity's ModelId.
        /// </summary>
        private string model = string.Empty;
        /// <summary>
        /// OneToMany session
        /// </summary>
        private string sessionName = string.Empty;
        /// <summary>
        /// OneToMany session
        /// </summary>
        private IDataDrivenOneToManyMgmtSession session = null;
        /// <summary>
        /// True only when the MANY_TO_MANY setting equals "True" in any letter case; it decides
        /// whether the Find button is shown.
        /// </summary>
        private bool manyToMany = false;
        /// <summary>
        /// Foreign key carried over from the last collection passed to SetValue; it stays -1 until
        /// then and seeds every rebuilt values collection.
        /// </summary>
        private int fkId = -1;
        /// <summary>
        /// Deep-copied source the Select button picks from; it stays null when no master setting is
        /// configured or the copy comes out empty, and in that case the Select button is hidden.
        /// </summary>
        private OneToManyCollection masterCollection = null;
        /// <summary>
        /// Set when the model has a LIST_POSITION attribute; the list is then unsorted, accepts
        /// drag and drop, and each item's view index is written back into that attribute.
        /// </summary>
        private bool preserveListOrder = false;
        /// <summary>
        /// Set by OnLoad; Dispose saves the view's preferences only when it is true.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Collection exposed through Value; InvokeValueChanged replaces it with a fresh instance
        /// each time, so references handed out earlier do not follow later edits.
        /// </summary>
        private OneToManyCollection values = null;

        /// <summary>
        /// Floor for the control height; a configured HEIGHT below 120 is raised to this value.
        /// </summary>
        private static int MIN_HEIGHT = 120;
        private static int MIN_WIDTH = 20;
        #endregion

        #region UI Components
        /// <summary>
        /// valuePanel holds fillPanel, which contains the list view docked to fill it, and
        /// rightPanel, which is docked right and holds the five buttons; hiding rightPanel is what
        /// DisplayOnly means.
        /// </summary>
        private Panel valuePanel;
        private Panel fillPanel;
        IDataDrivenOneToManyView view;
        private Panel rightPanel;
        private Button deleteButton;
        private Button openButton;
        private Button addButton;
        private Button lookupButton;
        private Button selectButton;
        #endregion

        #region Designer Cleanup
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties
        public IDataDrivenOneToManyMgmtSession Session
        {
            get
            {
                return session;
            }
        }
        /// <summary>
        /// Set Readonly state for this rendered list
        /// </summary>
        internal bool ReadOnly { get; private set; }
        /// <summary>
        /// Set EditsOnly state for this rendered list (Add, Delete buttons only)
        /// </summary>
        internal bool EditsOnly { get; private set; }
        /// <summary>
        /// Returns true if there are readonly items in this selection
        /// </summary>
        protected bool HasReadOnlyItems
        {
            get
            {
                // Counts only selected items the view marks read-only, so deleting is refused
                // while any locked item is part of the selection.
                return view.ReadOnlySelectedValues.Count != 0;
            }
        }
        /// <summary>
        /// get the view
        /// </summary>
        public IDataDrivenOneToManyView View
        {
            get
            {
                return view;
            }
        }
        /// <summary>
        /// Returns the location of the embedded list view
        /// </summary>
        public Point ListViewLocation
        {
            get
            {
                // Uses valuePanel's X together with the view's Y, which is measured inside
                // fillPanel and not inside the renderer.
                return new Point(valuePanel.Location.X, view.Location.Y);
            }
        }
        /// <summary>
        /// Information object that this renderer represents
        /// </summary>
        public IDataDrivenInfo ParentInfo
        {
            get
            {
                return parentInfo;
            }
            set
            {
                parentInfo = value;
            }
        }

        /// <summary>
        /// Returns the control that displays the listview
        /// </summary>
        public override Control ValueControl
        {
            get { return getValueControl(); }
        }
        /// <summary>
        /// Model id as read from configuration; it stays empty until Initialise succeeds.
        /// </summary>
        public string Model
        {
            get { return model; }
        }
        /// <summary>
        /// This is the parent id in foreign key relationship to this one
        /// </summary>
        public int FKID
        {
            get { return fkId; }
        }
        #endregion

        #region Events
        /// <summary>
        /// A change in value has occurred on the entity that this renderer is displaying
        /// </summary>
        public override event EventHandler ValueChanged;
        #endregion

        #region Initializers
        /// <summary>
        /// Builds the child controls in InitializeComponent, which also creates the list view and
        /// assigns view, so Initialise depends on the constructor having run.
        /// </summary>
        public OneToManyListViewTypeRenderer()
        {
            // The session is resolved once per process and shared by every instance. At that point
            // the field sessionName is still empty, so Initialise resolves the session again with
            // the configured name.
            if (SESSION == null)
            {
                SESSION = SessionResolver.Resolve(typeof(IDataDrivenOneToManyMgmtSession), sessionName) as IDataDrivenOneToManyMgmtSession;
            }
            InitializeComponent();
        }
        /// <summary>
        /// Must call this method to initialise the component
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            #region Initialize Rule Engine
            // Only a missing engine or a BasicRuleEngine is replaced with the one-to-many engine;
            // any other engine already assigned is kept as it is.
            if (base.ruleEngine == null || base.ruleEngine is BasicRuleEngine)
            {
                base.ruleEngine = new GenericOneToManyRuleEngine();
            }

            #endregion

            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // The parent info object is optional; without it, View.Initialize and SavePreferences
            // get a null parent model.
            if (configAttributes.ContainsKey(INFO_OBJECT))
            {
                parentInfo = configAttributes[INFO_OBJECT] as IDataDrivenInfo;
            }

            #region Retrieve Mandatory config
            // MODEL is mandatory, and returning false here happens after base.Initialise has
            // already run.
            if (!configAttributes.ContainsKey(OneToManyConstants.MODEL))
            {
                return false;
            }

            #region Set Model
            model = configAttributes[OneToManyConstants.MODEL] as string;
            #endregion

            #region Set session
            // The local variable shadows the sessionName field, so the field keeps its empty
            // value; DEFAULT_SESSION_NAME is used when SESSION_NAME is absent.
            string sessionName = configAttributes.ContainsKey(OneToManyConstants.SESSION_NAME) ?
                (string)configAttributes[OneToManyConstants.SESSION_NAME] : OneToManyConstants.DEFAULT_SESSION_NAME;
            session = SessionResolver.Resolve(typeof(IDataDrivenOneToManyMgmtSession), sessionName) as IDataDrivenOneToManyMgmtSession;
            #endregion

            #region Set Preserve List Order (also set Sorting of list)
            // When the model is not in the cache, preserveListOrder stays false and the view's
            // sorting and drop settings are not changed.
            IDataDrivenModel mdl = DDMdlCache.Instance.GetModel(model);
            if (mdl != null)
            {
                preserveListOrder = EntityUtil.GetAttribute(OneToManyConstants.LIST_POSITION, mdl, false) != null;
                view.Sorting = preserveListOrder ? SortOrder.None : SortOrder.Ascending;
                view.AllowDrop = view.Sorting == SortOrder.None;
            }
            #endregion

            #region Set ManyToMany state
            if (configAttributes.ContainsKey(OneToManyConstants.MANY_TO_MANY))
            {
                // Compared case-insensitively against "True"; any other text, such as "yes",
                // leaves many-to-many off.
                manyToMany = string.Compare((string)configAttributes[OneToManyConstants.MANY_TO_MANY], bool.TrueString, true) == 0;
            }
            #endregion

            #region Adjust Button Appearances
            // Without many-to-many, Find is hidden and the rest close up with 2px gaps: New is at
            // Y 6 with height 23, so Select moves to 31, Open to 56 and Delete to 81.
            if (!manyToMany)
            {
                lookupButton.Enabled = lookupButton.Visible = false;
                selectButton.Location = new Point(selectButton.Location.X, addButton.Location.Y + addButton.Height + 2);
                openButton.Location = new Point(openButton.Location.X, selectButton.Location.Y + selectButton.Height + 2);
                deleteButton.Location = new Point(deleteButton.Location.X, openButton.Location.Y + openButton.Height + 2);
            }
            #endregion

            #region Set Master Collection
            //
            // cached ?
            //
            if (configAttributes.ContainsKey(OneToManyConstants.MASTER_PARENT_COLLECTION))
            {
                // The dependency chain is a colon-separated list of ids; it is walked from the
                // last entry back, and the first cached id whose entry yields a non-null attribute
                // supplies the master collection.
                string[] chain = this.Info.DependencyChain.Split(':');                

                for (int i = chain.Length - 1; i >= 0; i--)
                {
                    // Empty segments, such as those from a leading or trailing colon, and ids
                    // missing from the action cache are skipped before Convert.ToInt32 is used as
                    // a cache key.
                    if (string.IsNullOrEmpty(chain[i]) ||
                        !OneToManyListViewActions.cache.ContainsKey(Convert.ToInt32(chain[i])))
                    {
                        continue;
                    }

                    IDataDrivenAttribute parentAttribute = OneToManyListViewActions.cache[Convert.ToInt32(chain[i])][Convert.ToString(configAttributes[OneToManyConstants.MASTER_PARENT_COLLECTION])];
                    if (parentAttribute != null)
                    {
                        masterCollection = parentAttribute.Value as OneToManyCollection;
                        break;
                    }                    
                }
            }
            //
            // or forced parent collection ?
            //
            if (configAttributes.ContainsKey(OneToManyConstants.MASTER_COLLECTION))
            {
                // MASTER_COLLECTION names an attribute of this renderer's own Info, and when it
                // resolves it overrides any collection found through the dependency chain above.
                IDataDrivenAttribute parentAttribute = Info[Convert.ToString(configAttributes[OneToManyConstants.MASTER_COLLECTION])];
                if (parentAttribute != null)
                {
                    masterCollection = parentAttribute.Value as OneToManyCollection;
                }
            }
            //
            // we need to deep copy the parent collection in cache so that no pks are served back
            //
            if (masterCollection != null)
            {
                // Every copy gets FKID -1, so the selectable entries never point at the parent
                // they were taken from.
                OneToManyCollection clone = new OneToManyCollection(-1);
                foreach (IDataDrivenOneToManyInfo entity in masterCollection)
                {
                    // Entities still carrying INVALID_ID are left out of the selectable set, along
                    // with any children they hold.
                    if (entity.ID == InfoBase.INVALID_ID)
                    {
                        continue;
                    }

                    // An entity of another model is searched one level deep: each of its
                    // OneToManyCollection attributes is scanned for entries of this model, and
                    // only those entries are copied.
                    if (string.Compare(entity.ModelId, model, true) != 0)
                    {
                        foreach (IDataDrivenAttribute parentAttribute in entity.Attributes)
                        {
                            if (!(parentAttribute.Value is OneToManyCollection))
                            {
                                continue;
                            }

                            foreach (IDataDrivenOneToManyInfo entry in parentAttribute.Value as OneToManyCollection)
                            {
                                if (string.Compare(entry.ModelId, model, true) != 0)
                                {
                                    continue;
                                }

                                IDataDrivenOneToManyInfo copy = EntityUtil.DeepCopy<IDataDrivenOneToManyInfo>(entry);
                                copy.FKID = -1;
                                clone.Add(copy);
                            }
                        }
                    }
                    else
                    {
                        IDataDrivenOneToManyInfo copy = EntityUtil.DeepCopy<IDataDrivenOneToManyInfo>(entity);
                        copy.FKID = -1;
                        clone.Add(copy);
                    }
                }

                // An empty copy turns into null, so the layout below treats the renderer as having
                // no master collection and hides Select.
                masterCollection = clone.Count > 0 ? clone : null;
            }
            #endregion

            #region Determine type and allowables
            // With a master collection, Select takes New's place at Y 6 and New is hidden; Find
            // follows at 31 when many-to-many, then Open and Delete each sit 25px below the button
            // above them.
            if (masterCollection != null)
            {
                selectButton.Enabled = selectButton.Visible = true;
                addButton.Enabled = addButton.Visible = false;
                selectButton.Location = addButton.Location;
                Button last = selectButton;
                if (manyToMany)
                {
                    lookupButton.Enabled = lookupButton.Visible = true;
                    lookupButton.Location = new Point(lookupButton.Location.X, selectButton.Location.Y + selectButton.Height + 2);
                    last = lookupButton;
                }
                openButton.Location = new Point(openButton.Location.X, last.Location.Y + last.Height + 2);
                deleteButton.Location = new Point(deleteButton.Location.X, openButton.Location.Y + openButton.Height + 2);
            }
            else
            {
                // Without a master collection, Open goes to 31, Delete to 56 and Find to 81;
                // Find's visibility is left as set by the many-to-many step.
                selectButton.Enabled = selectButton.Visible = false;
                openButton.Location = new Point(openButton.Location.X, addButton.Location.Y + addButton.Height + 2);
                deleteButton.Location = new Point(deleteButton.Location.X, openButton.Location.Y + openButton.Height + 2);
                lookupButton.Location = new Point(lookupButton.Location.X, deleteButton.Location.Y + deleteButton.Height + 2);
            }
            #endregion

            #region i.e. if developing a 1m company edit dialog should be able to pickup company trees etc. but not edit
            if (configAttributes.ContainsKey(OneToManyConstants.EDITONLY))
            {
                bool editsOnly;
                // A value that fails to parse leaves editsOnly false, so the setting then has no
                // effect.
                bool.TryParse(Convert.ToString(configAttributes[OneToManyConstants.EDITONLY]), out editsOnly);
                try
                {
                    if (editsOnly)
                    {
                        // Edits-only hides New and Delete and moves Open to New's position,
                        // leaving Open and any Select or Find buttons.
                        addButton.Enabled = addButton.Visible = false;
                        deleteButton.Enabled = deleteButton.Visible = false;

                        EditsOnly = editsOnly;
                        openButton.Location = addButton.Location;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(string.Format("An error occurred when checking for the 'editOnly' key {0}", ex));
                }
            }
            #endregion
            #endregion

            #region Determine controls minimum size

            // Width is never read from configuration, so the minimum width is always MIN_WIDTH.
            int minHeight = MIN_HEIGHT;
            int minWidth = MIN_WIDTH;
            if (configAttributes.ContainsKey(HEIGHT)
                && !string.IsNullOrEmpty(Convert.ToString(configAttributes[HEIGHT])))
            {
                try
                {
                    // A failed parse sets minHeight to 0, which the clamp lifts to 120; a
                    // non-string value makes the cast throw, which is caught, and minHeight then
                    // keeps 120.
                    int.TryParse((string)configAttributes[HEIGHT], out minHeight);
                    if (minHeight < MIN_HEIGHT)
                    {
                        minHeight = MIN_HEIGHT; // don't go below min height
                    }
                }
                catch (Exception)
                {
                }
            }

            // The current width is kept and only the height follows the configured minimum;
            // valuePanel gets the same height.
            this.MinimumSize = new Size(minWidth, minHeight);
            this.Size = new Size(Width, minHeight);
            
            valuePanel.Size = new Size(valuePanel.Width, minHeight);
            
            #endregion

            #region Configure List view
            // Handlers are attached here, so calling Initialise a second time would subscribe each
            // one twice.
            View.Initialize(ParentInfo == null ? null : ParentInfo.Model, Attribute, DDMdlCache.Instance.GetModel(model));
            View.ItemMouseUp += OnPopup;
            View.ItemKeyDown += OnKeyDown;
            View.ItemsOrderChanged += OnOrderChanged;
            View.SelectionChanged += OnSelectionChanged; 
            View.SelectionDoubleClick += OnSelectionDoubleClicked;
            View.DoubleClick += OnDoubleClick;
            #endregion
            #region Check Readonly State

            if (configAttributes.ContainsKey(READONLY))
            {
                // Read-only only when READONLY equals "True" in any letter case; when the key is
                // missing, ReadOnly keeps its previous value.
                ReadOnly = string.Compare((string)configAttributes[READONLY], bool.TrueString, true) == 0;
            }

            if (ReadOnly)
            {
                // In read-only mode the panel stays enabled and Open stays usable, so entries can
                // still be inspected, while every button that changes the list is disabled.
                this.getValueControl().Enabled = true;
                addButton.Enabled = false;
                lookupButton.Enabled = false;
                selectButton.Enabled = false;

                openButton.Enabled = true;
                deleteButton.Enabled = false;
            }

            #endregion

            #region Ensure buttons are visible
            // Each visible button's bottom edge plus a 6px margin can raise minHeight: a button at
            // Y 106 with height 23 needs 135, which is more than the default 120.
            List<Button> controls = new List<Button>() { addButton, lookupButton, selectButton, openButton, deleteButton};
            foreach (Button lowestControl in controls)
            {
                if (lowestControl.Visible && lowestControl.Location.Y + lowestControl.Height + 6 > minHeight)
                {
                    minHeight = lowestControl.Location.Y + lowestControl.Height + 6;
                }
            }
            // The renderer and valuePanel are enlarged only when the buttons need more height than
            // was set above; valuePanel is kept 6px smaller than the renderer.
            if (this.Size.Height < minHeight)
            {
                this.MinimumSize = new Size(minWidth, minHeight);
                this.Size = new Size(Width, minHeight);
                valuePanel.MinimumSize = new Size(this.MinimumSize.Width - 6, this.MinimumSize.Height - 6);
                valuePanel.Size = new Size(valuePanel.Width - 6, minHeight - 6);
            }            
            #endregion

            return true;
        }
        #endregion

        #region Overrides
        public override void SetLocations(int width)
        {
            base.SetLocations(width);
        }
        public override void SetLocations(int width, bool uniformLabels)
        {
            base.SetLocations(width, uniformLabels);
        }
        #region ValueChanged
        /// <summary>
        /// The argument is not used: every call rebuilds values from all of the view's items,
        /// whatever the sender is.
        /// </summary>
        public void InvokeValueChanged(object sender)
        {
            values = new OneToManyCollection(fkId);

            List<IDataDrivenInfo> items = view.Values;
            for (int i = 0; i < items.Count; i++)
            {
                // Items that are not one-to-many infos, or that the view marks read-only, are left
                // out of values and exposed through ReadOnlyValues instead.
                if (!(items[i] is IDataDrivenOneToManyInfo) || view.IsReadOnly(items[i]))
                {
                    continue;
                }

                // The position is the item's index in the view, counting skipped items: for view
                // items [locked A, B, C], B gets 1 and C gets 2.
                if (preserveListOrder)
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(OneToManyConstants.LIST_POSITION, items[i]);
                    if (attribute != null)
                    {
                        attribute.Value = i;
                    }
                }

                values.Add(items[i]);
            }

            // Validation runs on every rebuild, even when no notification is raised afterwards.
            base.RunValidation();

            // The event is raised only while notifications are on and the renderer is not
            // display-only.
            if (notifyingChanges && !displayOnly && ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        #region DisplayOnly
        /// <summary>
        /// Display-only is shown only by the visibility of the button panel, and each action
        /// handler checks it before acting.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return !rightPanel.Visible;
            }
            set
            {
                //
                // toggle add buttons visibility, 
                // the listview will handle the rest
                //
                rightPanel.Visible = !value;
            }
        }
        #endregion

        #region Value
        /// <summary>
        /// A value that is not a OneToManyCollection, or that is the same instance as values, is
        /// ignored without any notification.
        /// </summary>
        public override void SetValue(object value, bool notifyChanges)
        {
            if (!(value is OneToManyCollection) ||
                (values != null && values == value as OneToManyCollection))
            {
                return;
            }

            // The caller's notify flag applies only to this call; the earlier state is put back
            // after InvokeValueChanged.
            bool notifyState = notifyingChanges;
            notifyingChanges = notifyChanges;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // copy is the caller's own collection and not a duplicate, so sorting by list
                // position reorders the passed collection itself.
                OneToManyCollection copy = value as OneToManyCollection;
                if (preserveListOrder)
                {
                    //
                    // we need to sort the collection passed in
                    //
                    copy.Sort(new OneToManyListPositionComparer());
                }

                // The incoming FK id is kept so that every collection rebuilt later carries the
                // same parent key.
                fkId = copy.FKId;
                values = new OneToManyCollection(fkId);
                foreach (IDataDrivenOneToManyInfo one in copy)
                {
                    values.Add(one);
                }
                //
                // fill listview with collection
                //            
                view.Add(values);
            }
            finally
            {
                Cursor.Current = Cursors.Default;

                // The view is sorted even if loading failed; with preserveListOrder its sorting is
                // None, so the LIST_POSITION order set above is kept.
                view.Sort();
            }

            // values is rebuilt from the view at once, which drops read-only items and renumbers
            // list positions.
            InvokeValueChanged(this);

            notifyingChanges = notifyState;
        }

        /// <summary>
        /// Returns entity list of IDataDrivenOneToManyInfo entities that this renderer is displaying.
        /// </summary>
        public override object Value
        {
            get
            {
                return values;
            }
            set
            {
                SetValue(value, true);
            }
        }

        /// <summary>
        /// Returns entity list of locked IDataDrivenOneToManyInfo entities that this renderer is displaying.
        /// </summary>
        public OneToManyCollection ReadOnlyValues
        {
            get
            {
                // Built fresh on each read with an INVALID_ID foreign key, from the items the view
                // currently marks read-only.
                OneToManyCollection items = new OneToManyCollection(InfoBase.INVALID_ID);
                items.AddRange(view.ReadOnlyValues);
                return items;
            }
            set
            {
                // Null or empty input leaves the view unchanged.
                if (value == null || value.Count == 0)
                {
                    return;
                }

                //
                // caller is responsible to deal with duplicates and advanced scenarios
                // we just add here what we receive
                //
                foreach (IDataDrivenInfo info in value)
                {
                    view.Add(info);
                    view.SetReadOnly(info, true);
                }
            }
        }

        public override object CopyValue
        {
            set
            {
                // Anything that is not a collection becomes an empty collection with an INVALID_ID
                // foreign key, then goes through SetValue with notifications on.
                Value = !(value is OneToManyCollection) ? new OneToManyCollection(InfoBase.INVALID_ID) : value;
            }
        }
        #endregion

        #region Label
        public override string Label
        {
            get
            {
                return ddLabel.Text;
            }
            set
            {
                // The base label and the visible ddLabel are set together so that both hold the
                // same text.
                base.Label = ddLabel.Text = value;
            }
        }
        #endregion
        #region MaxValue
        public override object MaxValue
        {
            // A maximum does not apply to a list of entities, so the value is ignored.
            set
            {
                /* N.A. */
            }
        }
        #endregion
        protected override Control getValueControl()
        {
            // Returns the panel holding both the list and the buttons, which is what gets enabled,
            // sized and placed by the base class.
            return valuePanel;
        }
        /// <summary>
        /// Notifies the renderer that the form containing it is performing run time initialisation
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();
            // Marks that the form's run-time initialisation happened, which lets Dispose save view
            // preferences.
            loaded = true;
        }
        #endregion

        #region Window Message Override
        /// <summary>
        /// Handles kb shortcuts
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Keys the base class has already handled are not processed again here.
            if (base.ProcessKeyPreview(ref m))
            {
                return true;
            }

            // 0x11 is the Win32 Control key; the high bit 0x8000 of GetKeyState is set while the
            // key is held down.
            bool ctrlPressed = (GetKeyState(0x11) & 32768) > 0;
            // Ctrol+N for new (shortcut)
            if (addButton.Enabled &&
                m.Msg == 256 &&
                ctrlPressed &&
                (int)m.WParam == 78 /* VK_N */)
            {                
                OnAddClicked(this, EventArgs.Empty);
                return true;
            }
            // Ctrol+O for Open (shortcut)
            else if (openButton.Enabled &&
                m.Msg == 256 &&
                ctrlPressed &&
                (int)m.WParam == 79 /* VK_O */)
            {
                OnOpenClicked(this, EventArgs.Empty);
                return true;
            }
            if (lookupButton.Enabled &&
                m.Msg == 256 &&
                ctrlPressed &&
                (int)m.WParam == 70 /* VK_F */)
            {                
                return true;
            }
            // Ctrl+S runs the Select action, which itself does nothing unless a master collection
            // exists.
            if (selectButton.Enabled &&
                m.Msg == 256 &&
                ctrlPressed &&
                (int)m.WParam == 83 /* VK_S */)
            {                
                OnSelectClicked(this, EventArgs.Empty);
                return true;
            }
            else if (deleteButton.Enabled &&
                m.Msg == 256 &&
                ctrlPressed && 
                (int)m.WParam == 68 /* VK_D */)
            {                
                OnDeleteClicked(this, EventArgs.Empty);
                return true;
            }
            // Esc or Enter key
            else if (
                m.Msg == 256 &&                                
                ((int)m.WParam == 27 /* VK_ESCAPE */ ||
                 (int)m.WParam == 13 /* VK_RETURN */))
            {
                return true; // i.e. swallows the key event so that it does not cascade up and kill the dialog's return value
            }
            return false;
        }
        #endregion

        #region Events Handlers        
        private void OnOrderChanged(object sender, EventArgs e)
        {
            // A drag reports the moved list items as the sender, and each one triggers a full
            // rebuild, so moving three items raises ValueChanged three times.
            List<ListViewItem> draggedItems = sender as List<ListViewItem>;
            if (draggedItems != null)
            {
                foreach (ListViewItem draggedItem in draggedItems)
                {
                    InvokeValueChanged(draggedItem.Tag);
                }
            }
            else
            {
                InvokeValueChanged(sender);
            }
        }

        /// <summary>
        /// The menu is built on each right-button release; it is shown only when at least one
        /// command was collected.
        /// </summary>
        protected virtual void OnPopup(object sender, MouseEventArgs e)
        {
            if (DisplayOnly)
            {
                return;
            }
            // if its a right MouseUp event try to popup the context menu
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // won't show anything though if the selected info item is null /* i.e. user has not selected anything */
            List<OneToManyMenuCommandBase> commands = new List<OneToManyMenuCommandBase>();
            // New is offered unless the list is read-only or edits-only.
            if (!ReadOnly && !EditsOnly)
            {
                commands.Add(new AddOneToManyMenuCommand(this));
            }

            if (view.SelectedValues.Count == 1 && !EditsOnly)
            {
                // The selected entry may be a lightweight placeholder, so it is first loaded in
                // full, and the view is updated, before any command gets it.
                IDataDrivenOneToManyInfo info = EditInfo(view.SelectedValues[0]) as IDataDrivenOneToManyInfo;
                if (info != null)
                {
                    commands.Add(new CopyOneToManyMenuCommand(this, info));
                    List<IDataDrivenInfo> subItems = new List<IDataDrivenInfo>();
                    Dictionary<int, IDataDrivenInfo> foundInfos = new Dictionary<int,IDataDrivenInfo>();
                    // Copy All is offered only when the selected entity has sub-entities, as found
                    // by OneToManyHelper.GetSubEntities.
                    OneToManyHelper.GetSubEntities(info, subItems, foundInfos);
                    if (subItems.Count > 0)
                    {
                        commands.Add(new CopyAllOneToManyMenuCommand(this, info));
                    }

                    if (!ReadOnly)
                    {
                        commands.Add(new OneToManySeparatorMenuCommand());
                    }
                    commands.Add(new OneToManyPropertiesMenuCommand(this, info));
                    //
                    // Do not allow delete if this are within an active readonly entity
                    //
                    if (!ReadOnly && !HasReadOnlyItems)
                    {
                        // Deleting the single item and deleting all items are offered together,
                        // under the same read-only checks.
                        commands.Add(new DeleteOneToManyMenuCommand(this, info));
                        commands.Add(new DeleteAllOneToManyMenuCommand(this, info));
                    }
                    //
                    // if this entity should have library entities then populate
                    //
                    foreach (string mdl in KnownDataDrivenEntities.ALL)
                    {
                        if (string.Compare(info.ModelId, mdl, true) == 0)
                        {
                            AddFromLibraryOneToManyMenuCommand libraryCommand = new AddFromLibraryOneToManyMenuCommand(this, info);
                            AddQuickOneToManyMenuCommand quickCommand = new AddQuickOneToManyMenuCommand(this, info);
                            // The separator is added only when one of the two commands is visible,
                            // but both commands are always added to the list.
                            if (libraryCommand.Visible || quickCommand.Visible)
                            {
                                commands.Add(new OneToManySeparatorMenuCommand());
                            }
                            commands.Add(quickCommand);
                            commands.Add(libraryCommand);
                            break;
                        }
                    }
                }
            }
            else if (view.SelectedValues.Count > 1)
            {
                if (!ReadOnly && !HasReadOnlyItems)
                {
                    if (!OneToManyConstants.EDITONLY.Contains(OneToManyConstants.EDITONLY))
                    {
                        commands.Add(new DeleteOneToManyMenuCommand(this, view.SelectedValues));
                    }
                }
            }

            if (commands.Count != 0)
            {
                // Mouse coordinates are passed as they are, so the view places the menu relative
                // to its own client area.
                view.ShowContextMenuCommands(commands, new Point(e.X, e.Y));
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // In read-only mode Open follows the selection while Delete stays off.
            if (ReadOnly)
            {
                openButton.Enabled = view.SelectedValues.Count != 0;
                deleteButton.Enabled = false;
                return;
            }
            openButton.Enabled = view.SelectedValues.Count != 0;
            // Delete is enabled whatever the selection count; OnDeleteClicked then returns early
            // when nothing is selected.
            deleteButton.Enabled = !EditsOnly && !HasReadOnlyItems;
        }
        /// <summary>
        /// Handles the add information event raised by the add control button
        /// </summary>
        private void OnAddClicked(object sender, EventArgs e)
        {            
            if (!DisplayOnly)
            {
                // The dialog title combines the domain, the New button text and the field label,
                // for example "Sales - New 'Contacts'".
                OneToManyListViewActions.AddAction(this, string.Format("{0} - {1} '{2}'", DomainManager.Instance.Domain, addButton.Text, ddLabel.Text));
            }
        }
        /// <summary>
        /// Handles the add information event raised by the lookup control button
        /// </summary>
        private void OnLookupClicked(object sender, EventArgs e)
        {
            if (!DisplayOnly)
            {
                OneToManyListViewActions.LookupAction(this);
            }
        }
        /// <summary>
        /// Handles the add information event raised by the select control button
        /// </summary>
        private void OnSelectClicked(object sender, EventArgs e)
        {
            // Select does nothing without a deep-copied master collection, and it passes the
            // owning model id along with it.
            if (!DisplayOnly && masterCollection != null)
            {
                OneToManyListViewActions.SelectAction(this, Info.ModelId, this.masterCollection);
            }
        }
        /// <summary>
        /// Opens a dialog on the first selected item in the collection
        /// </summary>
        private void OnOpenClicked(object sender, EventArgs e)
        {
            // Open acts only on the first selected entry, after it has been loaded in full by
            // EditInfo.
            if (view.SelectedValues.Count == 0 ||
                DisplayOnly)
            {
                return;
            }
            OneToManyListViewActions.OpenAction(this, EditInfo(view.SelectedValues[0]), "OK");
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {
            if (view.SelectedValues.Count == 0 || DisplayOnly)
            {
                return;
            }
            // Only the first selected entry is passed, even when several are selected.
            OneToManyListViewActions.DeleteAction(this, view.SelectedValues[0], true);           
        }
        
        private void OnSelectionDoubleClicked(object sender, EventArgs e)
        {
            // Double-clicking empty space in an editable list starts an add; in every other case
            // it behaves like Open, which checks DisplayOnly itself.
            if (view.SelectedValues.Count == 0 && !ReadOnly && !DisplayOnly)
            {
                OneToManyListViewActions.AddAction(this, string.Format("{0} - {1} '{2}'", DomainManager.Instance.Domain, addButton.Text, ddLabel.Text));
                return;
            }
            OnOpenClicked(this, EventArgs.Empty);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (ReadOnly || DisplayOnly)
            {
                return;
            }            
            OneToManyListViewActions.AddAction(this, string.Format("{0} - {1} '{2}'", DomainManager.Instance.Domain, addButton.Text, ddLabel.Text));
        }
        private void OnKeyDown(object sender, KeyEventArgs e)
        {            
            
            // Delete, Backspace and Ctrl+D all delete, except in read-only or edits-only mode;
            // Enter and Ctrl+O open, Ctrl+N adds and Ctrl+S selects.
            if (!ReadOnly && !EditsOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.D)))
            {
                OnDeleteClicked(this, EventArgs.Empty);
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                OnOpenClicked(this, EventArgs.Empty);
                return;
            }
            if (e.KeyCode == Keys.N && e.Control)
            {
                OnAddClicked(this, EventArgs.Empty);
                return;
            }
            if (e.KeyCode == Keys.O && e.Control)
            {
                OnOpenClicked(this, EventArgs.Empty);
                return;
            }
            if (e.KeyCode == Keys.S && e.Control)
            {
                OnSelectClicked(this, EventArgs.Empty);
                return;
            }
        }
        #endregion

        /// <summary>
        /// Allows this renderer editing the information it displays
        /// </summary>        
        private IDataDrivenInfo EditInfo(IDataDrivenInfo info)
        {            
            // A LiteDataDrivenInfo is a lightweight row; the full entity is fetched by model id
            // and primary key and swapped into the view, so later calls get the loaded instance.
            if (info is OneToManyCollection.LiteDataDrivenInfo)
            {
                Cursor.Current = Cursors.WaitCursor;
                IDataDrivenInfo temp = EntityUtil.Instance.Session.FindByPrimaryKey(info.ModelId, info.ID);
                view.Update(info, temp);
                info = temp;
                Cursor.Current = Cursors.Default;
            }
            return info;
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Column preferences are saved under the same parent model, attribute and model that
            // View.Initialize received, and only after OnLoad has run.
            if (loaded)
            {
                view.SavePreferences(ParentInfo == null ? null : ParentInfo.Model, Attribute, DDMdlCache.Instance.GetModel(model));
            }

            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Designer Code
        /// <summary>
        /// The list view is created in code and not by the designer: it is docked to fill fillPanel
        /// and assigned to view. The buttons' starting positions, 25px apart from Y 6, are what
        /// Initialise rearranges.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.valuePanel = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.deleteButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.lookupButton = new System.Windows.Forms.Button();
            this.selectButton = new System.Windows.Forms.Button();
            this.valuePanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ddLabel
            // 
            this.ddLabel.Location = new System.Drawing.Point(3, 2);
            this.ddLabel.Name = "ddLabel";
            this.ddLabel.Size = new System.Drawing.Size(100, 20);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "This is the Label";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fillPanel
            // 

            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(457, 303);
            this.fillPanel.TabIndex = 4;
            this.fillPanel.Padding = new System.Windows.Forms.Padding(0,0,0,6);
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.deleteButton);
            this.rightPanel.Controls.Add(this.openButton);
            this.rightPanel.Controls.Add(this.addButton);
            this.rightPanel.Controls.Add(this.lookupButton);
            this.rightPanel.Controls.Add(this.selectButton);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(457, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(59, 303);
            this.rightPanel.TabIndex = 3;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(6, 6);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(50, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "New";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.OnAddClicked);
            // 
            // lookupButton
            // 
            this.lookupButton.Location = new System.Drawing.Point(6, 31);
            this.lookupButton.Name = "lookupButton";
            this.lookupButton.Size = new System.Drawing.Size(50, 23);
            this.lookupButton.TabIndex = 1;
            this.lookupButton.Text = "Find";
            this.lookupButton.UseVisualStyleBackColor = true;
            this.lookupButton.Click += new System.EventHandler(this.OnLookupClicked);
            // 
            // selectButton
            // 
            this.selectButton.Location = new System.Drawing.Point(6, 56);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(50, 23);
            this.selectButton.TabIndex = 1;
            this.selectButton.Text = "Select";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.OnSelectClicked);
            // 
            // openButton
            // 
            this.openButton.Enabled = false;
            this.openButton.Location = new System.Drawing.Point(6, 81);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(50, 23);
            this.openButton.TabIndex = 2;
            this.openButton.Text = "Open";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.OnOpenClicked);
            // 
            // deleteButton
            // 
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point(6, 106);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(50, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.OnDeleteClicked);
            // 
            // valuePanel
            //

            this.valuePanel.Controls.Add(this.fillPanel);
            this.valuePanel.Controls.Add(this.rightPanel);
            this.valuePanel.Name = "valuePanel";
            this.valuePanel.TabIndex = 1;
            this.valuePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.valuePanel.Location = new System.Drawing.Point(93, 4);
            this.valuePanel.Size = new System.Drawing.Size(414, 120);
            this.valuePanel.MinimumSize = new System.Drawing.Size(100, 120);

            OneToManyListView lv = new OneToManyListView();
            lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Controls.Add(lv);
            this.view = lv;


            // 
            // OneToManyListViewTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valuePanel);
            this.Controls.Add(this.ddLabel);
            this.Name = "OneToManyListViewTypeRenderer";
            this.Size = new System.Drawing.Size(50, 120);
            this.valuePanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false); 
            this.PerformLayout();
        }
        #endregion
    }
}
