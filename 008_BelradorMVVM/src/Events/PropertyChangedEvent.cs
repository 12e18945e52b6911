using Prism.Events;

namespace Belrador.MVVM.Events
{
    /// <summary>
    /// This can be used to map OnPropertyChanged events for creation of
    /// properties that need to handle additional behaviors outside of the
    /// standard BindableBase OnPropertyChanged methods.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class PropertyChangedEvent : PubSubEvent<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Prism needs a public parameterless constructor to create events through GetEvent.
        /// </summary>
        public PropertyChangedEvent()
        {

        }
    }
}
