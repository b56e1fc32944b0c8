/*
 * String values for PEP states: Undefined and Not Politically Exposed.
 */
namespace DueDiligence.Jalravel.Interface.Constants
{
    public class CDDPEPConsts
    {
        public const string Undefined = "Undefined";
        public const string NotPoliticallyExposed = "Not Politically Exposed";
    }
}
