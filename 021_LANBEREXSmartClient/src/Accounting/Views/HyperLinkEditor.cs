/*
 * Provides a DevExpress hyperlink editor that shows the caption "Open" and turns a click on the
 * link into one OpenAttachment event for each file named in the edit value. RegisterEditor ties
 * the editor, its repository item, its view info and the stock hyperlink painter together under
 * the name "HyperLinkEditor", and both static constructors call it. The editor and its view info
 * both fall back to the arrow cursor when there is no text, so an empty value does not look
 * clickable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class HyperLinkEditor : HyperLinkEdit
    {
        static HyperLinkEditor()
        {
            RepositoryItemAttachmentLink.RegisterEditor();
        }

        public override string EditorTypeName { get { return "HyperLinkEditor"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemAttachmentLink Properties
        {
            get { return base.Properties as RepositoryItemAttachmentLink; }
        }

        protected override void CheckMouseCursorShape(Point pt)
        { 

            // With empty text the hand cursor is skipped. Otherwise the base class picks the
            // cursor.
            if (String.IsNullOrEmpty(this.Text))
        {
            Cursor = Cursors.Arrow;
            return;
        }
            base.CheckMouseCursorShape(pt);
        }
    }

    public class HyperLinkEditorViewInfo : HyperLinkEditViewInfo
    {
        public HyperLinkEditorViewInfo(RepositoryItem item) : base(item) { }

        public override Cursor GetMouseCursor(Point point)
        {
            // The arrow is used only for in-place editors, such as grid cells, whose display text
            // is empty, and only when a mask box area exists or the image is centred.
            if (!MaskBoxRect.IsEmpty || Item.ImageAlignment == DevExpress.Utils.HorzAlignment.Center)
                if (InplaceType != InplaceType.Standalone && DisplayText == string.Empty)
                    return Cursors.Arrow;
            return base.GetMouseCursor(point);
        }
    }

    public class RepositoryItemAttachmentLink : RepositoryItemHyperLinkEdit 
    {
        internal const string EditorName = "HyperLinkEditor";

        public event EventHandler<AttachmentEventArgs> OpenAttachment;
            
        public RepositoryItemAttachmentLink()
            : base()
        {
            AutoHeight = false;
            Caption = "Open";
            // A single click opens the link. Clicks beside the caption do nothing.
            SingleClick = true;
            OpenLink += attachmentItemHyperLinkEdit_OpenLink;
            StartLinkOnClickingEmptySpace = false;
        }

        static RepositoryItemAttachmentLink()
        {
            RegisterEditor();
        }

        public override string EditorTypeName
        {
            get
            {
                return EditorName;
            }
        }

        public static void RegisterEditor()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
            RepositoryItemAttachmentLink.EditorName, typeof(HyperLinkEditor),
            typeof(RepositoryItemAttachmentLink), typeof(HyperLinkEditorViewInfo),
            new HyperLinkEditPainter(), true));
        }

        void attachmentItemHyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // With no subscriber, e.Handled stays false and the base hyperlink handling runs.
            if (OpenAttachment == null)
                return;
            // Handled is set before the blank check, so a blank value ends the click with neither
            // an event nor the default handling.
            e.Handled = true;
            string address = (string)e.EditValue;
            if (string.IsNullOrWhiteSpace(address))
                return;
            string virtualFir = address.Substring(0, address.LastIndexOf('/') + 1);
            foreach (string fileName in System.IO.Path.GetFileName(address).Split(';'))
                OpenAttachment(this, new AttachmentEventArgs(new Uri(virtualFir + fileName)));            
        }
    }

    public class AttachmentEventArgs : EventArgs
    {
        public Uri Uri { get; set; }
        public AttachmentEventArgs(Uri uri)
            : base()
        {
            Uri = uri;
        }
    }
}
