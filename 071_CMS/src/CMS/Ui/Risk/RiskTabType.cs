namespace CMS.Ui.Risk
{
    /// <summary>
    /// The kind of a Risk Centre page; the centre shows the pages in this order, then by name.
    /// </summary>
    public enum RiskTabType
    {
        SecondaryCoreProduct,
        CustomProduct
    }
}
