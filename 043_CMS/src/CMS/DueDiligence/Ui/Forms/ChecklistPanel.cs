using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.DueDiligence.Shared;
using CMS.DueDiligence.Shared.DataTypes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace CMS.DueDiligence.Ui.Forms
{
    /// <summary>
    /// The AML panel's VOI checklist: the persons connected to the parent client (the due
    /// diligence session's VOI list), each with its role, VOI status, type and expiry and its PEP
    /// status; an entity in ExcludedIds shows as excluded. A mouse click on the grid is passed on
    /// as OnRowClick, with the grid view as sender.
    /// </summary>
    public class ChecklistPanel : UserControl, ISupportInitialize
    {
        public event MouseEventHandler OnRowClick;

        private readonly GridControl grid = new GridControl();
        private readonly GridView view = new GridView();
        private List<IEntityVoiInfo> rows = new List<IEntityVoiInfo>();
        private List<int> excludedIds = new List<int>();
        private int parentEntityID = -1;
        private IDataDrivenInfo clientPepInfo;

        public ChecklistPanel()
        {
            this.grid.Dock = DockStyle.Fill;
            this.grid.MainView = this.view;
            this.view.GridControl = this.grid;
            this.view.OptionsView.ShowGroupPanel = false;
            foreach (var field in new[] { "EntityName", "RoleName", "VoiStatus", "VoiType", "VoiExpires", "PepStatus", "Excluded" })
            {
                this.view.Columns.AddField(field).Visible = true;
            }
            this.view.MouseUp += (s, e) => this.OnRowClick?.Invoke(this.view, e);
            this.Controls.Add(this.grid);
        }

        /// <summary>
        /// The client whose connected persons are listed; setting it (to an id, not -1) loads them.
        /// </summary>
        public int ParentEntityID
        {
            get { return this.parentEntityID; }
            set
            {
                this.parentEntityID = value;
                this.clientPepInfo = null;
                if (value >= 0)
                {
                    this.RefreshGrid();
                }
            }
        }

        /// <summary>
        /// The ids of the entities left out of the VOI check (the AML info's own list).
        /// </summary>
        public List<int> ExcludedIds
        {
            get { return this.excludedIds; }
            set
            {
                this.excludedIds = value ?? new List<int>();
                this.ShowRows();
            }
        }

        /// <summary>
        /// Reads the VOI list of the parent client again and shows it.
        /// </summary>
        public void RefreshGrid()
        {
            if (this.parentEntityID < 0)
            {
                return;
            }
            try
            {
                var session = SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession;
                this.rows = session.GetVoiForClient(this.parentEntityID) ?? new List<IEntityVoiInfo>();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to read the VOI list", ex);
                this.rows = new List<IEntityVoiInfo>();
            }
            this.ShowRows();
        }

        /// <summary>
        /// Gives the client's row the PEP details just edited, so its PEP check shows them.
        /// </summary>
        public void UpdateClientPepCheck(IDataDrivenInfo pepInfo)
        {
            this.clientPepInfo = pepInfo;
            this.ShowRows();
        }

        private void ShowRows()
        {
            foreach (var row in this.rows)
            {
                row.Excluded = this.excludedIds.Contains(row.EntityID);
                if (this.clientPepInfo != null && row.EntityID == this.parentEntityID)
                {
                    row.PepInfo = this.clientPepInfo;
                }
            }
            this.grid.DataSource = this.rows.ToList();
            this.view.RefreshData();
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
