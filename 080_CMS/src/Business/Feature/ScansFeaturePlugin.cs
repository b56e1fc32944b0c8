/*
 * Declares the "Scans" feature as an IFeaturePlugin whose Name and Version are constant strings,
 * version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class ScansFeaturePlugin : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return "Scans"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
