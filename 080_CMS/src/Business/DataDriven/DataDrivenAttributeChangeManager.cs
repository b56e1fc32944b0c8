using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using DataDrivenAttributeChangedEvent = CMS.Business.DataDriven.DataDrivenAttribute.DataDrivenAttributeHandler;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Manages DataDriven attribute changes events.
    /// </summary>
    [Serializable]
    public class DataDrivenAttributeChangeManager
    {
        /// <summary>
        /// NonSerialized: after deserialization this field is null and the attribute subscriptions
        /// are gone, which is why Add re-creates it and every other member checks for null first.
        /// </summary>
        [NonSerialized]
        private Dictionary<DataDrivenAttribute, List<IDataDrivenAttributeChangedSink>> values = new Dictionary<DataDrivenAttribute, List<IDataDrivenAttributeChangedSink>>();

        /// <summary>
        /// Add a pair of data driven attribute and its receiving sink to be added to this manager.
        /// </summary>
        /// <param name="attribute">The changed attribute</param>
        /// <param name="sink">The changed sink to receive message if the correspondng attribute is changed.</param>
        public void Add(DataDrivenAttribute attribute, IDataDrivenAttributeChangedSink sink)
        {
            if (values == null)
            {
                values = new Dictionary<DataDrivenAttribute, List<IDataDrivenAttributeChangedSink>>();
            }

            if (values == null || !values.ContainsKey(attribute))
            {
                // Subscribes only when the first sink is added for an attribute, so each change
                // runs the handler once however many sinks there are. Adding the same sink twice
                // notifies it twice.
                attribute.DataDrivenAttributeChanged += OnDataDrivenAttributeChanged;
                values.Add(attribute, new List<IDataDrivenAttributeChangedSink>());
            }

            List<IDataDrivenAttributeChangedSink> listOfSinks = values[attribute];
            listOfSinks.Add(sink);

        }

        /// <summary>
        /// Remove all registered pairs of DataDriven attributes and receiving sinks.
        /// </summary>
        public void Clear()
        {
            if (values == null)
            {
                return;
            }

            // Copies the keys first because Remove changes the dictionary, and enumerating Keys
            // directly would throw InvalidOperationException.
            List<DataDrivenAttribute> attributeList = new List<DataDrivenAttribute>(values.Keys);
            foreach (DataDrivenAttribute attribute in attributeList)
            {
                Remove(attribute);
            }
        }
        /// <summary>
        /// Remove a data driven attribute and all associated sink registered.
        /// </summary>
        /// <param name="attribute">The data driven attribute that is to be removed, contains a list of sinks.</param>
        public void Remove(DataDrivenAttribute attribute)
        {

            if (values != null && values.ContainsKey(attribute))
            {
                // Unsubscribing stops the attribute from keeping this manager alive or calling it
                // after removal.
                attribute.DataDrivenAttributeChanged -= OnDataDrivenAttributeChanged;
                values.Remove(attribute);
            }

        }

        /// <summary>
        /// Sends the message to the corresponding sinks if the corresponding DataDriven attribute
        /// is changed.
        /// </summary>
        /// <param name="changedAttribute">The DataDriven attribute that is changed.</param>
        private void OnDataDrivenAttributeChanged(DataDrivenAttribute changedAttribute, Object oldValue)
        {
            // Covers a change raised after deserialization or after the attribute was removed.
            if (values == null || !values.ContainsKey(changedAttribute))
            {
                return;
            }

            List<IDataDrivenAttributeChangedSink> listOfSinks = values[changedAttribute];

            foreach (IDataDrivenAttributeChangedSink sink in listOfSinks)
            {
                try
                {
                    // Insures that the exception in the sink do not cause trouble for other sinks.
                    sink.OnDataDrivenAttributeChanged(changedAttribute, oldValue);
                }
                catch (Exception)
                {
                }
            }

        }
    }
}
