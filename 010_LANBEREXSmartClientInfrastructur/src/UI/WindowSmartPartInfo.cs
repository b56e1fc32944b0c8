/*
 * Extends the CompositeUI window info with a Keys dictionary of extra window settings.
 * ExtendedWindowWorkspace reads these when it applies the info to a window.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class WindowSmartPartInfo : Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo
    {
        private Dictionary<string, object> _settings = new Dictionary<string, object>();
        public IDictionary<string, object> Keys
        {
            get { return _settings; }
        }
    }
}
