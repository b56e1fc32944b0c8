/*
 * Context-menu commands for the one-to-many list renderer. Each command keeps the renderer and,
 * where it has one, the row or rows it was created for, and sets its caption and image in the
 * constructor. The add, copy, open and delete commands pass their click to a static method of
 * OneToManyListViewActions. The library-import command instead resolves a root record, using the
 * parent's dependency chain and OneToManyListViewActions.cache, and opens an import dialog pointed
 * at that record's first root folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Ui.Doc.Folder;
using CMS.Ui.MenuCommands;
using System.Linq;

namespace CMS.Ui.DataDriven.Render.MenuCommands
{
    /// <summary>
    /// Base menu command class 
    /// </summary>
    public abstract class OneToManyMenuCommandBase : CMSMenuCommand
    {
        /// <summary>
        /// Shared base that adds nothing to CMSMenuCommand; the concrete commands below derive from
        /// it.
        /// </summary>
        protected OneToManyMenuCommandBase()
            : base()
        {
        }
    }

    /// <summary>
    /// Concrete Menu Command to add a OneToMany         
    /// </summary>
    public class AddOneToManyMenuCommand : OneToManyMenuCommandBase
    {        
        /// <summary>
        /// The list the new record is added to; the command holds no row of its own.
        /// </summary>
        private OneToManyListViewTypeRenderer renderer = null;        
        
        public AddOneToManyMenuCommand( OneToManyListViewTypeRenderer renderer )            
        {
            this.Text = "New";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateContact;           
            this.renderer = renderer;
        }

        protected override void OnClick( EventArgs e )
        {
            // The dialog caption combines domain, command text and list label, for example "Acme -
            // New 'Contacts'".
            OneToManyListViewActions.AddAction(renderer, string.Format("{0} - {1} '{2}'", DomainManager.Instance.Domain, this.Text, renderer.Label));
        }
    }

    /// <summary>
    /// Concrete Menu Command to copy a OneToMany         
    /// </summary>
    public class CopyOneToManyMenuCommand : OneToManyMenuCommandBase
    {
        private IDataDrivenOneToManyInfo info = null;       
        private OneToManyListViewTypeRenderer renderer = null;       

        public CopyOneToManyMenuCommand( OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
            : base()
        {
            this.Text = "Copy";            
            this.renderer = renderer;
            this.info = info;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateContact;
        }

        protected override void OnClick( EventArgs e )
        {
            // Copies only the row this command was created for.
            OneToManyListViewActions.CopyAction(renderer, info);
        }
    }

    /// <summary>
    /// Concrete Menu Command to copy all OneToMany         
    /// </summary>
    public class CopyAllOneToManyMenuCommand : OneToManyMenuCommandBase
    {
        private IDataDrivenOneToManyInfo info = null;
        private OneToManyListViewTypeRenderer renderer = null;

        public CopyAllOneToManyMenuCommand( OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info )
            : base()
        {
            this.Text = "Copy All";
            this.renderer = renderer;
            this.info = info;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateContact;
        }

        protected override void OnClick( EventArgs e )
        {
            // Receives the row the command was created for along with the renderer.
            OneToManyListViewActions.CopyAllAction(renderer, info);
        }
    }

    /// <summary>
    /// Concrete Menu Command to view the properties of a OneToMany         
    /// </summary>
    public class OneToManyPropertiesMenuCommand : OneToManyMenuCommandBase
    {
        private IDataDrivenOneToManyInfo info = null;
        private OneToManyListViewTypeRenderer renderer = null;

        public OneToManyPropertiesMenuCommand( OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
            : base()
        {
            this.Text = "Open";
            this.renderer = renderer;
            this.info = info;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.OpenContact;
        }

        protected override void OnClick( EventArgs e )
        {
            // Opens the row this command was created for and passes the string "OK" to OpenAction.
            OneToManyListViewActions.OpenAction(renderer, info, "OK");
        }
    }
 
    /// <summary>
    /// Concrete Menu Command to delete one or more OneToMany
    /// </summary>
    public class DeleteOneToManyMenuCommand : OneToManyMenuCommandBase
    {
        /// <summary>
        /// Rows to delete: a single row from the first constructor, or the caller's selection from
        /// the second.
        /// </summary>
        private List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();        
        private OneToManyListViewTypeRenderer renderer = null;
       
        public DeleteOneToManyMenuCommand( OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info )
            : base()
        {                     
            this.Text = "Delete";
            this.renderer = renderer;
            this.infos.Add(info);
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteContact;
        }

        public DeleteOneToManyMenuCommand(OneToManyListViewTypeRenderer renderer, List<IDataDrivenInfo> infos)
            : base()
        {
            this.Text = "Delete Selected";
            this.renderer = renderer;
            // A null selection becomes an empty list, so a click then deletes nothing.
            this.infos = infos ?? new List<IDataDrivenInfo>();
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteContact;
        }

        protected override void OnClick( EventArgs e )
        {
            // Confirmation is asked here only for more than one row. The third argument to
            // DeleteAction is true only when the list holds exactly one row.
            if (this.infos.Count > 1 && 
                MessageBox.Show("Are you sure you want to delete?", string.Format("{0} - Delete", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
            {
                return;
            }

            foreach (IDataDrivenInfo info in this.infos)
            {
                OneToManyListViewActions.DeleteAction(this.renderer, info, this.infos.Count == 1);
            }            
        }
    }

    /// <summary>
    /// Concrete Menu Command to delete all OneToMany
    /// </summary>
    public class DeleteAllOneToManyMenuCommand : OneToManyMenuCommandBase
    {
        private IDataDrivenOneToManyInfo info = null;
        private OneToManyListViewTypeRenderer renderer = null;

        public DeleteAllOneToManyMenuCommand(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
            : base()
        {
            this.Text = "Delete All";
            this.renderer = renderer;
            this.info = info;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteContact;
        }

        protected override void OnClick(EventArgs e)
        {
            OneToManyListViewActions.DeleteAllAction(this.renderer, info);
        }
    }    

    /// <summary>
    /// Menu Command Base for oneToMany Documents
    /// </summary>
    public abstract class OneToManyDocumentMenuCommandBase : OneToManyMenuCommandBase
    {
        protected OneToManyListViewTypeRenderer renderer = null;
        protected IDataDrivenOneToManyInfo one2ManyInfo = null;

        /// <summary>
        /// If the parent has no dependency chain, the parent itself is the root. Otherwise the
        /// ':'-separated ids are tried in order and the first one in the cache is returned; for
        /// example, "12:34" looks up 12 and then 34. If none is found, the result is null.
        /// </summary>
        protected IInfo RootInfo
        {
            // They are off chain, have to do lookups                    
            get
            {
                if (renderer != null && renderer.ParentInfo != null)
                {
                    // Walk the chain ids till we get a hit in the cache
                    if (string.IsNullOrEmpty(renderer.ParentInfo.DependencyChain))
                    {
                        return renderer.ParentInfo;
                    }
                    else
                    {
                        string[] ids = renderer.ParentInfo.DependencyChain.Split(new char[] { ':' });
                        foreach (string id in ids)
                        {
                            if (!string.IsNullOrEmpty(id))
                            {
                                int result = -1;
                                int.TryParse(id, out result);
                                if (result != -1 && OneToManyListViewActions.cache.ContainsKey(result))
                                {
                                    return OneToManyListViewActions.cache[result];
                                }
                            }
                        }
                        return null;
                    }
                }
                return null;
            }
        }

        public OneToManyDocumentMenuCommandBase(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo one2ManyInfo)
        {
            this.renderer = renderer;
            this.one2ManyInfo = one2ManyInfo;
            // The base hides the command when no root can be resolved. The value is recomputed on
            // every read of RootInfo, and a derived constructor may overwrite Visible.
            this.Visible = this.RootInfo != null;
        }
    }

    /// <summary>
    /// Concrete Menu Command to add a Folder from Library to a OneToMany         
    /// </summary>
    public class AddFromLibraryOneToManyMenuCommand : OneToManyDocumentMenuCommandBase
    {
        public AddFromLibraryOneToManyMenuCommand(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo one2ManyInfo)
            : base(renderer, one2ManyInfo)
        {
            this.Text = "Add From Library";
            this.ImageIndex = Ui.Images.CMSImageList.Instance.ImportNew;
            // This replaces the base visibility rule. The command shows only for a saved case
            // parent and when the "cms.import.library.display" setting, which defaults to true,
            // allows it.
            this.Visible = renderer != null && renderer.ParentInfo != null && renderer.ParentInfo.ID != InfoBase.INVALID_ID && renderer.ParentInfo is IDataDrivenCaseInfo && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.import.library.display", true);
        }

        protected override void OnClick(EventArgs e)
        {
            // RootInfo is recomputed on each access, so it is checked again at click time before
            // anything is opened.
            if (this.RootInfo == null)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // popup file upload box
                Ui.Archive.Forms.DocumentLibraryImportForm form = new Ui.Archive.Forms.DocumentLibraryImportForm();
                
                // Set the destination
                List<IFolderInfo> rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(this.RootInfo.ID);
                
                IDDInfoDescriptor model = ConvertUtil.ToDescriptor(this.RootInfo);
                
                // The first root folder of the resolved record becomes the destination; with no
                // root folders, the form's Folder is left unset.
                if (rootFolders != null && rootFolders.Count != 0)
                {
                    form.Folder = new Ui.Doc.Folder.InfoFolder(model, rootFolders[0]);
                }

                // The row the command was created for is passed to the import form as its sub-info
                // descriptor.
                form.SubInfoDes = new GenericOneToManyInfoDescriptor(this.one2ManyInfo);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent);
            }
            finally
            {
                // The cursor is restored even if building or showing the dialog throws.
                Cursor.Current = Cursors.Default;
            }
        }
    }    
}
