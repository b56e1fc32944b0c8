
/*
 * Defines five status categories: CDD level, completion, risk level, and verification of
 * completion and of CDD level.
 */
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LANBEREX.SmartClient.Infrastructure.Library;
using CMS.DueDiligence.Ui.Properties;

namespace CMS.DueDiligence.Ui.Forms
{
    /// <summary>
    /// Members take the implicit values 0 to 4 in declaration order, so reordering or inserting
    /// members changes their numbers.
    /// </summary>
    public enum StatusClass
    {
        CDDLevel,
        Completion,
        RiskLevel,
        CompletionVerification,
        CDDLevelVerification
    }
}
