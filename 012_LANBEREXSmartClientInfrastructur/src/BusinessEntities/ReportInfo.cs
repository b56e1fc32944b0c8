/*
 * Holds a report's identity, a name plus a context, and its metadata for data-contract transfer,
 * with a shallow clone and a controller built by reflection from a stored type.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Represents information about a report.
    /// </summary>
    [DataContract]
    public class ReportInfo : ICloneable
    {
        [DataMember]
        private string reportName;

        [DataMember]
        private string context;

        /// <summary>
        /// Reports created with only a name get the context "Global", so ReportID becomes e.g.
        /// "Sales/Global".
        /// </summary>
        public ReportInfo( string reportName )
            : this( reportName, "Global" )
        { }

        public ReportInfo( string reportName, string context )
        {
            // A null or empty report name is rejected before any field is set.
            if ( string.IsNullOrEmpty( reportName ) )
                throw new ArgumentNullException( "value" );

            this.reportName = reportName;
            // An empty context is stored as null; ReportID then reads "Sales/", since
            // concatenating null adds nothing.
            this.context = ( string.IsNullOrEmpty( context ) ) ? null : context;
        }

        public ReportInfo( string reportName, string context, Type controller )
        {
            if ( string.IsNullOrEmpty( reportName ) )
                throw new ArgumentNullException( "value" );

            this.reportName = reportName;
            this.context = ( string.IsNullOrEmpty( context ) ) ? null : context;
            this.Controller = controller;
        }

        [DataMember]
        public bool ShowInReportBrowser { get; set; }

        /// <summary>
        /// Neither this flag nor Controller carries DataMember, so data-contract serialization
        /// leaves them out.
        /// </summary>
        private bool _isCustomisable;

        /// <summary>
        /// Gets or sets a bool indicating whether the report 
        /// can be customisable by the user.
        /// </summary>
        public bool IsCustomisable
        {
            get { return _isCustomisable; }
            set { _isCustomisable = value; }
        }

        public string ReportName
        {
            get { return reportName; }
        }

        public string Variation
        {
            get { return context; }
        }

        public string ReportID
        {
            // Combines name and context, so two reports with the same name differ by context.
            get { return reportName + "/" + context; }
        }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string[] Categories { get; set; }

        [DataMember]
        public byte[] Definition { get; set; }

        [DataMember]
        public Type DefinitionType { get; set; }

        [DataMember]
        public ReportDefinitionSource DefinitionSource { get; set; }

        [DataMember]
        public byte[] HashCode { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        public Type Controller { get; set; }

        public IReportController MakeController()
        {
            if ( Controller == null )
                return null;

            // Needs a public parameterless constructor on the controller type; each call builds a
            // new controller instance.
            return ( IReportController )Controller
                .GetConstructor( Type.EmptyTypes )
                .Invoke( null );
        }

        public object Clone()
        {
            // The copy is shallow: the Categories, Definition and HashCode arrays are shared with
            // the original.
            return MemberwiseClone();
        }
    }
}
