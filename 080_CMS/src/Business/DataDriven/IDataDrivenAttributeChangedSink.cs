/*
 * A receiver called with a data-driven attribute and its previous value when the attribute
 * changes.
 */
using CMS.Business.User;
using log4net;

namespace CMS.Business.DataDriven
{
    public interface IDataDrivenAttributeChangedSink
    {
        void OnDataDrivenAttributeChanged(DataDrivenAttribute attribute, object oldValue);
    }
}
