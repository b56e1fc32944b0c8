/*
 * Declares the "Appointments" feature as an IFeaturePlugin; Name and Version return fixed strings,
 * with the version "1.0".
 */
using System;
using CMS.Business.Feature.Shared;

namespace CMS.Business.Feature
{
    public class AppointmentFeaturePlugin : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        public string Name
        {
            get { return "Appointments"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        #endregion IFeaturePlugin Members
    }
}
