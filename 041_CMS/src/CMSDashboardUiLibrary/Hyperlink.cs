/*
 * Holds a description and a link string, read and written directly through two properties. The
 * parameterless constructor starts both as empty strings and lets BindingList.AddNew create new
 * rows. The hyperlinks grid binds its Description and Link columns to these properties.
 */
namespace CMSDashboardUiLibrary
{
    public class Hyperlink
    {
        private string description;

        private string link;

        public Hyperlink()
        {
            this.description = "";
            this.link = "";
        }

        /// <param name="link">Link.</param>
        public Hyperlink(string description, string link)
        {
            this.description = description;
            this.link = link;
        }

        /// <returns>The description.</returns>
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <returns>The link.</returns>
        public string Link
        {
            get
            {
                return this.link;
            }
            set
            {
                this.link = value;
            }
        }
    }
}
