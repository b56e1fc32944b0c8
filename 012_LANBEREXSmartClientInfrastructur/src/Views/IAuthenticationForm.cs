/*
 * Login form contract: it is notified of found servers, toggles server selection and refreshes
 * from authentication event args.
 */
using LANBEREX.Infrastructure.Interface;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public interface IAuthenticationForm
    {
        void OnServerFound(ServiceDescriptor service);

        bool AllowServerSelection { get; set; }

        void UpdateData(AuthenticationEventArgs authArgs);
    }
}
