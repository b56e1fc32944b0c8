namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The billing grades of an employee over time (the employee editor's accounts tab); its
    /// presenter reaches the view itself.
    /// </summary>
    public interface IEmployeeBillingGradeListView
    {
    }
}
