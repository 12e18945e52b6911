/*
 * Carries the construction settings for a 7032D instrument. It fixes the inlet type as E7032D for
 * the base class, then stores the extra IMS port numbers, the two-way valve controller type, the
 * GC type and the IMS run current.
 */
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Belrador.IMS.Valves;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D
{
    public sealed class Instrument7032DParameters : RotaryInstrumentParametersBase
    {
        /// <summary>
        /// gcType, the IMS ports, the valve type and the run current are kept here and never passed
        /// to the base constructor.
        /// </summary>
        public Instrument7032DParameters(IEventAggregator eventAggregator, 
            string calibrationPath, 
            string settingsPath, 
            string instrumentName, 
            byte boardNumber,
            byte unicardComport, 
            byte imsStreamComport, 
            byte imsLoopComport, 
            PositionViewModelBase positionViewModel,
            ValveControllerType twoWayValveType,
            GCType gcType,
            string logDirectory,
            byte iMSRunCurrent) : base(RotaryInletTypes.E7032D, 
            eventAggregator, 
            calibrationPath, 
            settingsPath, 
            instrumentName, 
            boardNumber,
            unicardComport, 
            positionViewModel, 
            logDirectory)
        {
            IMSStreamComport = imsStreamComport;
            // The imsLoopComport argument is stored under the name IMSTwoWayValveComport.
            IMSTwoWayValveComport = imsLoopComport;
            TwoWayValveType = twoWayValveType;
            IMSRunCurrent = iMSRunCurrent;
            GCType = gcType;
        }

        public byte IMSStreamComport { get; }
        public byte IMSTwoWayValveComport { get; }
        public byte IMSRunCurrent { get; }
        public ValveControllerType TwoWayValveType { get; }

        /// <summary>
        /// The private setter is used only in this constructor, so the value never changes after
        /// construction.
        /// </summary>
        public GCType GCType { get; private set; }
    }
}
