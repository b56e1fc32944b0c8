/*
 * Lets users pick a matter in a grid column, a button edit or a search lookup. With a keyword it
 * searches in-progress matters, and with no keyword it offers recently used matters. FindItems and
 * GetTotalCount feed a shared selector list, which CreateItemListView and
 * CreateSearchLookUpEditView create lazily and drop when it is disposed. OnParseEditValue turns
 * typed text into a value: one hit becomes the value, several open the popup, and none raises a
 * FormatException. Chosen matters are reloaded in full by ID, and an optional filter drops matters
 * whose time entry restriction check throws, caching each verdict by matter ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;


using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using ItemSelector = LANBEREX.SmartClient.Infrastructure.Library.UI.ItemSelector<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter>;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class MatterSelector : ItemSelector
    {
        /// <summary>
        /// Only the GridColumn constructor sets this. ShowMessages writes warnings to this column
        /// through its view.
        /// </summary>
        private GridColumn gridColumn = null;
        private ColumnView columnView = null;
        private EditorButton statusGlyph = null;
        private MatterListView selectorView = null;
        private ButtonEdit buttonEdit;
        private AsyncTaskQueue taskQueue = new AsyncTaskQueue();
        /// <summary>
        /// Maps a matter ID to whether its time entry restriction check threw.
        /// FilterRestrictedMatters fills it, and only ClearCache empties it.
        /// </summary>
        private Dictionary<long, bool> matterIsRestrictedCache = new Dictionary<long, bool>();

        public MatterSelector()
        { }

        public MatterSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        { }

        public MatterSelector(SearchLookUpEdit lookUpEdit)
            : base(lookUpEdit)
        { }

        public MatterSelector(RepositoryItemSearchLookUpEdit lookUpEdit)
            : base(lookUpEdit)
        { }

        /// <summary>
        /// Requires the column to already have a ColumnEdit, or throws ApplicationException, and
        /// keeps the column's view for marking errors.
        /// </summary>
        public MatterSelector(GridColumn gridColumn) : base(gridColumn)
        {
            this.gridColumn = gridColumn;

            if (this.gridColumn.ColumnEdit == null)
                throw new ApplicationException("Associate a Column Editor to the grid column.");

            this.columnView = gridColumn.View;
        }

        public MatterSelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
            this.buttonEdit = buttonEdit;
        }

        /// <summary>
        /// When true, FindItems drops matters that fail the time entry restriction check.
        /// </summary>
        public bool HideMattersWithTimeEntryRestrictions
        {
            get;
            set;
        }

        /// <summary>
        /// Makes the next filtered search check every matter against the server again.
        /// </summary>
        public void ClearCache()
        {
            this.matterIsRestrictedCache.Clear();
        }

        /// <summary>
        /// Creates the list view once and reuses it. The Disposed handler clears the field, so the
        /// next call builds a new view. Default data loading is turned off on this path only.
        /// </summary>
        protected override IItemListView CreateItemListView()

        {
            if (this.selectorView == null)
            {
                this.selectorView = WorkItem.SmartParts.AddNew<MatterListView>();
                this.selectorView.LoadDefaultData = false;
                this.selectorView.Disposed += (s, e) =>
                    {
                        this.selectorView = null;
                    };
                this.selectorView.Size = new System.Drawing.Size(250, 250);
            }

            return this.selectorView;
        }

        protected override string ItemSelectorTitle
        {
            get
            {
                return "Select Matter";
            }
        }

        /// <summary>
        /// Shares the lazily created view with CreateItemListView and returns its grid. Here
        /// LoadDefaultData is left as the view sets it.
        /// </summary>
        protected override GridView CreateSearchLookUpEditView()
        {
            if (this.selectorView == null)
            {
                this.selectorView = WorkItem.SmartParts.AddNew<MatterListView>();
                this.selectorView.Disposed += (s, e) =>
                    {
                        this.selectorView = null;
                    };
                this.selectorView.Size = new System.Drawing.Size(250, 250);
            }

            return this.selectorView.SelectorGridView;
        }

        /// <summary>
        /// A non-null keyword, even an empty one, queries in-progress matters for the requested
        /// page. A null keyword returns recently used matters, with no paging or status filter.
        /// Each result is translated to a Matter and wrapped in a FormattedMatter, and ToArray runs
        /// the whole query here, including any restriction filtering.
        /// </summary>
        protected override FormattedMatter[] FindItems(string keyword, int pageIndex, int pageSize)
        {
            IEnumerable<FormattedMatter> matters;

            if (keyword != null)
            {

                MatterSearchCriteria matterSearchCriteria = new MatterSearchCriteria();
                matterSearchCriteria.Keywords = keyword;
                matterSearchCriteria.MatterStatuses = new MatterStatusType[] { MatterStatusType.InProgress };

                matters = from a in this.BusinessCoreService.FindMattersByCriteriaSet(matterSearchCriteria, new PageInfo(pageIndex, pageSize))
                          .Results
                          select new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(a));
            }
            else
            {
                matters = from ma in this.SmartClientService.FindRecentlyUsed<MatterSimpleAggregate>()
                          select new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(ma));
            }

            if (this.HideMattersWithTimeEntryRestrictions)
            {
                matters = this.FilterRestrictedMatters(matters);
            }

            return matters.ToArray();

        }

        /// <summary>
        /// Keeps the matters whose check passes. A cached verdict skips the server. Otherwise
        /// FireTimeEntryCreationRestrictionCheck is called, and any exception marks the matter
        /// restricted. For example, with IDs 7 and 9 and 7 cached as restricted, 7 is dropped
        /// without a call, and 9 is checked and kept if no exception is thrown.
        /// </summary>
        private IEnumerable<FormattedMatter> FilterRestrictedMatters(IEnumerable<FormattedMatter> matters)
		{
            List<FormattedMatter> cleanMatters = new List<FormattedMatter>();

            foreach (FormattedMatter fm in matters)
            {
                // Validation against the server for each matter is time consuming,
                // so the validation results are cached.
                  if(this.matterIsRestrictedCache.Keys.Contains(fm.MatterID))
                  {
                      if(!this.matterIsRestrictedCache[fm.MatterID])
                      {
                          cleanMatters.Add(fm);
                      }
                  }
                  else
                  {
                      try
                      {
                          this.AccountingService.FireTimeEntryCreationRestrictionCheck(fm.MatterID);
                          cleanMatters.Add(fm);
                          this.matterIsRestrictedCache[fm.MatterID] = false;
                      }
                      catch {this.matterIsRestrictedCache[fm.MatterID] = true;}
                  }
             }

            return cleanMatters;
        }

        /// <summary>
        /// Identifies items by matter ID.
        /// </summary>
        public override object GetKey(FormattedMatter item)
        {
            return item.MatterID;
        }

        /// <summary>
        /// Mirrors FindItems. With a keyword it fetches a one-item page only to read TotalCount.
        /// Otherwise it counts recently used matters, or returns 0 without the service. The
        /// restriction filter is not applied to this count.
        /// </summary>
        protected override int GetTotalCount(string keyword)
        {
            if (keyword != null)
                return this.BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria()
                {
                    Keywords = keyword,
                    MatterStatuses = new MatterStatusType[] { MatterStatusType.InProgress }
                }, new PageInfo(1, 1)).Results.TotalCount;
            else
                return SmartClientService == null ? 0 : SmartClientService.FindRecentlyUsed<MatterSimpleAggregate>().Count;
        }

        /// <summary>
        /// Lets the base conversion run first. If the base did not handle the value, a non-null
        /// FormattedMatter is replaced by the full matter. If it did, the result must still be a
        /// FormattedMatter, or ArgumentException is thrown.
        /// </summary>
        protected override void OnConvertSelectedItem(ConvertItemEventArgs e)
        {
            base.OnConvertSelectedItem(e);

            if (!e.Handled)
            {
                if (e.Value != null)
                    e.Value = this.GetFullMatter((FormattedMatter)e.Value);
                e.Handled = true;
            }
            else
            {
                if (!(e.Value is FormattedMatter))
                    throw new ArgumentException("Expecting a conversion to an type that is assignable to FormattedMatter");
            }
        }

        /// <summary>
        /// Null commits pass straight through. Any other item is cast to FormattedMatter, so a
        /// different type throws InvalidCastException.
        /// </summary>
        protected override void OnItemSelectionCommitted(object selectedItem)
        {
            if (selectedItem == null)
            {
                base.OnItemSelectionCommitted(null);
                return;
            }

            var value = (FormattedMatter)selectedItem;
            base.OnItemSelectionCommitted(value);
        }

        #region Controller to glyph (Notification)

        /// <summary>
        /// Marks the grid column with a warning that lists the matter's notifications.
        /// </summary>
        private void ShowMessages(FormattedMatter matter)
        {
            // Only button edit columns get the warning. A null matter leaves the existing errors
            // unchanged.
            if (!(this.gridColumn.ColumnEdit is RepositoryItemButtonEdit))
                return;

            if (matter == null)
                return;

            var args = new MatterStatusQueriedEventArgs(matter);

            // Copies each notification message into args. For example, messages "A" and "B" become
            // the warning text "A; B".
            matter.MatterNotifications.Select(mn => mn.Message).ForEach(msg => args.Messages.Add(msg));

            if (args.Messages.Count > 0)
            {
                this.columnView.SetColumnError(this.gridColumn, String.Join("; ", args.Messages.ToArray()), ErrorType.Warning);
            }
            else
            {
                // With no messages, this clears every column error in the view, not just the
                // errors on this column.
                this.columnView.ClearColumnErrors();
            }
        }

        #region EditValue conversion
        /// <summary>
        /// Null and empty strings become a null value, and a FormattedMatter passes through
        /// unchanged. Values of any other non-string type are left unhandled.
        /// </summary>
        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }

            if (e.Value is FormattedMatter)
            {
                e.Handled = true;
                return;
            }

            if (e.Value is string)
            {
                if (String.IsNullOrEmpty(e.Value as string))
                {
                    e.Value = null;
                    e.Handled = true;
                    return;
                }

                // Matches the text as keywords against in-progress matters only, returning up to
                // 200 results.
                MatterSearchCriteria criteria = new MatterSearchCriteria()
                {
                    MatterStatuses = new MatterStatusType[] { MatterStatusType.InProgress },
                    Keywords = e.Value as string
                };

                PagedList<FormattedMatter> matters;
                // Any service failure is reported as a FormatException, and the original exception
                // is not kept.
                try
                {
                    matters = this.BusinessCoreClientService.FindMattersByCriteriaSet(criteria, new PageInfo(0, 200));

                }
                catch
                {
                    throw new FormatException("Cannot find a matter with the given search criteria.");
                }

                // A single hit goes through OnConvertSelectedItem, so the value becomes the full
                // server copy of the matter.
                if (matters != null && matters.Count == 1)
                {
                    var args = new ConvertItemEventArgs(matters[0]);
                    this.OnConvertSelectedItem(args);
                    e.Value = args.Value;
                    e.Handled = true;
                }
                else
                {
                    if (matters.Count > 0)
                    {
                        // Mimic an user action for pop-up
                        this.Show();

                        // Fills the shared selector view with every hit after Show, then throws,
                        // so parsing still fails until the user picks one.
                        this.selectorView.UpdateView(matters, criteria);

                        this.selectorView.Focus();
                        throw new FormatException("Found multiple matters matching the given search criteria.");
                    }
                    else
                        throw new FormatException("Cannot find a matter with the given search criteria.");
                }
            }
        }

        /// <summary>
        /// Formats only FormattedMatter values, and only through the base when nothing has handled
        /// them yet.
        /// </summary>
        protected override void OnFormatEditValue(ConvertEditValueEventArgs e)
        {
            if (!(e.Value is FormattedMatter))
                return;

            //Set handled flag if not handled by base
            if (!e.Handled)
                base.OnFormatEditValue(e);
        }
        #endregion

        #endregion


        /// <summary>
        /// Replaces the given matter with a fresh copy loaded by its ID, discarding the other data
        /// on the argument.
        /// </summary>
        private FormattedMatter GetFullMatter(FormattedMatter matter)
        {
            matter = this.BusinessCoreClientService.GetMatterByID(matter.MatterID);
            return matter;
        }

        #region Service Dependencies

        /// <summary>
        /// The CompositeUI container injects these service properties through ServiceDependency.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            get;
            set;
        }

        [ServiceDependency]
        public ISmartClientService SmartClientService
        {
            get;
            set;
        }
        #endregion
    }
}
