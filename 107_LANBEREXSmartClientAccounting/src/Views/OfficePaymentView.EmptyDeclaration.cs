namespace LANBEREX.SmartClient.Accounting.Views
{

    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView
    {
    }
}
