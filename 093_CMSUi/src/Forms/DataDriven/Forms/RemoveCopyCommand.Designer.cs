namespace CMS.Ui.Forms.DataDriven.Forms {
    public class RemoveCopyCommand: Ui.MenuCommands.CMSMenuCommand {
        private DevExpress.XtraTreeList.Nodes.TreeListNode node;
        DataDrivenDesignerForm _parent;
        public RemoveCopyCommand(DevExpress.XtraTreeList.Nodes.TreeListNode node, DataDrivenDesignerForm dataDrivenDesignerForm) {
            this._parent = dataDrivenDesignerForm;
            this.node = node;
            base.ImageList = Ui.Images.CMSImageList.Instance.Icons;
            base.ImageIndex = Ui.Images.CMSImageList.Instance.Delete;
            this.Text = "Remove Field";
        }
        protected override void OnClick(System.EventArgs e) {
            this._parent.RemoveFromCopyItemList(this.node);

        }
    }
}
