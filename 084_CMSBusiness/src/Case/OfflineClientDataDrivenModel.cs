using System;
using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    /// <summary>
    /// A client model kept on this machine for offline work: it holds only the roles and
    /// attributes its user adds (the offline case reader, the offline mail viewer), so no
    /// server schema is needed.
    /// </summary>
    [Serializable]
    public class OfflineClientDataDrivenModel : DataDrivenClientModel
    {
        public OfflineClientDataDrivenModel() : base(string.Empty) { }
    }
}
