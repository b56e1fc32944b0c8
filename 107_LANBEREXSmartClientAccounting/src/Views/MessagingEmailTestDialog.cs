using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Asks for the address that the SMTP settings' test e-mail goes to: the test e-mail dialog
    /// that the debtor plans' settings show.
    /// </summary>
    [SmartPart]
    public class MessagingEmailTestDialog : DebtorPlanConfigEmailDialog
    {
    }
}
