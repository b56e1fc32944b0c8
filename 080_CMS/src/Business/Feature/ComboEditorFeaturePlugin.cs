/*
 * Declares the "Drop Down Editor" feature through IFeaturePluginDisallowByDefault; Name and
 * Version are constants, version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class ComboEditorFeaturePlugin: IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Drop Down Editor"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
