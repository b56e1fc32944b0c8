/*
 * Case undertaking state; NA is -1, so Held is 0 and NotHeld 1.
 */
namespace CMS.Business.Case
{
    public enum Undertakings
    {
        NA = -1,
        Held,
        NotHeld
    };
}
