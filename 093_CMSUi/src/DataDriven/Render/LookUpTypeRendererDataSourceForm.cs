using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Edits a lookup's shared list of entries (the data source's elements), as the combo's list
    /// editor does: DataSourceValue is the list, one entry after another.
    /// </summary>
    public class LookUpTypeRendererDataSourceForm : ComboTypeRendererDataSourceForm
    {
        public string DataSourceValue
        {
            get { return Elements; }
            set { Elements = value; }
        }

        /// <summary>
        /// The description of the entry last picked or added ("code;description"); empty when it
        /// has none.
        /// </summary>
        public string LookUpEquiv
        {
            get
            {
                string[] pair = (LastAdded ?? string.Empty).Split(';');
                return pair.Length > 1 ? pair[1] : string.Empty;
            }
        }
    }
}
