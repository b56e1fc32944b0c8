/*
 * Declares the "Discard Check Out" feature through IFeaturePluginDisallowByDefault, with constant
 * Name and version "1.0".
 */
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class DiscardCheckoutFeaturePlugin: IFeaturePluginDisallowByDefault
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return @"Discard Check Out"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
