using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces
{
    /// <summary>
    /// Demand Add Placeholder Control
    /// Serves as a placeholder for a control that can be instantiated on demand.
    /// This is useful if you want to add a ribbon page category, but don't need everything
    /// to instantiate at first.
    /// </summary>
    [SmartPart]
    public class DemandAddPlaceholderControl : BaseView, IRibbonTabPageView
    {
        #region Constructor

        /// <summary>
        /// localize the type to instantiate, and throw an exception if 
        /// it is not a decendant of System.Windows.Forms.Control
        /// </summary>
        public DemandAddPlaceholderControl(System.Type typeToBuild)
        {
            // Both checks run here so a bad type fails when the placeholder is built, not later on
            // first Activate.
            if (!typeof(System.Windows.Forms.Control).IsAssignableFrom(typeToBuild))
            {
                throw new System.ArgumentException("Type specified must be a decendant of System.Windows.Forms.Control.", "typeToBuild");
            }

            // WorkItem.SmartParts.AddNew creates the control by type, so a type with only
            // parameterised constructors is turned away up front.
            if (typeToBuild.GetConstructor(System.Type.EmptyTypes) == null)
            {
                throw new System.ArgumentException("Type specified must have a parameterless constructor.", "typeToBuild");
            }

            this.typeToBuild = typeToBuild;
        }

        public DemandAddPlaceholderControl(Type typeToBuild, object paramObject) : this(typeToBuild) 
        {
            // The optional object is handed to the built control through its Tag, since the
            // control is created with no arguments.
            _paramObject = paramObject;
        }
        private System.Type typeToBuild;
        private System.Object _paramObject;
        #endregion

        #region Overrides

        /// <summary>
        /// The Activate method is what triggers the creation of the 
        /// actual control that this SmartPart represents as a placeholder.
        /// </summary>
        /// <returns></returns>
        public Control Activate()
        {
            // The real control is built once; later calls return the same instance, so Activate
            // may be called on every page switch.
            if (instance == null)
            {
                // Building through the WorkItem lets the new control get its service dependencies
                // and register as a smart part.
                instance = (Control)WorkItem.SmartParts.AddNew(typeToBuild);
                // A value set before the build no longer masks what a built BaseView reports.
                if (instance is BaseView)
                {
                    _hasChanges = null;
                }

                if (_paramObject != null)
                {
                    instance.Tag = _paramObject;
                }

                instance.Dock = System.Windows.Forms.DockStyle.Fill;
                instance.Visible = true;
                // Handlers run before the control joins Controls, so they can set it up while it
                // is still detached and invisible to layout.
                if (this.DemandActivated != null)
                {
                    this.DemandActivated(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<Control>(instance));
                }
                Controls.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// hook the hasChanges property to return whatever the instance says.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // An explicit set that could not be passed on to a built BaseView wins over
                // whatever the built control reports.
                if (_hasChanges.HasValue)
                {
                    return _hasChanges.Value;
                }
                else if (instance == null)
                {
                    // Before Activate nothing has been built, so there can be no unsaved edits.
                    return false;
                }
                else if (instance is BaseView)
                {
                    return ((BaseView)instance).HasChanges;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (instance is BaseView)
                {
                    ((BaseView)instance).HasChanges = value;
                    _hasChanges = null;
                }
                else
                {
                    _hasChanges = value;
                }
            }
        }

        #endregion

        #region IRibbonPageView Members

        /// <summary>
        /// The placeholder has no ribbon check item of its own.
        /// </summary>
        BarCheckItem IRibbonTabPageView.TabBarItem
        {
            get { return null; }
        }

        void IRibbonTabPageView.OnPageActivate()
        {
            // Ribbon page events are dropped until the control exists and are only forwarded if it
            // implements IRibbonTabPageView.
            if (instance != null && instance is IRibbonTabPageView)
            {
                ((IRibbonTabPageView)instance).OnPageActivate();
            }
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
            if (instance != null && instance is IRibbonTabPageView)
            {
                ((IRibbonTabPageView)instance).OnPageDeactivate();
            }
        }

        void IRibbonTabPageView.OnPageLoad()
        {
            if (instance != null && instance is IRibbonTabPageView)
            {
                ((IRibbonTabPageView)instance).OnPageLoad();
            }

        }

        #endregion

        #region Fields

        private System.Windows.Forms.Control instance;
        private System.Nullable<bool> _hasChanges = null;

        #endregion

        #region Events

        public delegate void DemandActivatedEventHandler(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<System.Windows.Forms.Control> e);
        public event DemandActivatedEventHandler DemandActivated;

        #endregion
    }
}
