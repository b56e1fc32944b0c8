using System;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// This formatter sets the value of the attribute to the file extension of the current value.
	/// </summary>
	[Serializable]
	public class DocumentExtensionFormatter : AttributeCalculationFormatter
	{
        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string DisplayName
        {
			get { return "Document Extension Formatter"; }
		}

        /// <summary>
        /// Formats a data driven file document attribute
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                // Exactly one source attribute is required. Otherwise the current value is
                // returned.
                if (attributeList.Count != 1)
                    return ddAttr.Value;
                IDataDrivenAttribute drAttr = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);
                // Only string values are used as file names.
                if (drAttr != null && drAttr.Value != null && drAttr.Value is string)
                    return FileSystemLayer.GetExtension(drAttr.Value as string);
                return ddAttr.Value;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ddAttr.Value;
            }
        }

    }
}
