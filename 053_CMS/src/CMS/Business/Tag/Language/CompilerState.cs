/*
 * Holds the header and footer text of a document as ten independent strings: a general header and
 * footer, plus first-page, follow-on, odd-page and even-page variants of each. Every value starts
 * as an empty string and is read and written through a plain property with no validation.
 * HasHeaderOrFooter combines all ten into one answer, so callers can skip header and footer
 * handling when nothing was set.
 */
namespace CMS.Business.Tag.Language
{
    public class CompilerState : ICompilerState
    {
        #region Propertys

        /// <summary>
        /// Fields start as empty strings rather than null, so readers see empty text until
        /// something is assigned; the setters store null unchanged if given it.
        /// </summary>
        private string header = string.Empty;
        public string Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        /// <summary>
        /// The first-page and follow-on variants sit beside the general header. This class does not
        /// decide which variant takes precedence; that is left to the code that reads them.
        /// </summary>
        private string firstPageHeader = string.Empty;
        public string FirstPageHeader
        {
            get { return this.firstPageHeader; }
            set { this.firstPageHeader = value; }
        }

        private string followOnHeader = string.Empty;
        public string FollowOnHeader
        {
            get { return this.followOnHeader; }
            set { this.followOnHeader = value; }
        }

        private string oddPageHeader = string.Empty;
        public string OddPageHeader
        {
            get { return this.oddPageHeader; }
            set { this.oddPageHeader = value; }
        }

        private string evenPageHeader = string.Empty;
        public string EvenPageHeader
        {
            get { return this.evenPageHeader; }
            set { this.evenPageHeader = value; }
        }

        private string footer = string.Empty;
        public string Footer
        {
            get { return this.footer; }
            set { this.footer = value; }
        }

        private string firstPageFooter = string.Empty;
        public string FirstPageFooter
        {
            get { return this.firstPageFooter; }
            set { this.firstPageFooter = value; }
        }

        private string followOnFooter = string.Empty;
        public string FollowOnFooter
        {
            get { return this.followOnFooter; }
            set { this.followOnFooter = value; }
        }

        private string oddPageFooter = string.Empty;
        public string OddPageFooter
        {
            get { return this.oddPageFooter; }
            set { this.oddPageFooter = value; }
        }

        private string evenPageFooter = string.Empty;
        public string EvenPageFooter
        {
            get { return this.evenPageFooter; }
            set { this.evenPageFooter = value; }
        }

        private string firstPageHeaderFooter = string.Empty;
        private string followOnHeaderFooter = string.Empty;
        private string oddPageHeaderFooter = string.Empty;
        private string evenPageHeaderFooter = string.Empty;
		
        #endregion

        /// <summary>
        /// True as soon as any one of the ten header or footer strings is neither null nor empty.
        /// For example, setting only OddPageFooter to some text gives true, while all ten empty or
        /// null gives false.
        /// </summary>
        public bool HasHeaderOrFooter
        {
            get
            {
                return
                    !string.IsNullOrEmpty(this.header)
                    || !string.IsNullOrEmpty(this.firstPageHeader)
                    || !string.IsNullOrEmpty(this.followOnHeader)
                    || !string.IsNullOrEmpty(this.oddPageHeader)
                    || !string.IsNullOrEmpty(this.evenPageHeader)
                    || !string.IsNullOrEmpty(this.footer)
                    || !string.IsNullOrEmpty(this.firstPageFooter)
                    || !string.IsNullOrEmpty(this.followOnFooter)
                    || !string.IsNullOrEmpty(this.oddPageFooter)
                    || !string.IsNullOrEmpty(this.evenPageFooter);
            }
        }
    }
}
