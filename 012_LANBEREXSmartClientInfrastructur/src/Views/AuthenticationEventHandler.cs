/*
 * Handler signature for authentication events, carrying AuthenticationEventArgs.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public delegate void AuthenticationEventHandler(object sender, AuthenticationEventArgs e);
}
