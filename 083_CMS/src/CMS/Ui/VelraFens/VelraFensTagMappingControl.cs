/*
 * Edits the tag mappings of one matter type at a time, chosen from a drop-down of "All Matters"
 * plus every case model's category and instance. Choosing a type loads its mappings from the
 * session once and keeps the bound list in editedMappings, so switching away and back keeps
 * unsaved edits. Save writes every cached list, then empties the cache and reloads the current
 * type from the session.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.VelraFens.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// The VelraFens options tab's editor: the tag mappings of one matter type (its category and
    /// instance, or "All Matters") as rows of a VelraFens tag and the CMS tag that fills it. Edits
    /// raise Dirty; Save writes every matter type edited since the last save.
    /// </summary>
    public class VelraFensTagMappingControl : UserControl
    {
        private const string All_Matters = "All Matters";

        public event EventHandler Dirty;

        private readonly IVelraFensMgmtSession session;
        private readonly ComboBox comboMatterType = new ComboBox();
        private readonly DataGridView grid = new DataGridView();
        /// <summary>
        /// Keyed by the (category, instance) pair; Tuple compares by value, so the tuple taken from
        /// the drop-down finds its entry.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, BindingList<VelraFensTagMap>> editedMappings =
            new Dictionary<Tuple<string, string>, BindingList<VelraFensTagMap>>();

        public VelraFensTagMappingControl(IVelraFensMgmtSession session)
        {
            this.session = session;
            this.comboMatterType.Dock = DockStyle.Top;
            this.comboMatterType.DropDownStyle = ComboBoxStyle.DropDownList;
            // "All Matters" uses that same text for both the category and the instance.
            this.comboMatterType.Items.Add(Tuple.Create(All_Matters, All_Matters));
            foreach (var model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
            {
                this.comboMatterType.Items.Add(Tuple.Create(model.Category, model.Instance));
            }
            this.comboMatterType.SelectedIndexChanged += (s, e) => this.ShowMappings();
            this.grid.Dock = DockStyle.Fill;
            this.grid.AutoGenerateColumns = false;
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "VelraFensTagName", HeaderText = "VelraFens Tag" });
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "PETagName", HeaderText = "CMS Tag" });
            // Any cell edit, including typing into the new row, or a row deletion marks the
            // control dirty.
            this.grid.CellValueChanged += (s, e) => this.Dirty?.Invoke(this, EventArgs.Empty);
            this.grid.UserDeletedRow += (s, e) => this.Dirty?.Invoke(this, EventArgs.Empty);
            // The grid is added before the drop-down, so the drop-down's top dock is laid out
            // first and the grid fills the rest.
            this.Controls.Add(this.grid);
            this.Controls.Add(this.comboMatterType);
            // Set last, once the handler and the grid are ready, so selecting it raises
            // SelectedIndexChanged and loads "All Matters" straight away.
            this.comboMatterType.SelectedIndex = 0;
        }

        private void ShowMappings()
        {
            var key = (Tuple<string, string>)this.comboMatterType.SelectedItem;
            BindingList<VelraFensTagMap> maps;
            if (!this.editedMappings.TryGetValue(key, out maps))
            {
                // Fetched only the first time a type is shown; later selections reuse the same
                // list and its edits.
                maps = new BindingList<VelraFensTagMap>(this.session.GetTagMapping(key.Item1, key.Item2));
                this.editedMappings[key] = maps;
            }
            this.grid.DataSource = maps;
        }

        public void Save()
        {
            // Every type shown since the last save is written, whether or not it was edited.
            foreach (var edited in this.editedMappings)
            {
                // Rows with no tag name, such as a blank new row, are dropped, and the rest are
                // stamped with the type's category and instance before saving.
                var maps = edited.Value.Where(m => !string.IsNullOrEmpty(m.VelraFensTagName)).ToList();
                maps.ForEach(m => { m.Category = edited.Key.Item1; m.Instance = edited.Key.Item2; });
                this.session.SaveTagMapping(maps, edited.Key.Item1, edited.Key.Item2);
            }
            // Clearing forces ShowMappings to reload the current type from the session, so the
            // grid shows what was saved.
            this.editedMappings.Clear();
            this.ShowMappings();
        }
    }
}
