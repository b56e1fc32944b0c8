/*
 * On/off switch with implicit values, so Off is 0 and On is 1.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum SuppressLandTitleOfficeEnum : int
    {
        Off,
        On,
    }
}
