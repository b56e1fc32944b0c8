/*
 * Platforms are numbered explicitly from 1, so the default value 0 matches no member.
 */
namespace IxmeVex.Jalravel.Interface.Constants
{
    public enum PlatformCode
    {
        Jalravel = 1,
        EvlaLin = 2,
        CloudServices = 3,
    }
}
