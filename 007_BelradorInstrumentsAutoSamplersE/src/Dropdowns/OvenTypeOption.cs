/*
 * Pairs an OvenTypes value with a label for a selectable option. Both are fixed in a constructor
 * and read through getter-only properties, so BindableBase never has a property change to
 * announce.
 */
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Prism.Mvvm;


namespace Belrador.Instruments.AutoSamplers.E7650.Dropdowns
{
    public class OvenTypeOption : BindableBase
    {
        private readonly OvenTypes _OvenTypeValue;
        private readonly string _DisplayName;

        /// <summary>
        /// With no arguments the option stands for OvenTypes.Disabled.
        /// </summary>
        public OvenTypeOption()
        {
            _DisplayName = "Default";
            _OvenTypeValue = OvenTypes.Disabled;
        }

        public OvenTypeOption(string displayName, OvenTypes ovenTypeValue)
        {
            _DisplayName = displayName;
            _OvenTypeValue = ovenTypeValue;
        }
        public OvenTypes OvenTypeValue
        {
            get
            {
                return _OvenTypeValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
        }
    }
}
