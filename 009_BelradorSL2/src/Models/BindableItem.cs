/*
 * Wraps one value with a fixed name and raises PropertyChanged through Prism's SetProperty, which
 * skips the notification when the new value equals the old one.
 */
using Prism.Mvvm;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    public class BindableItem<TValue> : BindableBase
    {
        private TValue _Value;

        #region Constructor

        public BindableItem(string name)
        {
            Name = name;
        }
        #endregion

        #region Properties

        public string Name { get; private set; }


        public TValue Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // The notification uses Name as the property name, not Value.
                SetProperty(ref _Value, value, Name);
            }
        }
        #endregion
    }
}
