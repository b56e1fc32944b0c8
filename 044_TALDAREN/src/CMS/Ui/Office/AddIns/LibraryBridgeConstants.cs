namespace CMS.Ui.Office.AddIns
{
  using System;

  /// <summary>
  /// The pipe name and URI are read from the user's environment on every access. Each one is null
  /// when its variable is unset.
  /// </summary>
  public class LibraryBridgeConstants
  {
    // The user's variables, else (under Mono, which keeps no user-level variables) the process's own.
    public static readonly string PIPEENV = "OELibraryPipe";
    public static readonly string URIENV = "OELibraryUri";

    public static string PIPENAME
    {
      get
      {
        return Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(PIPEENV);
      }
    }

    public static string URI
    {
      get
      {
        return Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(URIENV);
      }
    }
  }
}
