/*
 * Window smart part info that can also carry a ribbon page category, supplied through the
 * three-argument constructor or the property.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraBars.Ribbon;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class RibbonWindowSmartPartInfo : WindowSmartPartInfo, ISmartPartInfo
    {
        DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory;

        public RibbonWindowSmartPartInfo() : base() { }

        /// <summary>
        /// Title and description are set after the parameterless base constructor has run.
        /// </summary>
        public RibbonWindowSmartPartInfo(string title, string description)
            : this()
        {
            this.Title = title;
            this.Description = description;
        }

        public RibbonWindowSmartPartInfo(string title, string description, RibbonPageCategory pageCategory)
            : this(title, description)
        {
            this.ribbonPageCategory = pageCategory;
        }

        #region WorkItem Extensions

        /// <summary>
        /// Stays null unless it is given through the constructor or this setter.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonPageCategory RibbonPageCategory
        {
            get { return ribbonPageCategory; }
            set { ribbonPageCategory = value; }
        }

        #endregion
    }
}
