/*
 * Declares the "Dictation" feature as an IFeaturePlugin whose Name and Version are constant
 * strings, version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class DictationFeaturePlugin : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return "Dictation"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
