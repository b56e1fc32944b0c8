namespace LANBEREX.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Keys of matter property values. Numbers are persisted, and the 1000+ range holds custody and
    /// closing details.
    /// </summary>
    public class MatterPropertyID
    {
        /// <summary>
        /// Multiple Matter Types, these may be a single type ID or a comma delimited string of all matter types (considered a category).
        /// </summary>
        public const long MatterTypes = 10L;

        public const long MatterJurisdiction = 7L;

        public const long MatterClientFileNumber = 8L;

        public const long MatterCategories = 9L;

        public const long MatterType = 10L;

        public const long MatterInstructionDate = 11L;

        public const long MatterNotProceedingDate = 12L;

        public const long MatterCompletionDate = 13L;

        /// <summary>
        /// Packet number and location are read together for safe custody.
        /// </summary>
        public const long MatterSafeCustodyPacketNumber = 1000L;

        public const long MatterSafeCustodyPacketLocation = 1001L;

        public const long ClosedMatterNumber = 1002L;
    }
}
