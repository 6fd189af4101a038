using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alteza.Mobile.Model.Base
{
    /// <summary>
    /// Base of the models and view models that the views bind to.
    /// </summary>
    public class NotifyPropertyChange : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and always raises PropertyChanged, even when the value is unchanged:
        /// some setters assign the field before calling this, and still expect the view to refresh.
        /// </summary>
        protected void SetPropertyValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A shallow copy that does not take over the listeners of this instance.
        /// </summary>
        protected NotifyPropertyChange CloneWithoutListeners()
        {
            var clone = (NotifyPropertyChange)MemberwiseClone();
            clone.PropertyChanged = null;
            return clone;
        }
    }
}
