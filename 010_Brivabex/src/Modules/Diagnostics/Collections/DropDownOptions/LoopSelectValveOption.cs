/*
 * Pairs a display label with a LoopValvePositions value to form one drop-down entry. The label
 * raises change notification through Prism's SetProperty, while the value is fixed at
 * construction. The parameterless constructor gives "Default" mapped to Unknown.
 */
using Brivabex.Infrastructure.Enums;
using Prism.Mvvm;

namespace Brivabex.Modules.Diagnostics.Collections.DropDownOptions
{
    public class LoopSelectValveOption : BindableBase
    {
        private string _DisplayName;
        public LoopSelectValveOption()
        {
            SetDisplayName("Default");
            LoopSelectValveValue = LoopValvePositions.Unknown;
        }

        public LoopSelectValveOption(string displayName, LoopValvePositions loopSelectValveValue)
        {
            SetDisplayName(displayName);
            LoopSelectValveValue = loopSelectValveValue;
        }

        /// <summary>
        /// Internal, so code in the same assembly can relabel an option after it is built; the
        /// LoopSelectValveValue stays unchanged because it has no setter.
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

        public LoopValvePositions LoopSelectValveValue { get; } 
    }
}
