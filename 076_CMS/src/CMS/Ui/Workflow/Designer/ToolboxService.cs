using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Designer
{
    /// <summary>
    /// The designer's toolbox: the enabled activities ActivityLoader finds, listed by their
    /// toolbox names and categories. An entry is dragged onto the design surface, which asks this
    /// service (through IToolboxService) for the dropped item.
    /// </summary>
    public class ToolboxService : UserControl, IToolboxService
    {
        private readonly IServiceProvider provider;
        private readonly ListBox listBox = new ListBox();
        private readonly ArrayList items = new ArrayList();
        private ToolboxItem selected = null;

        public ToolboxService(IServiceProvider provider)
        {
            this.provider = provider;
            listBox.Dock = DockStyle.Fill;
            listBox.DisplayMember = "DisplayName";
            listBox.MouseDown += OnMouseDown;
            Controls.Add(listBox);
            foreach (IActivityInfo info in ActivityLoader.Instance.Activities)
            {
                if (!info.IsEnabled)
                {
                    continue;
                }
                ToolboxItem item = new ToolboxItem(info.GetType());
                item.DisplayName = string.IsNullOrEmpty(info.ToolboxName) ? item.DisplayName : info.ToolboxName;
                AddToolboxItem(item, info.Category);
            }
        }

        /// <summary>
        /// The activities of the toolbox, in the order they were added.
        /// </summary>
        public ToolboxItemCollection Items
        {
            get { return new ToolboxItemCollection((ToolboxItem[])items.ToArray(typeof(ToolboxItem))); }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            int index = listBox.IndexFromPoint(e.Location);
            if (index < 0)
            {
                return;
            }
            selected = (ToolboxItem)listBox.Items[index];
            listBox.DoDragDrop(SerializeToolboxItem(selected), DragDropEffects.Copy | DragDropEffects.Move);
        }

        public CategoryNameCollection CategoryNames
        {
            get
            {
                ArrayList names = new ArrayList();
                foreach (ToolboxItem item in items)
                {
                    string category = item.Properties["Category"] as string;
                    if (!string.IsNullOrEmpty(category) && !names.Contains(category)) names.Add(category);
                }
                return new CategoryNameCollection((string[])names.ToArray(typeof(string)));
            }
        }

        public string SelectedCategory { get; set; }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format) { }
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { }
        public void RemoveCreator(string format) { }
        public void RemoveCreator(string format, IDesignerHost host) { }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { AddToolboxItem(toolboxItem); }
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { AddToolboxItem(toolboxItem, category); }

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            AddToolboxItem(toolboxItem, null);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            if (category != null)
            {
                toolboxItem.Properties["Category"] = category;
            }
            items.Add(toolboxItem);
            listBox.Items.Add(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            items.Remove(toolboxItem);
            listBox.Items.Remove(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category) { RemoveToolboxItem(toolboxItem); }

        /// <summary>
        /// The item a drop carries: the toolbox item itself, as SerializeToolboxItem packed it.
        /// </summary>
        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            IDataObject data = serializedObject as IDataObject;
            return data != null && data.GetDataPresent(typeof(ToolboxItem)) ? (ToolboxItem)data.GetData(typeof(ToolboxItem)) : null;
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) { return DeserializeToolboxItem(serializedObject); }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            DataObject data = new DataObject();
            data.SetData(typeof(ToolboxItem), toolboxItem);
            return data;
        }

        public ToolboxItem GetSelectedToolboxItem() { return selected; }
        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host) { return selected; }
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem) { selected = toolboxItem; }
        public void SelectedToolboxItemUsed() { selected = null; }

        public ToolboxItemCollection GetToolboxItems() { return Items; }
        public ToolboxItemCollection GetToolboxItems(IDesignerHost host) { return Items; }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            ArrayList found = new ArrayList();
            foreach (ToolboxItem item in items)
            {
                if (string.Compare(item.Properties["Category"] as string, category, true) == 0) found.Add(item);
            }
            return new ToolboxItemCollection((ToolboxItem[])found.ToArray(typeof(ToolboxItem)));
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) { return GetToolboxItems(category); }

        public bool IsSupported(object serializedObject, ICollection filterAttributes) { return IsToolboxItem(serializedObject); }
        public bool IsSupported(object serializedObject, IDesignerHost host) { return IsToolboxItem(serializedObject); }
        public bool IsToolboxItem(object serializedObject) { return DeserializeToolboxItem(serializedObject) != null; }
        public bool IsToolboxItem(object serializedObject, IDesignerHost host) { return IsToolboxItem(serializedObject); }

        /// <summary>
        /// While an activity is picked the design surface shows the cross cursor.
        /// </summary>
        public bool SetCursor()
        {
            if (selected == null)
            {
                return false;
            }
            Cursor.Current = Cursors.Cross;
            return true;
        }

        void IToolboxService.Refresh()
        {
            listBox.Refresh();
        }
    }
}
