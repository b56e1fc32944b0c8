/*
 * Shows, in a three-column list, where a chosen entity is involved, and offers open, delete or
 * merge commands on the rows. The caller passes each selected entity to OnEntitySelectedAsync. The
 * lookup runs on a worker task, and the result goes through the Involvement setter, which refills
 * the rows and tells ResultsChanged. For a lookup, ResultsChanged is raised twice: first with
 * loading text, then with the involvements found. The current field ties each result to the latest
 * selection, so a slow lookup cannot overwrite a newer one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// Lists the involvements of the entity selected in the directory search: where the entity
    /// stands, as what, and lets the user open, merge or delete them. A conflict check only opens.
    /// </summary>
    public class EntityInvolvementControl : UserControl
    {
        /// <summary>
        /// The field target marks the event's backing delegate field, so subscribers are not
        /// serialized with the control.
        /// </summary>
        [field: NonSerialized]
        public event EntityKeyDownEventHandler SelectedEntityKeyDown;

        [field: NonSerialized]
        public event EventHandler ResultsChanged;

        private readonly bool isConflictCheck;
        private readonly ListView listView = new ListView();
        private List<EntityInvolvement> involvement = new List<EntityInvolvement>();

        public EntityInvolvementControl(bool isConflictCheck)
        {
            this.isConflictCheck = isConflictCheck;

            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Involved As", 150);
            listView.Columns.Add("Type", 120);
            listView.ContextMenu = new ContextMenu();
            listView.ContextMenu.Popup += OnContextPopup;
            // A double click opens only when exactly one row is selected.
            listView.DoubleClick += (sender, e) => { if (SelectedInvolvements.Count == 1) new OpenInvolvementMenuCommand(SelectedInvolvements[0]).PerformClick(); };
            // Key presses are passed on with this control as sender.
            listView.KeyDown += (sender, e) => { if (SelectedEntityKeyDown != null) SelectedEntityKeyDown(this, e); };
            Controls.Add(listView);
        }

        /// <summary>
        /// The involvements shown; setting them refills the list and tells ResultsChanged.
        /// </summary>
        public List<EntityInvolvement> Involvement
        {
            get { return involvement; }
            set
            {
                // Null becomes an empty list, so the getter never returns null.
                involvement = value ?? new List<EntityInvolvement>();
                listView.BeginUpdate();
                listView.Items.Clear();
                foreach (EntityInvolvement item in involvement)
                {
                    // Cells follow the columns: DisplayName under Name, Decorator under Involved
                    // As, ContextType under Type. The Tag lets SelectedInvolvements map rows back
                    // to items.
                    ListViewItem row = new ListViewItem(new string[] { item.DisplayName, item.Decorator, item.ContextType });
                    row.Tag = item;
                    listView.Items.Add(row);
                }
                listView.EndUpdate();

                if (ResultsChanged != null)
                {
                    ResultsChanged(this, new EntityInvolvementControlEventArgs { Involvements = involvement });
                }
            }
        }

        public List<EntityInvolvement> SelectedInvolvements
        {
            get
            {
                List<EntityInvolvement> selected = new List<EntityInvolvement>();
                foreach (ListViewItem row in listView.SelectedItems)
                {
                    selected.Add((EntityInvolvement)row.Tag);
                }
                return selected;
            }
        }

        /// <summary>
        /// An entity clicked in the results: its involvements are read from the server off the
        /// window's thread and shown when they arrive, unless another entity was clicked meanwhile.
        /// </summary>
        public async void OnEntitySelectedAsync(object sender, IDataDrivenEntityInfoDescriptor entityInfo)
        {
            // Recorded before awaiting so that a later selection replaces it, and the check after
            // the await drops a stale result. Clicking A and then B, with A's lookup finishing
            // last, shows only B's involvements.
            current = entityInfo;
            if (entityInfo == null)
            {
                // Null clears the list at once. It also keeps any pending lookup from showing,
                // since current no longer matches that lookup.
                Involvement = new List<EntityInvolvement>();
                return;
            }

            if (ResultsChanged != null)
            {
                ResultsChanged(this, new EntityInvolvementControlEventArgs { Text = "Loading Involvements..." });
            }
            // The lookup runs on a pool thread, and await resumes on the window's thread, so the
            // setter below may touch the list.
            List<EntityInvolvement> found = await System.Threading.Tasks.Task.Run(() => EntityUtil.Instance.FindEntityInvolvement(entityInfo));
            // A reference comparison: selecting the same descriptor object again counts as the
            // same request.
            if (current == entityInfo)
            {
                Involvement = found;
            }
        }

        private IDataDrivenEntityInfoDescriptor current;

        public void SaveLayout()
        {
        }

        private void OnContextPopup(object sender, EventArgs e)
        {
            // The menu is rebuilt on each popup from the rows selected at that moment. In a
            // conflict check only Open appears, for one row. Otherwise several rows give Merge,
            // and no selection gives an empty menu.
            listView.ContextMenu.MenuItems.Clear();
            List<EntityInvolvement> selected = SelectedInvolvements;
            if (selected.Count == 1)
            {
                listView.ContextMenu.MenuItems.Add(new OpenInvolvementMenuCommand(selected[0]));
                if (!isConflictCheck)
                {
                    // Delete gets the whole shown list as well as the row.
                    listView.ContextMenu.MenuItems.Add(new DeleteInvolvementMenuCommand(selected[0], involvement));
                }
            }
            else if (selected.Count > 1 && !isConflictCheck)
            {
                listView.ContextMenu.MenuItems.Add(new MergeInvolvementMenuCommand(this, selected));
            }
        }
    }
}
