using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// An entry that the balance grids bind to: it announces its changes as they are made.
    /// </summary>
    public abstract class UIBindingEntity : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void NotifyPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }
}
