/*
 * Passes a payment signature report its data through one SetData call.
 */
namespace LANBEREX.SmartClient.Accounting.Reports
{
    public interface IPaymentSignatureReport
    {
        void SetData(PaymentSignatureReportData instructions);
    }
}
