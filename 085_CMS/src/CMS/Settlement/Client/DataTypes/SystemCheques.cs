namespace CMS.Settlement.Client.DataTypes
{
    /// <summary>
    /// The cheques the settlement worksheet makes itself, by the SystemCheque value it stores on
    /// each (the worksheet's buttons create and delete them by these numbers).
    /// </summary>
    public enum SystemCheques
    {
        Shortfall = 1,
        DebtorBalance = 2,
        StampDuty = 3,
        GST = 4
    }
}
