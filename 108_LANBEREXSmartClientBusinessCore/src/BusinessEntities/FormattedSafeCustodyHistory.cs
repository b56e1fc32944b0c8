/*
 * Wraps a SafeCustodyHistory entry and adds display text for the employee and for the action
 * taken, XML output, and ordering by text. WriteXml emits one SafeCustodyHistory element, whose
 * attributes DocumentXmlUtils takes from this object.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Xml;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    public class FormattedSafeCustodyHistory : SafeCustodyHistoryDecorator, IComparable
    {

        public FormattedSafeCustodyHistory()
            : base(new SafeCustodyHistory())
        {
        }

        public FormattedSafeCustodyHistory(SafeCustodyHistory inner)
            : base(inner)
        {
        } 

        protected override void OnDecorate(SafeCustodyHistory inner)
        {
            base.OnDecorate(inner);
        }

        #region XR2 Only

        public string EmployeeName
        {
            // Yields null when no employee is set. Otherwise it reads Entity.FullName without
            // checking Entity for null.
            get { return Employee == null ? null : Employee.Entity.FullName; }
        }

        public string ActionPerformed
        {
            get { return LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName(ActionType); }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SafeCustodyHistory");
            DocumentXmlUtils.WriteAttributes(writer, this);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Orders entries by their ToString text. A null argument sorts before this entry (the
        /// result is 1). Any object that is not a FormattedSafeCustodyHistory throws
        /// ArgumentException, so a list that mixes types cannot be sorted.
        /// </summary>
        public int CompareTo(object other)
        {
            if (other == null) return 1;

            FormattedSafeCustodyHistory orig = other as FormattedSafeCustodyHistory;
            if (orig != null)
                return this.ToString().CompareTo(other.ToString());
            else
                throw new ArgumentException();
        }
        #endregion

    }
}
