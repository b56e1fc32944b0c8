/*
 * String values marking a CDD check as verified or unverified.
 */
namespace DueDiligence.Jalravel.Interface.Constants
{
    public class CDDVerificationConsts
    {
        public const string Verified = "Verified";
        public const string Unverified = "Unverified";
    }
}
