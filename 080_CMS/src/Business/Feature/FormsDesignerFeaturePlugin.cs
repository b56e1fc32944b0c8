/*
 * Declares the "Forms Designer" feature through IFeaturePluginDisallowByDefault; Name and Version
 * are constants, version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class FormsDesignerFeaturePlugin : IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Forms Designer"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
