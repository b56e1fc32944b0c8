namespace LANBEREX.SmartClient.Accounting.Views
{
    using LANBEREX.Accounting.Interface.ViewInterface;
    using LANBEREX.SmartClient.Accounting.Interfaces;

    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView
    {
    }
}
