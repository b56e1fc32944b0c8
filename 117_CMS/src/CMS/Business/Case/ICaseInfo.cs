/*
 * Describes one case record: its client, category, storage, instance, reference, dates, closed
 * flag and undertaking state, with display properties, a reference text search and reading and
 * writing through XML readers and writers.
 */
using CMS.Business.Util;
using System;
using System.Xml;
namespace CMS.Business.Case
{
    public interface ICaseInfo : IInfo
    {
        DateTime CaseDate { get; set; }
        string Category { get; set; }
        int ClientId { get; set; }
        string Storage { get; set; }
        bool Closed { get; set; }
        bool CompareCaseReference(string findText, bool matchCase, bool matchWholeWord);

        System.Collections.Generic.Dictionary<string, string> DisplayProperties { get; }

        bool Equals(object obj);

        void FromXML(XmlTextReader reader);

        int GetHashCode();

        string Instance { get; set; }

        string Reference { get; set; }

        /// <summary>
        /// The writer is passed by reference, so an implementation may replace the caller's writer
        /// object as well as write to it.
        /// </summary>
        void ToXML(ref XmlTextWriter writer);

        Undertakings Undertaking { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime ModifiedDate { get; set; }
    }
}
