/*
 * Shows decorator names in a checked list that fills the user control and raises CheckChanged on
 * every check change. Decorators holds every listed name, taken either from a caller's list, which
 * arrives fully checked, or from the session's distinct decorators, which arrive unchecked;
 * SelectedDecorators reads and sets the checked subset. The right-click menu is rebuilt each time
 * it opens and offers a merge command only when two or more names are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Config;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.Forms.Entity
{
    public class EntitySearchDecoratorControl : UserControl
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of <see cref="EntitySearchDecoratorControl"/>.
        /// </summary>
        public EntitySearchDecoratorControl()
        {
            this.InitializeComponent();
        }
        #endregion Constructor

        #region Private attributes
        private DevExpress.XtraEditors.CheckedListBoxControl decoratorListBoxEdit;
        #endregion Private attributes

        #region Events
        /// <summary>
        /// The attribute applies to the event's backing delegate field, keeping subscribers out of
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CheckChanged;
        #endregion Events

        #region Properties
        public List<string> Decorators
        {
            get
            {
                List<string> keys = new List<string>();
                foreach (CheckedListBoxItem item in decoratorListBoxEdit.Items)
                {
                    keys.Add(item.Value as string);
                }
                return keys;
            }
            set
            {
                decoratorListBoxEdit.Items.Clear();

                DecoratorSource source = DecoratorSource.Contact;
                // A missing or unreadable setting leaves the source at Contact rather than failing
                // the load.
                try
                {
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.entity.decorator.include.parties", false))
                    {
                        source = DecoratorSource.ContactAndParty;
                    }
                }
                catch (Exception) { }

                // A null or empty value loads the session's distinct decorators for the chosen
                // source; a non-empty value is used as the list itself, so the removal and sort
                // below change the caller's list in place.
                List<string> items = (value == null || value.Count == 0) ? EntityUtil.Instance.Session.DistinctDecorators(source) : value;
                // Only the first empty entry is removed.
                if (items.Contains(string.Empty))
                {
                    items.Remove(string.Empty);
                }

                // Sorting ignores case, so for example ["b", "A"] is listed as "A", "b".
                items.Sort(StringComparer.OrdinalIgnoreCase);
                decoratorListBoxEdit.Items.AddRange(items.ToArray());



                // Reference equality tells the two paths apart: only a caller-supplied list gets
                // all its items checked, while names loaded from the session start unchecked.
                if (items == value)
                {
                    foreach (CheckedListBoxItem item in decoratorListBoxEdit.Items)
                    {
                        item.CheckState = CheckState.Checked;
                    }
                }
            }
        }

        public List<string> SelectedDecorators
        {
            get
            {
                List<string> keys = new List<string>();
                foreach (string key in decoratorListBoxEdit.Items.GetCheckedValues())
                {
                    keys.Add(key);
                }
                return keys;
            }
            set
            {
                foreach (string decorator in value)
                {
                    foreach (CheckedListBoxItem item in decoratorListBoxEdit.Items)
                    {
                        // Names match ignoring case; the first matching item is checked and made
                        // the selected item, so after the loop the last matched name is selected,
                        // and names with no item are ignored.
                        if (string.Compare(item.Value as string, decorator, true) == 0)
                        {
                            item.CheckState = CheckState.Checked;
                            decoratorListBoxEdit.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }
        #endregion Properties

        #region Private Methods
        private void InitializeComponent()
        {
            this.Padding = new System.Windows.Forms.Padding(4);
            this.decoratorListBoxEdit = new CheckedListBoxControl();
            this.decoratorListBoxEdit.CheckOnClick = true;
            this.decoratorListBoxEdit.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.decoratorListBoxEdit.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.decoratorListBoxEdit.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.decoratorListBoxEdit.Dock = DockStyle.Fill;
            this.Controls.Add(decoratorListBoxEdit);
            decoratorListBoxEdit.ContextMenu = new ContextMenu();

            this.decoratorListBoxEdit.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(OnItemCheck);
            this.decoratorListBoxEdit.ContextMenu.Popup += new EventHandler(OnBeforeContextPopup);
        }
        #endregion Private Methods

        #region Event Handler Methods
        private void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (CheckChanged != null)
            {
                CheckChanged(this, EventArgs.Empty);
            }
        }

        private void OnBeforeContextPopup(object sender, EventArgs e)
        {
            decoratorListBoxEdit.ContextMenu.MenuItems.Clear();
            
            // A merge needs at least two checked names, so with fewer the menu stays empty.
            if (SelectedDecorators.Count < 2)
            {
                return;
            }

            decoratorListBoxEdit.ContextMenu.MenuItems.Add(new MergeDecoratorsMenuCommand(this));
        }
        #endregion Event Handler Methods

    }
}
