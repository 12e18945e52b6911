/*
 * Pairs a display label with a TrapValvePositions value to form one drop-down entry. The label
 * raises change notification through Prism's SetProperty, while the value is fixed at
 * construction. The parameterless constructor gives "Default" mapped to Unknown.
 */
using Brivabex.Infrastructure.Enums;
using Prism.Mvvm;

namespace Brivabex.Modules.Diagnostics.Collections.DropDownOptions
{
    public class TrapSelectValveOption : BindableBase
    {
        private string _DisplayName;
        public TrapSelectValveOption()
        {
            SetDisplayName("Default");
            TrapSelectValveValue = TrapValvePositions.Unknown;
        }

        public TrapSelectValveOption(string displayName, TrapValvePositions trapSelectValveValue)
        {
            SetDisplayName(displayName);
            TrapSelectValveValue = trapSelectValveValue;
        }

        /// <summary>
        /// Internal, so code in the same assembly can relabel an option after it is built;
        /// TrapSelectValveValue has no setter and stays as constructed.
        /// </summary>
        internal void SetDisplayName(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            private set { SetProperty(ref _DisplayName, value); }
        }

        public TrapValvePositions TrapSelectValveValue { get; }
    }
}
