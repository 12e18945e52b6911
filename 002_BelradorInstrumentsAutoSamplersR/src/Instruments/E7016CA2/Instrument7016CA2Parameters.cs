/*
 * Parameter set for the 7016CA2 inlet. It fixes the inlet type to E7016CA2 and passes every caller
 * value to the base unchanged, adding no fields of its own.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2
{
    public sealed class Instrument7016CA2Parameters : RotaryInstrumentParametersBase
    {
        /// <summary>
        /// RotaryInstrumentParametersFactory supplies unicardComport from the configuration
        /// override, or else from an FTDI Unicard lookup by instrument name and board number.
        /// </summary>
        public Instrument7016CA2Parameters(IEventAggregator eventAggregator,
            string calibrationPath,
            string settingsPath,
            string instrumentName,
            byte boardNumber,
            byte unicardComport,
            PositionViewModelBase positionViewModel,
            string logDirectory)
            : base(RotaryInletTypes.E7016CA2, eventAggregator, calibrationPath, settingsPath, instrumentName, boardNumber, unicardComport, positionViewModel, logDirectory)
        {
        }
    }
}
