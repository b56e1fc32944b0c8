/*
 * Holds one row that is either an account or a category, and builds string keys so that accounts
 * and categories share one ID space, with each row pointing to its parent category.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public class UIAccountCategoryInfo
    {
        public UIAccountCategoryInfo()
        {

        }

        public string UniqueID
        {
            get {

                // An AccountID of zero marks a category row: AccountID 12 gives "A12", while
                // AccountID 0 with CategoryID 5 gives "C5".
                if (AccountID != 0)
                {
                    return "A" + AccountID.ToString();
                }
                else
                {
                    return "C" + CategoryID.ToString();
                }
            }
        }

        public string ParentID
        {
            // The parent is always a category; a null ParentCategoryID yields just "C", since an
            // empty nullable formats as an empty string.
            get { return "C" + ParentCategoryID.ToString(); }
        }

        public long? ParentCategoryID
        { get; set; }
        public long CategoryID
        { get; set; }
        public long AccountID
        { get; set; }
        public string Name
        { get; set; }
        public string AccountCode
        { get; set; }

        public decimal? Balance
        { get; set; }
        public decimal? AvailableBalance
        { get; set; }
    }
}
