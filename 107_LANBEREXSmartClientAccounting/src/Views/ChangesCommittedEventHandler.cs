/*
 * Standard sender-and-arguments event signature with a ChangesCommittedEventArgs payload.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public delegate void ChangesCommittedEventHandler(object sender, ChangesCommittedEventArgs e);
}
