/*
 * Parameter set for the 7032 inlet. It fixes the inlet type to E7032 and passes every caller value
 * to the base unchanged, adding no fields of its own.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032
{
    public sealed class Instrument7032Parameters : RotaryInstrumentParametersBase
    {
        /// <summary>
        /// RotaryInstrumentParametersFactory supplies unicardComport from the configuration
        /// override, or else from an FTDI Unicard lookup.
        /// </summary>
        public Instrument7032Parameters(IEventAggregator eventAggregator,
            string calibrationPath,
            string settingsPath,
            string instrumentName,
            byte boardNumber,
            byte unicardComport,
            PositionViewModelBase positionViewModel,
            string logDirectory)
            : base(RotaryInletTypes.E7032, eventAggregator, calibrationPath, settingsPath, instrumentName, boardNumber, unicardComport, positionViewModel, logDirectory)
        {
        }
    }
}
