/*
 * Loads precedent templates at startup and looks them up by ID or by repository-relative path.
 * Each lookup fetches the full list from PrecedentDataSession and scans it in order. Failures are
 * logged and rethrown as CMSException carrying a fixed message.
 */
using System;
using System.Collections;
using System.Text;

using CMS.Config;
using CMS.Data.Precedent;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Business.Precedent
{
  public class PrecedentTemplateMgmtSession : AMgmtSession
  {
    public PrecedentTemplateMgmtSession()
	{
	}

    public override string Name
    {
      get { return "PrecedentTemplateMgmtSession"; }
    }

    /// <summary>
    /// When a repository path is configured, GetTaggedFiles runs on it before the template list is
    /// fetched. The fetched iterator is discarded, so startup fails only if one of these calls
    /// throws.
    /// </summary>
    public override bool ComponentStartupPhase1()
    {
      string templatePath = CMSConfigurationSettings.AppSettings["cms.precedent.repository"];
      if (!string.IsNullOrEmpty(templatePath))
      {
        TagExtractor.GetTaggedFiles(templatePath, true);
      }
      GetAllPrecedentTemplates();

      return true;
    }

    public PrecedentTemplateIterator GetAllPrecedentTemplates()
    {
      try
      {
        return new PrecedentTemplateIterator(PrecedentDataSession.Instance.FindAll());
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        throw new Exceptions.CMSException(
          "PrecedentTemplateMgmtSession: Failed to GetAllPrecedentTemplates");
      }
    }

    /// <summary>
    /// Returns the first template with a matching ID, or null when none matches.
    /// </summary>
    public PrecedentTemplateInfo GetPrecedentTemplate(int precedentId)
    {
      try
      {
        ArrayList theList = PrecedentDataSession.Instance.FindAll();
        foreach (PrecedentTemplateInfo location in theList)
        {
          if (location.ID == precedentId)
          {
            return location;
          }
        }

        return null;
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        throw new Exceptions.CMSException(
          "PrecedentTemplateMgmtSession: Failed to GetPrecedentTemplate");
      }
    }

    public PrecedentTemplateInfo GetPrecedentTemplate(string path)
    {
      try
      {
        /* We need to prepend the templatepath to find the location. */
        StringBuilder fileLocStr = new StringBuilder();
        // The relative path is appended with no separator added, so one side must supply it: root
        // 'repo\' and 'a\b.doc' give 'repo\a\b.doc'.
        fileLocStr.Append(CMSConfigurationSettings.AppSettings["cms.precedent.repository"]);
        fileLocStr.Append(path);
        string fileLoc = fileLocStr.ToString();

        ArrayList theList = PrecedentDataSession.Instance.FindAll();
        foreach (PrecedentTemplateInfo location in theList)
        {
          // The comparison ignores case, so 'A\B.DOC' matches a stored 'a\b.doc'.
          if (String.Compare(location.Location, fileLoc, true) == 0)
          {
            return location;
          }
        }

        return null;
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        throw new Exceptions.CMSException(
          "PrecedentTemplateMgmtSession: Failed to GetPrecedentTemplate");
      }
    }
  }
}
