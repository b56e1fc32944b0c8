/*
 * Logs a console user in. It can prompt for the password and read it without echo, then logs on
 * through the user management session. It installs a UserLogonContext as the app domain's default
 * thread principal and returns the session id. Code that later reads Thread.CurrentPrincipal, such
 * as UserLogonContextHelper, then sees the logged-on user.
 */
using System;
using System.Security.Principal;
using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Business.Security.Shared
{
  public static class SecurityApplicationHelper
  {
    /// <summary>
    /// Authenticates for console applications and returns session token
    /// ReturnPassword function takes in a password in the command line as input
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="applicationName"></param>
    /// <returns></returns>
    public static string AuthenticateForConsoleApplication(string userName, string applicationName)
    {
      Console.WriteLine(String.Format("Please enter the password for user {0}:", userName));
      string password = ReturnPassword();

      return Authenticate(userName, password, applicationName);
    }

    public static string AuthenticateForConsoleApplication(string userName, string password, string applicationName)
    {
      return Authenticate(userName, password, applicationName);
    }

    private static string Authenticate(string userName, string password, string applicationName)
    {
      IUserMgmtSession userSession = SessionResolver.Resolve<IUserMgmtSession>(UserMgmtSessionName.NAME);
      ILogonContext logonContext = userSession.Logon(userName, password, Environment.MachineName, applicationName);

      // NoPrincipal keeps the runtime from creating a principal of its own. SetThreadPrincipal
      // then sets the default for threads in this app domain, which can be done only once, so a
      // second Authenticate in the same domain throws PolicyException.
      AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);
      AppDomain.CurrentDomain.SetThreadPrincipal(
          new UserLogonContext(new UserLogonIdentity(userName, logonContext.SessionId, logonContext.UserInfo.ID), new string[] { }, applicationName));

      return logonContext.SessionId;
    }

    /// <summary>
    /// Reads keys with interception, so nothing appears while typing. Backspace drops the last
    /// character and is ignored when input is empty, Enter ends input, and every other key, control
    /// keys included, appends its KeyChar. Asterisks, one per stored character, are written only
    /// after Enter: "ab", Backspace, "c" writes "**".
    /// </summary>
    public static string ReturnPassword()
    {
      string input = "";

      var consoleKeyInfo = Console.ReadKey(true);
      while (consoleKeyInfo.Key != ConsoleKey.Enter)
      {
        if (consoleKeyInfo.Key != ConsoleKey.Backspace)
        {
          input += consoleKeyInfo.KeyChar;
          consoleKeyInfo = Console.ReadKey(true);
        }

        else if (consoleKeyInfo.Key == ConsoleKey.Backspace)
        {
          if (!string.IsNullOrEmpty(input))
          {
            input = input.Substring(0, input.Length - 1);
          }
          consoleKeyInfo = Console.ReadKey(true);
        }
      }

      for (int i = 0; i < input.Length; i++) Console.Write("*");

      return input;
    }

  }
}
