/*
 * Declares the "Workflow" feature through IFeaturePluginDisallowByDefault, with a constant Name
 * and version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class WorkflowFeaturePlugin : IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Workflow"; }
        }

        public string Version
        {
            get { return @"1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
