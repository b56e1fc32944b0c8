/*
 * Holds report descriptions and their variations in bindable form. ReportClass groups a name, an
 * ID, a default variation and a BindingList of variations. That list is created in the constructor
 * and again before deserialization, so it is never null after either path. ReportVariationInfo
 * raises PropertyChanged for its name and its Default, Modified and Error flags, and each of these
 * also raises "DisplayName". Clone gives a shallow copy.
 */
namespace LANBEREX.SmartClient.Accounting.Views {
    #region

    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    #endregion

    #region Public Classes and Interfaces

    public class ReportClass {
        #region Constructors and Destructors

        public ReportClass() {
            Initialize();
        }

        #endregion

        #region Public Properties

        public string Name { get; set; }

        public string ReportID { get; set; }

        public ReportVariationInfo Default { get; set; }

        /// <summary>
        /// The setter is private, so callers add and remove items on the existing list and cannot
        /// replace it.
        /// </summary>
        public BindingList<ReportVariationInfo> Variations { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Formatters that call OnDeserializing methods do not run the constructor, so without this
        /// step Variations would be null after deserialization.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc) {
            Initialize();
        }

        private void Initialize() {
            Variations = new BindingList<ReportVariationInfo>();
        }

        #endregion
    }

    public class ReportVariationInfo : INotifyPropertyChanged, ICloneable {
        #region Constructors and Destructors
        public ReportVariationInfo(string reportName) {
            ReportName = reportName;
        }

        #endregion

        #region Public Properties

        public string ReportName { get; private set; }

        public string ReportDisplayName { get; set; }

        /// <summary>
        /// Only an actual change of value raises notifications, so setting the same name twice
        /// raises nothing the second time.
        /// </summary>
        public string Name {
            get {
                return name;
            }
            set {
                if (name != value) {
                    name = value;
                    NotifyPropertyChanged("Name");
                    NotifyPropertyChanged("DisplayName");
                    // This writes the field, not the Modified property, so renaming sets the flag
                    // without raising a "Modified" notification.
                    ismodified = true;
                }
            }
        }

        public string Variation { get; set; }

        public string Description { get; set; }

        public object Report { get; set; }

        public Func<object> ReportConstructor { get; set; }

        /// <summary>
        /// Unlike Name, this setter and the Modified and Error setters raise notifications even
        /// when the value is unchanged.
        /// </summary>
        public bool Default {
            get {
                return isdefault;
            }
            set {
                isdefault = value;
                NotifyPropertyChanged("Default");
                NotifyPropertyChanged("DisplayName");
            }
        }

        public bool Modified {
            get {
                return ismodified;
            }
            set {
                ismodified = value;
                NotifyPropertyChanged("Modified");
                NotifyPropertyChanged("DisplayName");
            }
        }

        public bool Error {
            get {
                return iserror;
            }
            set {
                iserror = value;
                NotifyPropertyChanged("Error");
                NotifyPropertyChanged("DisplayName");
            }
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void NotifyPropertyChanged(string property) {
            // With no subscribers the event field is null, and this check skips raising it.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// MemberwiseClone copies the PropertyChanged delegate field, so the clone keeps the same
        /// subscribers and shares the Report object and ReportConstructor references.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }
        #endregion
        #region Fields
        private string name;
        private bool isdefault;

        private bool ismodified;
        private bool iserror;

        #endregion
    }

    #endregion
}
