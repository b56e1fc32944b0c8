/*
 * Writes data-driven debug lines only when the logger's debug level and the cms.debug.datadriven
 * setting, which defaults to false, are both on. The overloads take a bare message, an info or a
 * descriptor and pass them into one formatter. A null argument is logged with the invalid id and
 * the model text "null".
 */
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Business.DataDriven {
  public class DataDrivenLogUtil {
    /// <summary>
    /// A static initializer reads the setting once per type load, so later configuration changes
    /// are not seen.
    /// </summary>
    private static bool Enabled = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.debug.datadriven", false);

    public static void Debug(string value) {
      Debug(value, InfoBase.INVALID_ID, string.Empty);
    }
    public static void Debug(string value, IInfo info) {
      if (info == null) {
        Debug(string.Format("Info is null:{0}", value), InfoBase.INVALID_ID, "null");
      } else {
        Debug(value, info.ID, info.ModelId);
      }
    }
    public static void Debug(string value, IDDInfoDescriptor infoDes) {
      if (infoDes == null) {
        Debug(string.Format("InfoDes is null:{0}", value), InfoBase.INVALID_ID, "null");
      } else {
        Debug(value, infoDes.ID, infoDes.ModelId);
      }
    }
    /// <summary>
    /// With user 7, info 12, model "page" and value "x", the line is "DD7:12:page: x".
    /// </summary>
    public static void Debug(string value, int infoId, string modelId) {
      try {
        if (CMSLogger.Logger.IsDebugEnabled && Enabled)
          CMSLogger.Logger.Debug(string.Format("DD{0}:{1}:{2}: {3}", UserLogonContextHelper.LoggedOnUserId, infoId, modelId, value));
      } catch (System.Exception ex) {
        // Errors from the user lookup or the formatting are logged as errors and not rethrown, so
        // a failed debug line does not interrupt the caller.
        CMSLogger.Logger.Error(ex);
      }
    }
  }
}
