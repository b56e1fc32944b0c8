/*
 * A mutable holder that pairs a display name and a unique name with a DistributionItemContext, a
 * mapped flag and a directory. The constructor fills the first four, and every value can be
 * reassigned afterwards.
 */
using IxmeVex.Jalravel.Interface.Constants;

namespace IxmeVex.Jalravel.Interface.Services
{
    public class DistributableTypeInfo
    {

        #region Constuctors

        /// <summary>
        /// No argument is checked; null names are stored as they are.
        /// </summary>
        public DistributableTypeInfo(string displayname, string uniqueName, DistributionItemContext context, bool isMapped)
        {
            _displayName = displayname;
            _uniqueName = uniqueName;
            _context = context;
            _isMapped = isMapped;
        }


        #endregion

        #region Properties

        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        private string _uniqueName;
        public string UniqueName
        {
            get { return _uniqueName; }
            set { _uniqueName = value; }
        }

        private DistributionItemContext _context;
        public DistributionItemContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        private bool _isMapped;
        public bool IsMapped
        {
            get { return _isMapped; }
            set { _isMapped = value; }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        private string _directory;
        public string Directory
        {
            get { return _directory; }
            set { _directory = value; }
        }


        #endregion
    }
}
