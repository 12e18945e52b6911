/*
 * Parameter set for the placeholder rotary inlet. It hands the base the Error inlet type, no event
 * aggregator, the fixed name "DisabledRotary" and a Unicard comport of 0. Only the paths, board
 * number, position view model and log directory come from the caller.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary
{
    public sealed class DisabledRotaryParameters : RotaryInstrumentParametersBase
    {
        public DisabledRotaryParameters(string calibrationPath, string settingsPath, byte boardNumber, PositionViewModelBase positionViewModel, string logDirectory)
            : base(RotaryInletTypes.Error, null, calibrationPath, settingsPath, "DisabledRotary", boardNumber, 0, positionViewModel, logDirectory)
        {
        }
    }
}
