/*
 * Base grid view for a data-driven model whose name a subclass supplies through ModelName. The
 * constructor loads that model from the model cache, keeps only the attributes fit for display,
 * and wires double-click to open the editor of the selected record. Record changes wait in three
 * dictionaries, for adds, updates and removes, each keyed by an int that sets their order.
 * RunBacklog is called from OnPaint, OnGotFocus and the grid control handlers. It takes the
 * pending batch and applies it in key order through AddRisk, UpdateRisk and RemoveRisk, which each
 * wrap one record in a list for the base view's methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using IxmeVex.AML.Jalravel.Interface;


namespace IxmeVex.AML.Jalravel.Client
{
    public abstract class AAMLGridView : CMS.Ui.DataDriven.Forms.DataDrivenGridView
    {
        private Action<KeyEventArgs> keyDownHandler;
        private DateTime keyDownLastWrite = DateTimeUtil.MIN_VALUE;
        private StringBuilder keyDownBuilder;
        private RiskEventSink eventSink;
        private int timestamp;
        private CMS.Business.User.IUserInfo currentUser;
        private CMS.Business.DataDriven.IDataDrivenModel _ddModel;
        private bool filter;
        private List<string> visibleAttributes = new List<string>();
        /// <summary>
        /// Starts at the time of construction; CurrentStartDate falls back to the current time only
        /// when this holds the date of DateTimeUtil.MIN_VALUE.
        /// </summary>
        private DateTime currentStartDate = DateTime.Now;
        private System.ComponentModel.IContainer components;

        protected Size _formSize = new Size(636, 450);

        #region delegates

        // thread safe methods as props dvl mgmt
        private delegate void ThreadSafeMethod(object obj);

        private delegate bool ThreadSafeReturnMethod(object obj);

        // added records
        private Dictionary<int, IDataDrivenInfo> adds = new Dictionary<int, IDataDrivenInfo>();

        // updated records
        private Dictionary<int, IDataDrivenInfo> updates = new Dictionary<int, IDataDrivenInfo>();

        // deleted records
        private Dictionary<int, IDataDrivenInfo> removes = new Dictionary<int, IDataDrivenInfo>();

        #endregion


        /// <summary>
        /// Any exception while building the model or columns is logged and swallowed, so the view
        /// is still created, with Model left null or the columns unset.
        /// </summary>
        public AAMLGridView()
        {
            try
            {
                InitializeComponent();

                // ModelName is virtual and is read here, in the base constructor, so an override
                // runs before the subclass's own constructor body and must not rely on fields that
                // body sets.
                _ddModel = DDMdlCache.Instance.GetModel(this.ModelName);

                List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();

                // Role names of attributes that are kept even when they are not summary display
                // attributes.
                List<string> restrictedAttributes = new List<string>()
                    {
                        KnownDocumentAttributeRoles.NAME,
                        KnownDocumentAttributeRoles.CREATED,
                        KnownDocumentAttributeRoles.MODIFIED
                    };

                foreach (IDataDrivenAttributeModel attribute in Model.AttributeModels)
                {
                    // An attribute qualifies only if it has a group and a UI control with a class
                    // name, and then only if EntityUtil matches it against the roles above or
                    // marks it as a summary display.
                    if (!string.IsNullOrEmpty(attribute.AttributeGroup) && attribute.UiControl != null && !string.IsNullOrEmpty(attribute.UiControl.ClassName))
                    {
                        // Only add instance attribute
                        if (EntityUtil.IsAttribute(restrictedAttributes, attribute, false) || EntityUtil.IsSummaryDisplay(attribute))
                        {
                            attributes.Add(attribute);
                        }
                    }
                }
                // modelColumns is emptied before AttributeModels receives the filtered list.
                this.modelColumns.Clear();

                this.AttributeModels = attributes;

                this.DoubleClick += AAMLGridView_DoubleClick;
            }
            catch (Exception er)
            {
                CMSLogger.Logger.Error(er);
            }
        }

        private void AAMLGridView_DoubleClick(object sender, EventArgs e)
        {
            // Passes null to EditSelectedDataDrivenInfos, the same call ShowEditor makes.
            EditSelectedDataDrivenInfos(null);
        }


        #region Events


        void DataDrivenGridControl_GotFocus(object sender, EventArgs e)
        {
            this.RunBacklog();
        }

        void DataDrivenGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            this.RunBacklog();
        }

        void DataDrivenGridControl_MouseEnter(object sender, EventArgs e)
        {
            this.RunBacklog();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.RunBacklog();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.RunBacklog();
        }

        /// <summary>
        /// Drains the pending changes and applies them to the grid. Example: updates {3: record 7,
        /// 5: record 7, 4: record 9} reduce to {5: record 7, 4: record 9}; with adds {1: record
        /// 12}, the keys run 1, 4, 5, so record 12 is added before either update.
        /// </summary>
        private void RunBacklog()
        {
            Dictionary<int, IDataDrivenInfo> localAdds = null;
            Dictionary<int, IDataDrivenInfo> localUpdates = null;
            Dictionary<int, IDataDrivenInfo> localRemoves = null;

            // The three dictionaries are swapped for empty ones inside the lock, so any writer
            // using the same lock fills the new ones while this batch is processed outside it.
            lock (this.adds)
            {
                localAdds = this.adds;
                localUpdates = this.updates;
                localRemoves = this.removes;

                this.adds = new Dictionary<int, IDataDrivenInfo>();
                this.updates = new Dictionary<int, IDataDrivenInfo>();
                this.removes = new Dictionary<int, IDataDrivenInfo>();
            }

            // Get unique updates to be the last one
            Dictionary<int, List<int>> iks = new Dictionary<int, List<int>>();
            // Groups the update keys by record ID.
            foreach (int uk in localUpdates.Keys)
            {
                if (!iks.ContainsKey(localUpdates[uk].ID))
                {
                    iks[localUpdates[uk].ID] = new List<int>();
                }
                iks[localUpdates[uk].ID].Add(uk);
            }
            Dictionary<int, IDataDrivenInfo> unique = new Dictionary<int, IDataDrivenInfo>();
            // For each record ID, only the entry with the highest key survives, because the keys
            // are sorted ascending and the last one is taken.
            foreach (int ik in iks.Keys)
            {
                List<int> tks = iks[ik];
                tks.Sort();
                unique[tks[tks.Count - 1]] = localUpdates[tks[tks.Count - 1]];
            }
            localUpdates = unique;

            // Check if needed
            if (localAdds.Count == 0 && localUpdates.Count == 0 && localRemoves.Count == 0)
            {
                return;
            }

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // Merge the dictionaries based on the keys
                Dictionary<int, IDataDrivenInfo> toProcess = new Dictionary<int, IDataDrivenInfo>();
                List<Dictionary<int, IDataDrivenInfo>> jobs = new List<Dictionary<int, IDataDrivenInfo>>();
                jobs.Add(localAdds);
                jobs.Add(localUpdates);
                jobs.Add(localRemoves);
                // When a key appears in more than one dictionary, toProcess keeps the entry from
                // the later one in the order adds, updates, removes, and that entry goes to every
                // matching call.
                foreach (Dictionary<int, IDataDrivenInfo> job in jobs)
                {
                    foreach (int i in job.Keys)
                    {
                        toProcess[i] = job[i];
                    }
                }

                // Process in order
                List<int> order = new List<int>(toProcess.Keys);
                order.Sort();
                for (int j = 0; j < order.Count; j++)
                {
                    var i = order[j];
                    // A key present in several dictionaries triggers each matching call in the
                    // order add, update, remove.
                    if (localAdds.ContainsKey(i))
                    {
                        this.AddRisk(toProcess[i]);
                    }

                    if (localUpdates.ContainsKey(i))
                    {
                        this.UpdateRisk(toProcess[i]);
                    }

                    if (localRemoves.ContainsKey(i))
                    {
                        this.RemoveRisk(toProcess[i]);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                // Runs even when a step throws, so the cursor is left at the default.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private CMS.Ui.MenuCommands.CMSMenuCommand[] ContextMenuCommands
        {
            get
            {
                var infos = this.SelectedDataDrivenInfos.Select(ddi => ddi);
                var edrCommands = infos.ToList();

                var programmable = new ArrayList();
                var count = edrCommands.Count;


                return (CMS.Ui.MenuCommands.CMSMenuCommand[])programmable.ToArray(typeof(CMS.Ui.MenuCommands.CMSMenuCommand));
            }
        }


        #endregion

        #region public Methods

        /// <summary>
        /// Wraps the record in a one-item list for AddDataDrivenInfos and returns that result.
        /// </summary>
        public bool AddRisk(CMS.Business.DataDriven.IDataDrivenInfo riskInfo)
        {
            return this.AddDataDrivenInfos(new List<IDataDrivenInfo>() { riskInfo });
        }
        /// <summary>
        /// Returns false as soon as UpdateDataDrivenInfos reports failure, and true otherwise.
        /// </summary>
        public bool UpdateRisk(CMS.Business.DataDriven.IDataDrivenInfo riskInfo)
        {
            Dictionary<int, IDataDrivenInfo> oldDes = new Dictionary<int, IDataDrivenInfo>();
            foreach (var i in this.DataDrivenInfos)
            {
                if (i != null)
                {
                    oldDes[i.ID] = i;
                }

            }

            bool result = this.UpdateDataDrivenInfos(new List<IDataDrivenInfo>() { riskInfo });
            if (result == false)
            {
                return false;
            }

            var infos = this.SelectedDataDrivenInfos;

            return true;
        }

        /// <summary>
        /// Wraps the record in a one-item list for RemoveDataDrivenInfos and returns that result.
        /// </summary>
        public bool RemoveRisk(CMS.Business.DataDriven.IDataDrivenInfo riskInfo)
        {
            return this.RemoveDataDrivenInfos(new List<IDataDrivenInfo>() { riskInfo });
        }
        #endregion


        #region Properties
        /// <summary>
        /// Opens the editor of the selected record, as a double-click on the grid does.
        /// </summary>
        public virtual void ShowEditor()
        {
            EditSelectedDataDrivenInfos(null);
        }

        /// <summary>
        /// Name the constructor uses to look up the model; subclasses override it, and the base
        /// value is null.
        /// </summary>
        public virtual string ModelName
        {
            get
            {
                return null;
            }
        }

        public CMS.Business.DataDriven.IDataDrivenModel Model
        {
            get { return _ddModel; }
        }

        /// <summary>
        /// Falls back to UserInfo.EmptyUser until a non-null user is set.
        /// </summary>
        public CMS.Business.User.IUserInfo CurrentUser
        {
            get
            {
                if (this.currentUser != null)
                {
                    return this.currentUser;
                }

                IUserInfo user = UserInfo.EmptyUser;
                return user;
            }
            set { this.currentUser = value; }
        }

        /// <summary>
        /// Resolved anew on each access; the as cast yields null when the resolved object does not
        /// implement IAMLMgmtSession.
        /// </summary>
        protected IAMLMgmtSession AMLMgmtSession
        {
            get
            {
                return SessionResolver.Resolve(typeof(IAMLMgmtSession), "AMLMgmtSession") as IAMLMgmtSession;
            }
        }

        /// <summary>
        /// Only the date part is compared, so a stored value at any time on the MIN_VALUE day
        /// returns the current time instead.
        /// </summary>
        public DateTime CurrentStartDate
        {
            get
            {
                if (this.currentStartDate.Date == DateTimeUtil.MIN_VALUE.Date)
                {
                    return DateTime.Now;
                }

                return this.currentStartDate;
            }
            set
            {
                this.currentStartDate = value;
            }
        }
        #endregion

        /// <summary>
        /// Releases the container created in InitializeComponent before the base view disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container that Dispose releases and sets font-based auto scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
