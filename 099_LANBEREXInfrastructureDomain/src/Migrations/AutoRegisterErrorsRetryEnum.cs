/*
 * Retry choices for auto-registration errors, with Off at zero.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum AutoRegisterErrorsRetryEnum : int
    {
        [LocalDescription("Off")]
        Off = 0,

        [LocalDescription("Retry1")]
        Retry1 = 1,

        [LocalDescription("Retry2")]
        Retry2 = 2,

        [LocalDescription("Retry3")]
        Retry3 = 3,

        [LocalDescription("Retry4")]
        Retry4 = 4,

        [LocalDescription("Retry5")]
        Retry5 = 5,

        /// <summary>
        /// Retry10 is stored as 6, the next number after Retry5, so its integer does not match the
        /// count in its name.
        /// </summary>
        [LocalDescription("Retry10")]
        Retry10 = 6,
    }
}
