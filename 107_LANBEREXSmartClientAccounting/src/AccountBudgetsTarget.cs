/*
 * Holds one journal identifier and has no logic.
 */
namespace LANBEREX.SmartClient.Accounting
{
    public class AccountBudgetsTarget
    {
        /// <summary>
        /// Not nullable, so a new instance starts at 0.
        /// </summary>
        public long JournalID { get; set; }
    }
}
