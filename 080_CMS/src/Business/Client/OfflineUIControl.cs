/*
 * Lightweight UI control description used for offline attributes. It carries a class name and
 * attribute table that FromXML sets from the uicontrol value.
 */
using System.Collections;
using CMS.Business.DataDriven;

namespace CMS.Business.Client
{
    public class OfflineUIControl : AbstractClassInitialiser, IUIControl
    {
        #region Constructors

        public OfflineUIControl()
        {
        }

        public OfflineUIControl(string uiClass)
            : base(uiClass)
        {
        }

        #endregion

        #region Method.Implementation.ICloneable

        /// <summary>
        /// Hashtable.Clone is shallow, so the copy gets its own table but shares the value objects
        /// with the original.
        /// </summary>
        public object Clone()
        {
            OfflineUIControl obj = new OfflineUIControl();
            obj.ClassName = ClassName;
            obj.Attributes = Attributes.Clone() as Hashtable;
            return obj;
        }


        #endregion Method.Implementation.ICloneable
    }
}
