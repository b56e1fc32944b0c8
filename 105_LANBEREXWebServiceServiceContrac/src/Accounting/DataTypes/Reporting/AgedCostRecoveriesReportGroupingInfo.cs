/*
 * Keeps a grouping option's display name in a fixed English form while showing it in the current
 * UI language. The setter turns the localized "Acting Person" and "Responsible Person" text back
 * into those English phrases before storing. The getter swaps the English phrases for the
 * localized ones on every read.
 */
using LANBEREX.Infrastructure.Interface;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    public class AgedCostRecoveriesReportGroupingInfo : EnumInfo
    {
        /// <summary>
        /// Holds only the English form. It starts empty, and the setter cannot store null, so the
        /// getter's Contains calls never see null.
        /// </summary>
        private string displayName = string.Empty;
        public override string DisplayName
        {
            get
            {
                string _displayName = string.Empty;
                _displayName = displayName;
                if (_displayName.Contains("Acting Person"))
                {
                    _displayName = _displayName.Replace("Acting Person", UIResources.ActingPerson);
                }
                if (_displayName.Contains("Responsible Person"))
                {
                    _displayName = _displayName.Replace("Responsible Person", UIResources.ResponsiblePerson);
                }
                return _displayName;
            }
            set
            {
                // A null value throws here before anything is stored, so the field never becomes
                // null.
                string _displayName = value.ToString();
                if (_displayName.Contains(UIResources.ActingPerson))
                {
                    _displayName = _displayName.Replace(UIResources.ActingPerson, "Acting Person");
                }
                if (_displayName.Contains(UIResources.ResponsiblePerson))
                {
                    _displayName = _displayName.Replace(UIResources.ResponsiblePerson, "Responsible Person");
                }
                displayName = _displayName;
            }        
        }
    }
}
