/*
 * Lets a workflow activity editor choose VelraFens forms. It loads the precedent list, shows the
 * selection dialog modally with an empty model name, and writes the chosen forms back through
 * DocumentList.
 */
using CMS.VelraFens.Models;
using CMS.VelraFens.Shared;
using CMS.Ui.Workflow.Editors;
using System;
using System.Windows.Forms;

namespace CMS.Ui.VelraFens
{
    public class VelraFensDocumentEditor : IActivityAttributeEditorForVelraFens
    {
        public bool Invoke(object obj, ref object DocumentList)
        {
            try
            {
                var precedents = VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents();
                var velraFensSession = Business.Util.SessionResolver.Resolve(typeof(IVelraFensMgmtSession), "VelraFensMgmtSession") as IVelraFensMgmtSession;
                var selFrm = new VelraFensSelectionForm(precedents, velraFensSession, "");
                selFrm.StartPosition = FormStartPosition.CenterScreen;
                selFrm.ShowDialog();
                DocumentList = selFrm.SelectedForms;
                 return true;
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
                return true;
            }
           
        }
    }
}
