/*
 * Declares six case-related feature plug-ins, each returning a fixed Name and the version "1.0"
 * and holding no state. Move, Archive, Reactivate and Convert implement IFeaturePlugin. Edit
 * Archived and the redaction plug-in implement IFeaturePluginDisallowByDefault instead. All names
 * but the redaction one share the "Cases- " prefix.
 */
using System;

namespace CMS.Business.Feature
{
    public class MoveCaseFeaturePlugin : Shared.IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Cases- Move"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }

    public class ArchiveCaseFeaturePlugin : Shared.IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Cases- Archive"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }

    public class ReactivateCaseFeaturePlugin : Shared.IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Cases- Reactivate"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }

    public class ConvertCaseFeaturePlugin : Shared.IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Cases- Convert"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }

    /// <summary>
    /// Differs from the four plug-ins above only in implementing IFeaturePluginDisallowByDefault.
    /// </summary>
    public class CaseEditArchivedFeaturePlugin : Shared.IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Cases- Edit Archived"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }

    /// <summary>
    /// Also implements IFeaturePluginDisallowByDefault, and its Name does not carry the "Cases- "
    /// prefix.
    /// </summary>
    public class RedactIdentifyingInfoPlugin : Shared.IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Redact Indentifying Info"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
