/*
 * Shows a check-box tree of HotDocs template libraries and reports which templates are ticked. The
 * constructor fetches the library list through a resolved management session only while
 * HotDocsUtil.Libraries is null, stores it there for later forms, and turns each library's flat
 * item list into nested nodes through AddItem. Selected walks every node through AllNodes and
 * reads the LibraryItem kept in each node's Tag, both to collect ticked templates and to tick the
 * templates whose file it is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Hotdocs.Shared;
using CMS.Hotdocs.Shared.DataType;
using CMS.Ui.HotDocs;

namespace CMS.Ui.Forms.HotDocs
{
    /// <summary>
    /// Lists the HotDocs template libraries (read once from the HotDocs session) as a tree of folders and
    /// templates with check boxes; the library named as the matter category opens expanded. OK gives the
    /// ticked templates, by name, with their template file.
    /// </summary>
    public class HotDocsSelectionForm : CMSForm
    {
        private readonly TreeView templateTree = new TreeView();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public HotDocsSelectionForm() : this(string.Empty)
        {
        }

        public HotDocsSelectionForm(string category)
        {
            Text = DomainManager.Instance.Domain + " - HotDocs Templates";
            ClientSize = new System.Drawing.Size(400, 420);
            templateTree.Dock = DockStyle.Fill;
            templateTree.CheckBoxes = true;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            // OK spans x 234 to 309 and Cancel spans 315 to 390, which leaves a 6 px gap between
            // them and 10 px to the right edge of the 400 px client area.
            okButton.SetBounds(234, 6, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(315, 6, 75, 23);
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            // Controls added later dock first, so the bottom panel claims its 36 px before the
            // tree fills the rest; in the other order, the panel would sit over the tree's bottom.
            Controls.Add(templateTree);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            if (HotDocsUtil.Libraries == null)
            {
                IHotDocsMgmtSession session = SessionResolver.Resolve(typeof(IHotDocsMgmtSession), "HotDocsMgmtSession") as IHotDocsMgmtSession;
                HotDocsUtil.Libraries = session.GetLibraries();
            }
            foreach (LibraryDescription library in HotDocsUtil.Libraries)
            {
                TreeNode libraryNode = templateTree.Nodes.Add(library.Name);
                List<LibraryItem> items = library.Children ?? new List<LibraryItem>();
                // An item is a root when no folder in the list has its ParentID as its ID. For
                // example, folder 1, template 2 with parent 1 and template 3 with parent 9 give
                // roots 1 and 3, and AddItem adds 2 under 1.
                foreach (LibraryItem item in items.Where(i => !items.Any(p => p.IsFolder && p.ID == i.ParentID)))
                {
                    AddItem(libraryNode.Nodes, item, items);
                }
                if (library.Name == category)
                {
                    libraryNode.ExpandAll();
                }
            }
        }

        private void AddItem(TreeNodeCollection nodes, LibraryItem item, List<LibraryItem> items)
        {
            TreeNode node = nodes.Add(item.ToString());
            node.Tag = item;
            // Only folders recurse, which matches the root test above, so an item whose parent is
            // not a folder is added once as a root and never again.
            if (item.IsFolder)
            {
                foreach (LibraryItem child in items.Where(i => i.ParentID == item.ID))
                {
                    AddItem(node.Nodes, child, items);
                }
            }
        }

        private IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// The ticked templates: name to template file. Set, it ticks the templates whose file is among its values.
        /// </summary>
        public Dictionary<string, string> Selected
        {
            get
            {
                Dictionary<string, string> selected = new Dictionary<string, string>();
                foreach (TreeNode node in AllNodes(templateTree.Nodes).Where(n => n.Checked))
                {
                    LibraryItem item = node.Tag as LibraryItem;
                    if (item != null && !item.IsFolder)
                    {
                        // Keyed by Name, so when two ticked templates share a name, the later one
                        // in tree order wins; ticking a folder adds nothing, because the tree does
                        // not tick its children.
                        selected[item.Name] = item.Filename;
                    }
                }
                return selected;
            }
            set
            {
                foreach (TreeNode node in AllNodes(templateTree.Nodes))
                {
                    LibraryItem item = node.Tag as LibraryItem;
                    // Every node is set, so ticks whose file is not among the values are cleared,
                    // and folders and library nodes always end up unticked; the dictionary's keys
                    // are ignored.
                    node.Checked = item != null && !item.IsFolder && value.ContainsValue(item.Filename);
                    if (node.Checked)
                    {
                        node.EnsureVisible();
                    }
                }
            }
        }
    }
}
