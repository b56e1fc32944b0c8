/*
 * Declares the "Edit Advanced Form Properties" feature at version 1.0 through
 * IFeaturePluginDisallowByDefault rather than IFeaturePlugin; both properties return constants.
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class AdvancedPropertiesEditorFeaturePlugin : IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Edit Advanced Form Properties"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
