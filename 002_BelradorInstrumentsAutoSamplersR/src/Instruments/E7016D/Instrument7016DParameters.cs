/*
 * Parameter set for the 7016D inlet. It fixes the inlet type to E7016D and passes the common
 * values to the base. It also keeps one extra value, the IMS comport, which Instrument7016D uses
 * to decide how to build its IMS controller.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D
{
    public sealed class Instrument7016DParameters : RotaryInstrumentParametersBase
    {
        public Instrument7016DParameters(IEventAggregator eventAggregator, 
            string calibrationPath, 
            string settingsPath,
            string instrumentName, 
            byte boardNumber, 
            byte unicardComport,
            byte imsComport,
            PositionViewModelBase positionViewModel, 
            string logDirectory) 
            : base(RotaryInletTypes.E7016D, eventAggregator, calibrationPath, settingsPath, instrumentName, boardNumber, unicardComport, positionViewModel, logDirectory)
        {
            IMSComport = imsComport;
        }

        /// <summary>
        /// Set only in the constructor. A value of 0 makes Instrument7016D build a parameterless
        /// IMSController.
        /// </summary>
        public byte IMSComport { get; private set; }
    }
}
