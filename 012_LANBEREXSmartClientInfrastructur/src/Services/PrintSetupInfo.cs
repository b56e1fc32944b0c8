/*
 * Holds printing options: a header object for print setup, plus preview options that list
 * DevExpress printing commands to disable and a callback for when the preview closes.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public class PrintSetupInfo
    {
        public object Header { get; set; }
    }

    public class PreviewOptions
    {
        public System.Collections.Generic.IList<DevExpress.XtraPrinting.PrintingSystemCommand> DisabledCommands { get; set; }

        public Action<object> OnClosed { get; set; }
    }
}
