/*
 * Edits a MatterBasedCubePermission through three check boxes, one for each access flag. LoadData
 * takes the permission, keeps a reference to it and copies its flags into the boxes. Commit writes
 * the boxes back into that same object, so LoadData must run before Commit or _permission is still
 * null.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Security
{
    /// <summary>The settings of the matter-based cube permission: by which of a matter's division, responsible and acting person its holders may analyse matters.</summary>
    [SmartPart]
    public class MatterBasedCubePermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private readonly CheckEdit actingPersonCheckEdit = new CheckEdit { Text = "Acting person", Dock = DockStyle.Top };
        private readonly CheckEdit responsiblePersonCheckEdit = new CheckEdit { Text = "Responsible person", Dock = DockStyle.Top };
        private readonly CheckEdit divisionCheckEdit = new CheckEdit { Text = "Division", Dock = DockStyle.Top };
        /// <summary>
        /// Set only by LoadData; Commit changes this object in place rather than producing a new
        /// one.
        /// </summary>
        private MatterBasedCubePermission _permission;

        public MatterBasedCubePermissionConfigView()
        {
            // With DockStyle.Top the control added last sits highest, so Division shows first and
            // Acting person last.
            Controls.Add(actingPersonCheckEdit);
            Controls.Add(responsiblePersonCheckEdit);
            Controls.Add(divisionCheckEdit);
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // The cast throws InvalidCastException for any other permission type.
            _permission = (MatterBasedCubePermission)permission;
            divisionCheckEdit.Checked = _permission.HasDivisionAccess;
            responsiblePersonCheckEdit.Checked = _permission.HasResponsiblePersonAccess;
            actingPersonCheckEdit.Checked = _permission.HasActingPersonAccess;
        }

        public void Commit()
        {
            _permission.HasDivisionAccess = divisionCheckEdit.Checked;
            _permission.HasResponsiblePersonAccess = responsiblePersonCheckEdit.Checked;
            _permission.HasActingPersonAccess = actingPersonCheckEdit.Checked;
        }
    }
}
