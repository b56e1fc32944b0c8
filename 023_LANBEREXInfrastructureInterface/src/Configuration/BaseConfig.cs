/*
 * An abstract base for data-contract configuration objects that raises PropertyChanged for
 * subclasses through OnNotifyPropertyChanged, which fires only when handlers are attached.
 * Initialize runs from the constructor and again before deserialization, because the data contract
 * serializer does not call constructors.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Configuration
{
    [DataContract]
    public abstract class BaseConfig : INotifyPropertyChanged
    {
        protected BaseConfig()
        {
            Initialize();
        }

        [OnDeserializing]
        void OnDeserialized(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnNotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
