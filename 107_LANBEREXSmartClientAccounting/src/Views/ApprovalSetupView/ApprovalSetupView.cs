/*
 * Lets the user edit approval streams and their ordered steps in one master-detail grid, where
 * streams are the main rows, grouped by type, and their steps hang below through the "Steps"
 * relation. OnLoad builds one "Add Stream" menu item for each subject type that has an
 * IApprovableUIController in the root work item, fills the lookup lists, creates the assignee
 * selector and then asks the presenter to load streams. UpdateView receives the loaded tracking
 * list and resets the set of changed stream ids. Edits, added or deleted steps and drag-and-drop
 * reordering all mark a stream as changed. Commit validates changed and unsaved streams, saves
 * each one with its steps, and reloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain.Constants.Accounting;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Extensions;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.DragDrop;
using Task = System.Threading.Tasks.Task;


namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView
{
    [SmartPart]
    public partial class ApprovalSetupView : BaseView, IApprovalSetupView, IRibbonTabPageView
    {
        /// <summary>
        /// Set through the injected Presenter property before OnLoad runs; every service call and
        /// the work item are reached through it.
        /// </summary>
        private ApprovalSetupPresenter _presenter;
        /// <summary>
        /// Stays null until UpdateView runs, so handlers that add streams must check for null
        /// first.
        /// </summary>
        private DecoratedItemTrackingList<ApprovalStream, UIApprovalStream> _streams;
        /// <summary>
        /// Keyed by the controller's SubjectType, which is matched against a stream's StreamType to
        /// validate and edit conditions for that type.
        /// </summary>
        private Dictionary<string, IApprovableUIController> _uiControllers;
        /// <summary>
        /// Wraps securityEntityRepositoryItemButtonEdit; a committed pick is written into the
        /// focused step's Assignee cell.
        /// </summary>
        private SecurityEntitySelector securityEntitySelector;

        /// <summary>
        /// Ids of loaded streams changed since the last load or save. Streams never saved are not
        /// found here; Commit picks them up through ApprovalStreamID == 0.
        /// </summary>
        private HashSet<long> _modifiedFlows = new HashSet<long>();

        public ApprovalSetupView()
        {
            InitializeComponent();

            // The designer attaches drag-drop only to streamGridView. Step views are created at
            // runtime as detail views, so each one gets the behavior when registered and loses it
            // when removed.
            planGridControl.ViewRegistered += (o, e) =>
            {
                if (e.View.IsDetailView)
                {
                    behaviorManager.Attach<DragDropBehavior>(e.View);
                }
            };
            planGridControl.ViewRemoved += (o, e) =>
            {
                if (e.View.IsDetailView)
                {
                    behaviorManager.Detach<DragDropBehavior>(e.View);
                }
            };

            // These handlers cover both stream reordering and step reordering; DragDrop tells them
            // apart by the source view.
            var dragBehavior = behaviorManager.GetBehavior<DragDropBehavior>(streamGridView);
            dragBehavior.DragDrop += streamGridView_DragDrop;
            dragBehavior.DragOver += streamGridView_DragOver;
        }


        protected override void OnLoad(EventArgs e)
        {
            // In the designer no presenter is injected, so the rest of OnLoad would fail on a null
            // _presenter.
            if (DesignMode)
            {
                return;
            }

            base.OnLoad(e);

            _presenter.OnViewReady();
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(approvalsRibbonPage);

            var enumBindingList = EnumUtils.ToBindingList<ApprovalSubjectType, ApprovalSubjectTypeInfo>();

            var barId = 0;
            // ToLookup then First keeps one controller per SubjectType. If two controllers report
            // the same type, only the first is used, where ToDictionary alone would throw on the
            // duplicate key.
            this._uiControllers = WorkItem.RootWorkItem.Items.FindByType<IApprovableUIController>().ToLookup(c => c.SubjectType).ToDictionary(c => c.Key, c => c.First());

            // Only subject types whose Name has a controller are offered, both in the type lookup
            // and in the add menu.
            var tabList = enumBindingList.Where(i => _uiControllers.ContainsKey(i.Name)).ToList();
            subjectTypeBindingSource.DataSource = tabList;

            // barId starts at 0 and goes up by one per item. Each item's Name comes from the
            // type's InternalValue.
            foreach (var type in tabList)
            {
                var item = new BarButtonItem();
                item.Caption = type.DisplayName;
                item.Id = barId++;
                item.Name = type.InternalValue.ToString();
                // Each foreach iteration captures its own type variable, so every menu item adds a
                // stream of its own type.
                item.ItemClick += (sender, arg) =>
                {
                    if (_streams == null)
                    {
                        return;
                    }

                    // The new stream is not added to _modifiedFlows; Commit still saves it because
                    // its ID has not been assigned yet.
                    _streams.Add(new UIApprovalStream
                    {
                        Enabled = true,
                        StreamType = type.Name
                    });
                };

                this.addStreamPopupMenu.ItemLinks.Add(item);
            }



            var assigneeTypeList = EnumUtils.ToBindingList<ApprovalAssigneeType, ApprovalAssigneeTypeInfo>()
                .ToList();
            this.assigneeTypeBindingSource.DataSource = assigneeTypeList;

            // The button edit wrapped here is swapped in for Assignee cells by
            // stepGridView_CustomRowCellEditForEditing.
            securityEntitySelector = new SecurityEntitySelector(securityEntityRepositoryItemButtonEdit);
            securityEntitySelector.ItemSelectionCommitted += SecurityEntitySelector_ItemSelectionCommitted;

            _presenter.WorkItem.Items.Add(securityEntitySelector);

            // Called last so that the controllers, lookup lists and selector already exist when
            // the rows are bound.
            _presenter.LoadStreams();
        }

        public void UpdateView(DecoratedItemTrackingList<ApprovalStream, UIApprovalStream> result)
        {
            // A freshly loaded list starts with no pending changes.
            _modifiedFlows = new HashSet<long>();
            _streams = result;

            // Any entity change in the list marks its stream's id for the next Commit.
            _streams.EntityChanged += (s, e) =>
            {
                _modifiedFlows.Add(e.Entity.ApprovalStreamID);
            };

            streamBindingSource.DataSource = _streams;
            // The grid groups by StreamType (GroupCount = 1), so groups are expanded first, and
            // then the selected stream is expanded to show its steps.
            streamGridView.ExpandAllGroups();
            ExpandSelectedStream();
        }

        /// <summary>
        /// The CAB builder creates a new presenter for this view, and the setter links the
        /// presenter back to the view.
        /// </summary>
        [CreateNew]
        public ApprovalSetupPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        private void streamGridView_DragOver(object sender, DragOverEventArgs e)
        {
            DragOverGridEventArgs args = DragOverGridEventArgs.GetDragOverGridEventArgs(e);
            var target = args.Target as GridView;
            var source = args.Source as GridView;
            // Drops are allowed only inside the view the drag started in, so rows cannot move
            // between streams or between the stream and step levels.
            if (args.Action == DragDropActions.None || target != source)
                return;


            e.InsertType = args.InsertType;
            e.InsertIndicatorLocation = args.InsertIndicatorLocation;
            e.Action = args.Action;
            Cursor.Current = args.Cursor;
            // Copies the grid's insert position, indicator and cursor to the event, and marks it
            // handled so those values are used.
            args.Handled = true;
        }

        private void streamGridView_DragDrop(object sender, DragDropEventArgs e)
        {
            var sourceView = e.Source as GridView;
            DragDropGridEventArgs args = (DragDropGridEventArgs)e;
            var sourceGrid = args.Source as GridView;
            var targetGrid = args.Target as GridView;

            if (sourceGrid == null || targetGrid == null)
                return;

            // When both ends are the stream view, the top-level list is reordered and OrderIndex
            // is renumbered 0..n-1 to match the new list order.
            if (targetGrid == sourceGrid && sourceGrid == streamGridView)
            {
                DoGridViewDragDrop(args, _streams);

                for (int i = 0; i < _streams.Count; i++)
                {
                    _streams[i].OrderIndex = i;
                }

                return;
            }


            // Otherwise the drop is in a step view, and the Steps list of the stream current in
            // streamBindingSource is reordered.
            var target = (UIApprovalStream)streamBindingSource.Current;
            if (target == null) { return; }

            DoGridViewDragDrop(args, target.Steps);

            // Step OrderIndex is renumbered the same way, so it always matches list position.
            for (int i = 0; i < target.Steps.Count; i++)
            {
                target.Steps[i].OrderIndex = i;
            }
        }


        /// <summary>
        /// Moves the dragged items to the drop point in one pass. Example: [A,B,C,D,E], dragging B
        /// and D before E (index 4): two moved items lie above 4, so startIndex = 2; removing
        /// leaves [A,C,E]; inserting D then B at 2 gives [A,C,B,D,E].
        /// </summary>
        private static void DoGridViewDragDrop<T>(DragDropGridEventArgs e, IList<T> targetList)
        {
            var target = e.Target as GridView;
            var source = e.Source as GridView;

            if (e.Action == DragDropActions.None || target != source)
                return;

            // The drop point is taken from the current cursor position, converted into grid
            // coordinates.
            var pt = target.GridControl.PointToClient(Cursor.Position);
            var hitInfo = target.CalcHitInfo(pt);

            // The drag data holds the row handles of the dragged rows, which are turned into
            // data-source indices to find the items.
            var sourceRowHandles = e.GetData<int[]>();

            var targetRowHandle = hitInfo.RowHandle;
            int targetIndex = target.GetDataSourceRowIndex(targetRowHandle);

            List<T> moves = new List<T>();

            foreach (var sourceRowHandle in sourceRowHandles)
            {
                var index = source.GetDataSourceRowIndex(sourceRowHandle);
                var item = targetList[index];

                moves.Add(item);
            }

            int startIndex;
            switch (e.InsertType)
            {
                case InsertType.Before:
                    // Every moved item that sat above the target moves the target up by one once
                    // the items are removed, so those items are counted off.
                    startIndex = targetIndex - moves.Count(m => targetList.IndexOf(m) < targetIndex);

                    foreach (var moved in moves)
                    {
                        targetList.Remove(moved);
                    }

                    // Inserting in reverse order at a single index keeps the moved items in their
                    // original relative order.
                    for (int i = moves.Count - 1; i >= 0; i--)
                    {
                        var item = moves[i];

                        targetList.Insert(startIndex, item);
                    }
                    break;
                case InsertType.After:
                    // The row is dropped after the target, hence the +1. Items at or before the
                    // target, including the target itself if it was dragged, are subtracted.
                    // Example: dragging D (index 3) after A (index 0) gives startIndex 1 and
                    // [A,D,B,C,E].
                    startIndex = targetIndex + 1 - moves.Count(m => targetList.IndexOf(m) <= targetIndex);

                    foreach (var moved in moves)
                    {
                        targetList.Remove(moved);
                    }

                    for (int i = moves.Count - 1; i >= 0; i--)
                    {
                        var item = moves[i];

                        targetList.Insert(startIndex, item);
                    }
                    break;
                default:
                    // Any other insert type leaves the list as it is.
                    startIndex = -1;
                    break;
            }

            // Focuses and selects the row at startIndex, which is the first moved item after a
            // Before or After drop.
            var focusRowHandle = target.GetRowHandle(startIndex);
            target.FocusedRowHandle = focusRowHandle;
            target.SelectRow(target.FocusedRowHandle);
        }

        public BarCheckItem TabBarItem => null;

        /// <summary>
        /// The approval group is shown while this page is active and taken away in
        /// OnPageDeactivate; the two calls form a pair.
        /// </summary>
        public void OnPageActivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(approvalRibbonPageGroup);
        }

        public void OnPageDeactivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(approvalRibbonPageGroup);
        }

        public void OnPageLoad()
        {
        }

        /// <summary>
        /// Adds an empty step to the current stream and marks that stream changed, then expands it
        /// so the new row can be seen.
        /// </summary>
        private void addStepBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var stream = (UIApprovalStream)streamBindingSource.Current;
            if (stream == null)
            {
                return;
            }
            stream.Steps.Add(new UIApprovalStep());
            _modifiedFlows.Add(stream.ApprovalStreamID);
            this.ExpandSelectedStream();
        }

        private void ExpandSelectedStream()
        {
            // Expands only the selected master rows that are collapsed and have details to show.
            streamGridView.GetSelectedRows()
                .Where(row => streamGridView.GetMasterRowExpanded(row) == false
                    && streamGridView.CanExpandMasterRow(row))
                .ForEach((row) => streamGridView.ExpandMasterRow(row));
        }


        private void deleteStepBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The focused view may be the stream view. Because only UIApprovalStep rows count,
            // this button does nothing unless a step view has a selected step.
            var selectedGridView = (GridView)planGridControl.FocusedView;

            var selectedStep = selectedGridView?.GetSelectedRows()?
                .Where(handle => (selectedGridView.GetRow(handle) is UIApprovalStep))
                .Select(handle => (UIApprovalStep)selectedGridView.GetRow(handle))
                .FirstOrDefault();

            if (selectedStep == null)
            {
                return;
            }

            // Deletes every selected row in that view, but only the first step's stream is marked
            // as changed.
            selectedGridView.DeleteSelectedRows();
            _modifiedFlows.Add(selectedStep.ApprovalStreamID);
        }

        private void streamConditionRepositoryItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var stream = (UIApprovalStream)streamBindingSource.Current;
            // A condition can be edited only for a stream whose type has a controller, because the
            // controller drives the condition editor.
            if (stream == null || string.IsNullOrWhiteSpace(stream.StreamType) || !this._uiControllers.ContainsKey(stream.StreamType))
            {
                return;
            }
            
            // Each edit runs in a child work item that is disposed when the using block ends.
            using (var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>())
            {
                var view = workItem.SmartParts.AddNew<ApprovalFilterView>();
                view.SetCondition(this._uiControllers[stream.StreamType], stream.RawCondition, stream.Condition);

                var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());

                workItem.Workspaces["ModalWindows"].Show(
                    view,
                    new RibbonWindowSmartPartInfo
                    {
                        Title = "Condition Editor",
                        Modal = true,
                        MaximizeBox = false,
                        MinimizeBox = false,
                        Icon = icon
                    });

                // The window is shown modally, so the result is written back to the stream after
                // the editor closes.
                view.SetResultConditionString(stream);
            }
        }

        private void stepConditionRepositoryItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var stream = (UIApprovalStream)streamBindingSource.Current;
            if (stream == null || string.IsNullOrWhiteSpace(stream.StreamType) || !this._uiControllers.ContainsKey(stream.StreamType))
            {
                return;
            }

            // The step is read from the focused detail view, but the stream type, and with it the
            // controller, comes from the current stream.
            var selectedGridView = (GridView)planGridControl.FocusedView;
            var step = selectedGridView.GetSelectedRows()
                .Select(handle => (UIApprovalStep)selectedGridView.GetRow(handle))
                .FirstOrDefault();

            if (step == null)
            {
                return;
            }

            using (var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>())
            {
                var view = workItem.SmartParts.AddNew<ApprovalFilterView>();
                view.SetCondition(this._uiControllers[stream.StreamType], step.RawCondition, step.Condition);

                var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());

                workItem.Workspaces["ModalWindows"].Show(
                    view,
                    new RibbonWindowSmartPartInfo
                    {
                        Title = "Condition Editor",
                        Modal = true,
                        MaximizeBox = false,
                        MinimizeBox = false,
                        Icon = icon
                    });

                view.SetResultConditionString(step);
            }
        }

        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Commit();
        }

        private bool Commit()
        {
            // Closing the open editor pushes any pending cell value into the bound object before
            // it is validated.
            var focusedView = (GridView)planGridControl.FocusedView;
            focusedView?.CloseEditor();

            // The candidates are new streams (ID 0) and streams whose ids were recorded as
            // changed.
            var modifiedFlows = _streams.Where(f => f.ApprovalStreamID == 0 || _modifiedFlows.Contains(f.ApprovalStreamID)).ToArray();
            var errors = modifiedFlows
                .SelectMany(m =>
                {
                    if (ValidateFlow(m, out var validationErrors))
                    {
                        return new string[] { };
                    }

                    return validationErrors;
                })
                .ToArray();


            // Saving is all or nothing: if any candidate stream has an error, none of them are
            // saved.
            if (!errors.Any())
            {
                foreach (var m in modifiedFlows)
                {
                    _presenter.AccountingService.SaveApprovalStream(m.Inner, m.Steps.Select(s => s.Inner).ToArray());
                }

                // After saving, the change set is cleared and the data is reloaded, which gives
                // the new streams their ids.
                _modifiedFlows = new HashSet<long>();
                _presenter.LoadStreams();
            }
            else
            {
                // Lists each error on its own line, each starting with "* ".
                _presenter.MessageBoxService.Show(
                    "There are some validation errors, please address them before trying again." +
                    Environment.NewLine+string.Join(Environment.NewLine, errors.Select(e => "* "+e).ToArray()), 
                    "Validation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private bool ValidateFlow(UIApprovalStream stream, out IList<string> errors)
        {
            errors = new List<string>();

            // ValidateChildren runs once for each stream being checked.
            if (!ValidateChildren())
            {
                errors.Add("Some controls failed to validate");
            }

            var valid = stream.Validate();
            if (!valid)
            {
                errors.Add($"Stream \"{stream.Name}\" failed validation");
            }

            // Clears the stream's property errors before setting the new condition error on it.
            stream.ClearErrors();

            // A condition is checked only when it is not blank, and it is checked by the
            // controller for this stream's type.
            if (!string.IsNullOrWhiteSpace(stream.Condition) && !_uiControllers[stream.StreamType].ValidateCondition(stream.Condition, out var error))
            {
                stream.SetPropertyError("Condition", error);
                errors.Add(error);
            }


            foreach (var step in stream.Steps)
            {
                step.ClearErrors();

                if (!string.IsNullOrWhiteSpace(step.Condition) && !_uiControllers[stream.StreamType].ValidateCondition(step.Condition, out error))
                {
                    step.SetPropertyError("Condition", error);
                    errors.Add(error);
                }

                if (string.IsNullOrWhiteSpace(step.Name))
                {
                    var message = $"A step under the \"{stream.Name}\" stream is missing a name";
                    step.SetPropertyError(nameof(step.AssigneeSecurityEntity), message);
                    errors.Add(message);
                }

                // Only UserOrGroup steps require an assignee, and the check is whether AssigneeSID
                // has a value.
                if (step.AssigneeType == (short)ApprovalAssigneeType.UserOrGroup) {
                    if (!step.AssigneeSID.HasValue) {
                        var message = $"A step under the \"{stream.Name}\" stream is missing a required Assignee";
                        step.SetPropertyError(nameof(step.AssigneeSecurityEntity), message);
                        errors.Add(message);
                    }
                }
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// Asks the user to confirm first. Streams that were never saved are only removed from the
        /// list; saved ones are deleted through the service on a worker thread.
        /// </summary>
        private async void deleteStreamBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selected = (UIApprovalStream)streamBindingSource.Current;
            if (selected == null)
            {
                return;
            }

            if (DialogResult.No == _presenter.MessageBoxService.Show(
                    "Are you sure you want to delete this " + selected.StreamType + " Approval Stream?", "Approval Stream",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                return;
            }

            // The button stays disabled while the delete runs, so a second click cannot start
            // another delete; finally turns it back on.
            deleteStreamBarButtonItem.Enabled = false;
            try
            {
                if (selected.ApprovalStreamID != 0)
                {
                    await Task.Run(() =>
                    {
                        this._presenter.AccountingService.DeleteApprovalStream(selected.ApprovalStreamID);
                    });

                    // Dropping the id keeps Commit from trying to save a stream that has been
                    // deleted.
                    _modifiedFlows.Remove(selected.ApprovalStreamID);
                }

                streamBindingSource.Remove(selected);
            }
            finally
            {
                deleteStreamBarButtonItem.Enabled = true;
            }
        }

        private void SecurityEntitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // The selected item is written into the Assignee column of the focused row in the
            // focused view, and then the editor is shown again.
            UISecurityEntity model = (UISecurityEntity)e.SelectedItem;

            var gridView = (GridView)planGridControl.FocusedView;
            gridView.SetFocusedRowCellValue(colAssignee, model);
            gridView.ShowEditor();
        }

        private void stepGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            var selectedGridView = (GridView)planGridControl.FocusedView;
            var step = selectedGridView.GetSelectedRows()
                .Select(handle => (UIApprovalStep)selectedGridView.GetRow(handle))
                .FirstOrDefault();

            if (step == null)
            {
                return;
            }

            // The selector button editor is used only for Assignee cells of UserOrGroup steps;
            // other assignee types keep the column's default editor.
            if (e.Column?.Name == colAssignee.Name
                && step.AssigneeType == (short)ApprovalAssigneeType.UserOrGroup)
            {
                e.RepositoryItem = this.securityEntityRepositoryItemButtonEdit;
            }
        }
    }
}
