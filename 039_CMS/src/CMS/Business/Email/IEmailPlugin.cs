/*
 * Declares a plugin that sends an email from its arguments and returns a response.
 */
using CMS.Business.Plugin;

namespace CMS.Business.Email 
{
    public interface IEmailPlugin : IPlugin
    {
        EmailSendResponse SendEmail(EmailPluginArgs args);
    }
}
