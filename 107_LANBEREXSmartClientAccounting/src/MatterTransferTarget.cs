/*
 * Holds a journal type and a description, with no logic.
 */
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting
{
    public class MatterTransferTarget
    {
        public JournalType JournalType { get; set; }
        public string Description { get; set; }
    }
}
