/*
 * Handler signatures for user and user-group events; the three user handlers share one signature
 * and the two group handlers share another, so one method can be bound to any delegate of the same
 * kind.
 */
namespace CMS.Ui.Forms
{
    public delegate void GroupChangedHandler(object sender, UserGroupEventArgs e);

    public delegate void UserChangedHandler(object sender, UserEventArgs e);

    public delegate void UserEventHandler(object sender, UserEventArgs e);

    public delegate void UserGroupEventHandler(object sender, UserGroupEventArgs e);

    public delegate void UserMultipleEventHandler(object sender, UserEventArgs e);
}
