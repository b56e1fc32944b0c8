/*
 * Defines a folder tree node carried inside recommendations, and reads a bridge's pipe name and
 * base URI from the user's environment variables.
 */
namespace CMS.Ui.Office.AddIns
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Has no DataContract attribute, so DataContractSerializer writes its public read/write
  /// properties; Id -1 and an empty Name are the defaults.
  /// </summary>
  public class Folder
  {
    private List<Folder> children = new List<Folder>();
    private int id = -1;
    private string name = string.Empty;

    public Folder()
    {
    }

    public List<Folder> Children
    {
      get
      {
        return children;
      }

      set
      {
        children = value;
      }
    }

    public int Id
    {
      get
      {
        return id;
      }

      set
      {
        id = value;
      }
    }

    public string Name
    {
      get
      {
        return name;
      }

      set
      {
        name = value;
      }
    }
  }

  public class ExcelBridgeConstants
  {
    public static readonly string PIPEENV = "OEExcelPipe";
    public static readonly string URIENV = "OEExcelUri";

    public static string PIPENAME
    {
      get
      {
        // Only the user-level variable is read; if it is unset this returns null.
        return Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User);
      }
    }

    public static string URI
    {
      get
      {
        return Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User);
      }
    }
  }
}
