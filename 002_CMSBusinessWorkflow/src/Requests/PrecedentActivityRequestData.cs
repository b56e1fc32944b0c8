using System;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Settings for creating linked documents; unless they are set, the ids are null, the status is
    /// -1, the new document is checked out and opened, and it is neither saved as mail nor merged.
    /// </summary>
    [Serializable]
    public class PrecedentActivityRequestData
    {
        private List<int> precedentIds = null;
        /// <summary>
        /// Gets or sets the list of precedent ids.
        /// </summary>
        /// <value>The list of precedent ids.</value>
        public List<int> PrecedentIds
        {
            get { return precedentIds; }
            set { precedentIds = value; }
        }

        private int status = -1;
        /// <summary>
        /// Gets or sets the status of the created precedent documents.
        /// </summary>
        /// <value>The status.</value>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        private bool mandatory = false;
        /// <summary>
        /// Specifies whether the created documents are mandatory.
        /// </summary>
        /// <value><c>true</c> if mandatory; otherwise, <c>false</c>.</value>
        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }

        private string hint = string.Empty;
        /// <summary>
        /// Gets or sets the hint.
        /// </summary>
        /// <value>The hint.</value>
        public string Hint
        {
            get { return hint; }
            set { hint = value; }
        }

        private bool checkedOut = true;
        /// <summary>
        /// Gets or sets a value indicating whether [checked out].
        /// </summary>
        /// <value><c>true</c> if [checked out]; otherwise, <c>false</c>.</value>
        public bool CheckedOut
        {
            get { return checkedOut; }
            set { checkedOut = value; }
        }

        private bool open = true;
        /// <summary>
        /// Gets or sets a value indicating whether to open the new document.
        /// </summary>
        /// <value><c>true</c> if [open]; otherwise, <c>false</c>.</value>
        public bool Open
        {
            get { return open; }
            set { open = value; }
        }

        private bool saveAsEmail = false;
        /// <summary>
        /// Gets or sets a value indicating whether to save as email or not.
        /// </summary>
        /// <value><c>true</c> if [save as email]; otherwise, <c>false</c>.</value>
        public bool SaveAsEmail
        {
            get { return saveAsEmail; }
            set { saveAsEmail = value; }
        }

        private bool mergeAsOne = false;
        /// <summary>
        /// Gets or sets a value indicating whether to merge as one document or not.
        /// </summary>
        /// <value><c>true</c> if [merge as one]; otherwise, <c>false</c>.</value>
        public bool MergeAsOne
        {
            get { return mergeAsOne; }
            set { mergeAsOne = value; }
        }

        public PrecedentActivityRequestData()
        {
        }

        /// <summary>
        /// Leaves CheckedOut, Open, SaveAsEmail and MergeAsOne at their defaults.
        /// </summary>
        public PrecedentActivityRequestData(List<int> precedentIds, int status, bool mandatory, string hint)
        {
            this.precedentIds = precedentIds;
            this.status = status;
            this.mandatory = mandatory;
            this.hint = hint;
        }
    }
}
