/*
 * Base form for a lookup, holding the one-to-many info it works on, whether copying is allowed and
 * whether a copy happened, plus a dependency chain string. Subclasses override Results and
 * ResultsView, since the base setter ignores its value and the base view is null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Entity
{
    public class LookupForm : CMSPreferenceForm
    {

        /// <summary>
        /// Exposed read-only through Lookup, and never assigned here, so it stays null unless a
        /// subclass sets it.
        /// </summary>
        protected IDataDrivenOneToManyInfo info = null;
        protected bool copied = false;
        protected bool allowCopy = true;
        protected string dependencyChain = string.Empty;

        protected List<IDataDrivenEntityInfoDescriptor> copyOnlyResults = new List<IDataDrivenEntityInfoDescriptor>();

        public IDataDrivenOneToManyInfo Lookup
        {
            get { return info; }
        }

        public bool AllowCopy
        {
            get { return allowCopy; }
            set { allowCopy = value; }
        }

        public bool Copied
        {
            get { return copied; }
            set { copied = value; }
        }

        public string DependencyChain
        {
            get
            {
                return dependencyChain;
            }
            set
            {
                dependencyChain = value;
            }
        }

        public virtual object Results
        {
            set { }
        }

        public virtual Control ResultsView
        {
            get
            {
                return null;
            }
        }
    }
}
