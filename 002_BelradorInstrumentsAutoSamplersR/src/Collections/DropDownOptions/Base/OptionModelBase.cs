/*
 * Holds an immutable label and value pair for dropdown options, generic over the value type. Both
 * fields are read-only and set only by a constructor, so an option never raises change
 * notifications after creation.
 */
using Prism.Mvvm;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions.Base
{
    public abstract class OptionModelBase<TValue> : BindableBase
    {
        private readonly TValue _Value;

        private readonly string _DisplayName;

        /// <summary>
        /// With no arguments the label is "Default" and the value is default(TValue), for example 0
        /// for an int or null for a class.
        /// </summary>
        public OptionModelBase()
        {
            _DisplayName = "Default";
            _Value = default(TValue);
        }

        public OptionModelBase(
                string displayName,
                TValue value)
        {
            _DisplayName = displayName;
            _Value = value;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public TValue Value
        {
            get { return _Value; }
        }
    }
}
