/*
 * Builds the "Edit..." submenu for a document selection and passes the explorer context state down
 * to each child command. The constructor adds child commands in a fixed order. The canCutAndPaste
 * and containsShortcutDoc flags decide which ones appear: shortcut selections lose copy,
 * overwrite, history, shortcut, undo and discard. Edit snap-ins for the selected documents are
 * appended last. The parent item itself is always enabled, and each child decides its own state
 * when the state is passed on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Ui.Doc;
using CMS.Ui.SnapIn;
using CMS.Ui.Archive.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class EditOptionsMenuCommand : ExplorerDocumentMenuCommand
    {
        public EditOptionsMenuCommand(List<InfoDocument> documents, bool canCutAndPaste = true, bool containsShortcutDoc = false)
            : base(documents)
        {
            Text = "Edit...";

            // With canCutAndPaste false the copy, paste and cut entries are all left out, whatever
            // containsShortcutDoc is.
            if (canCutAndPaste)
            {
                if (!containsShortcutDoc)
                {
                    base.MenuCommands.Add(new CopyDocumentClipboardMenuCommand(documents));
                    base.MenuCommands.Add(new CopyDocumentLocationClipboardMenuCommand(documents));
                }

                // Paste appears only when the cut-and-paste manager holds a pending paste of
                // exactly one document; two or more cut documents give no paste entry.
                if (DocumentCutAndPasteManager.Instance.HasPaste && DocumentCutAndPasteManager.Instance.Documents.Count == 1)
                {
                    base.MenuCommands.Add(new DocumentPasteMenuCommand(documents));
                }

                base.MenuCommands.Add(new MoveMenuCommand(documents));
            }

            if (!containsShortcutDoc)
            {
                base.MenuCommands.Add(new OverwriteDocumentMenuCommand(documents));
            }

            // Rename and delete are added for every selection, shortcut or not.
            base.MenuCommands.Add(new RenameDocumentMenuCommand(documents));

            if (!containsShortcutDoc)
            {
                base.MenuCommands.Add(new AddHistoryNoteMenuCommand(documents));
            }

            base.MenuCommands.Add(new DeleteMenuCommand(documents));

            if (!containsShortcutDoc)
            {
                base.MenuCommands.Add(new CreateShortcutMenuCommand(documents));
                base.MenuCommands.Add(new ExplorerSeparatorMenuCommand());
                base.MenuCommands.Add(new UndoDocumentMenuCommand(documents));
                base.MenuCommands.Add(new DiscardDocumentMenuCommand(documents));
            }
            base.MenuCommands.Add(new MoveToAssociatedEntityMenuCommand(documents));
            base.MenuCommands.Add(new CopyToAssociatedEntityMenuCommand(documents));

            // The snap-in manager receives the underlying Document of each selected item; only
            // snap-ins that are also explorer menu commands can be placed in the submenu.
            foreach (IEditDocumentSnapIn editDocumentSnapIn in SnapInManager.Instance.GetEditDocumentSnapIns(documents.Select(d => d.Document).ToList()))
            {
                // A snap-in that throws while taking the documents is skipped, so it neither
                // appears nor stops later snap-ins.
                try
                {
                    if (!(editDocumentSnapIn is ExplorerDocumentMenuCommand))
                    {
                        continue;
                    }

                    editDocumentSnapIn.SetDocuments(DocumentInfos);
                    base.MenuCommands.Add(editDocumentSnapIn as ExplorerDocumentMenuCommand); ;
                }
                catch
                {
                    //Do Nothing. Move On To The Next One.
                }
            }

        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // The submenu stays enabled even when every child is disabled, because each child
                // gets the same state and sets its own Enabled.
                Enabled = true;
                foreach (ExplorerMenuCommand menuItem in MenuCommands)
                {
                    menuItem.ContextMenuCommandState = value;
                }
            }
        }
    }
}
