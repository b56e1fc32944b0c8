/*
 * Describes one precedent template: a file location, a logical path, a tag list and a timestamp,
 * with derived views over the path and the tags. Equals compares templates by ID alone.
 */
using System;
using System.Text;
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Doc;
using System.Collections.Generic;

namespace CMS.Business.Precedent
{
  [Serializable]
  public class PrecedentTemplateInfo : InfoBase
  {
    public static string REQUIRED_PRECEDENTS = "Mandatory Documents";

    protected string location = null;
    protected string path = null;
    protected ArrayList tags = null;
    protected DateTime timestamp = DateTime.Now;

    /// <summary>
    /// Leaves the timestamp at construction time and gives an empty, non-null tag list, which Clone
    /// relies on when it appends tags.
    /// </summary>
    public PrecedentTemplateInfo() : base(0, string.Empty)
    {
      Location = string.Empty;
      path = string.Empty;
      Tags = new ArrayList(0);
    }

    public PrecedentTemplateInfo(int id, string name, string location, string logicalPath, ArrayList tags, DateTime timestamp) : 
  	base(id, name)
    {
      Location = location;
      LogicalPath = logicalPath;
      Tags = tags;
      Timestamp = timestamp;
    }

    public override string ModelId
    {
      get { return "oe.precedenttemplate"; }
    }

    /// <summary>
    /// Copies the scalar fields and builds a fresh tag list holding the same elements, so adding or
    /// removing tags on the copy leaves the original's list untouched.
    /// </summary>
    public PrecedentTemplateInfo Clone()
    {
      PrecedentTemplateInfo temp = new PrecedentTemplateInfo();
      temp.ID = ID;
      temp.Name = Name;
      temp.LogicalPath = LogicalPath;
      temp.Location = Location;
      temp.Timestamp = Timestamp;
      temp.Tags.AddRange(Tags);

      return temp;
    }

    public string Location
    {
      get { return location; }
      set { location = value; }
    }

    public string LogicalPath
    {
      get { return path; }
      set { path = value; }
    }

    /// <summary>
    /// Parent part of the logical path with surrounding backslashes trimmed, so '\Letters\Client'
    /// becomes 'Letters'.
    /// </summary>
    public string Directory
    {
      get
      {
        if (path == null || path == string.Empty)
          return string.Empty;
        return System.IO.Path.GetDirectoryName(path).Trim('\\');
      }
    }

    /// <summary>
    /// Joins the logical path and the name with a backslash: 'Letters' and 'Welcome' give
    /// 'Letters\Welcome', and an empty path gives just the name.
    /// </summary>
    public string Precedent
    {
      get
      {
        StringBuilder temp = new StringBuilder();
        if ((path != null) && (path != string.Empty))
        {
          temp.Append(path);
          temp.Append(@"\");
        }
        temp.Append(Name);
        return temp.ToString();
      }
    }

    public ArrayList Tags
    {
      get { return tags; }
      set { tags = value; }
    }

    public DateTime Timestamp
    {
      get { return timestamp; }
      set { timestamp = value; }
    }

    /// <summary>
    /// Every tag must be a string; tags containing TagExtractor.COLON are kept in list order.
    /// </summary>
    public List<string> BarcodeTags
    {
      get
      {
        List<string> list = new List<string>();
        foreach (String tag in Tags)
        {
          if (tag.IndexOf(TagExtractor.COLON) != -1)
          {
            list.Add(tag);
          }
        }

        return list;
      }
    }

    /// <summary>
    /// Returns the first tag containing TagExtractor.DOT, or an empty string when none does.
    /// </summary>
    public string LetterheadTag
    {
      get
      {
        foreach (String tag in Tags)
        {
          if (tag.IndexOf(TagExtractor.DOT) != -1)
          {
            return tag;
          }
        }

        return string.Empty;
      }
    }

    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// A failed cast or a null argument is caught and reported as not equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      try
      {
        PrecedentTemplateInfo precInfo = (PrecedentTemplateInfo)obj;
        return (precInfo.ID == this.ID);
      }
      catch (Exception)
      {
        return false;
      }
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

  }
}
