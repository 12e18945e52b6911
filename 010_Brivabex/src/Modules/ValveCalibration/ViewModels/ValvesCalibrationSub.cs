/*
 * Subscribes to valve calibration changes through Prism's event aggregator by way of
 * DataModelSubscriber, and exposes the received values as IValvesCalibrationModel. Every property
 * is getter-only and reads DataModel on each access, so the values seen here follow whatever the
 * base class holds. ValvesCalibrationPub is the writable side with matching type arguments.
 */
using System;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.ValveCalibration.Models;
using Prism.Events;

namespace Brivabex.Modules.ValveCalibration.ViewModels
{
    internal sealed class ValvesCalibrationSub :
        DataModelSubscriber<ValvesCalibrationModel, ValvesCalibrationChangedEvent, ValvesCalibrationChangedEventArgs, Object>,
        IValvesCalibrationModel
    {
        /// <summary>
        /// Takes no aggregator, so nothing ties this instance to an event aggregator at
        /// construction; the base's parameterless constructor decides what DataModel holds.
        /// </summary>
        public ValvesCalibrationSub()
        {
        }
        
        /// <summary>
        /// Both internal constructors pass true as the base's final argument. The public
        /// constructor does not pass it at all.
        /// </summary>
        internal ValvesCalibrationSub(IEventAggregator eventAggregator)
            : base(eventAggregator, true)
        {
        }
        
        /// <summary>
        /// Seeds the base with a new ValvesCalibrationModel built from the given model rather than
        /// with the caller's own instance.
        /// </summary>
        internal ValvesCalibrationSub(IEventAggregator eventAggregator, IValvesCalibrationModel valvesCalibrationModel)
            : base(eventAggregator, new ValvesCalibrationModel(valvesCalibrationModel), true)
        {
        }

        #region IValvesCalibrationModel Implementation

        /// <summary>
        /// Getter-only, like every member of this region, so no value can be assigned through this
        /// class; writes go through the publisher or the model itself.
        /// </summary>
        public double LoopLowerFlowVoltage
        {
            get { return DataModel.LoopLowerFlowVoltage; }
        }

        public double LoopLowerOffVoltage
        {
            get { return DataModel.LoopLowerOffVoltage; }
        }

        public double LoopLowerStallVoltage
        {
            get { return DataModel.LoopLowerStallVoltage; }
        }

        public double LoopTargetFlush
        {
            get { return DataModel.LoopTargetFlush; }
        }

        public double LoopTargetInline
        {
            get { return DataModel.LoopTargetInline; }
        }

        public double LoopTargetOff
        {
            get { return DataModel.LoopTargetOff; }
        }

        public double LoopUpperFlowVoltage
        {
            get { return DataModel.LoopUpperFlowVoltage; }
        }

        public double LoopUpperOffVoltage
        {
            get { return DataModel.LoopUpperOffVoltage; }
        }

        public double LoopUpperStallVoltage
        {
            get { return DataModel.LoopUpperStallVoltage; }
        }

        public double TrapLowerFlowVoltage
        {
            get { return DataModel.TrapLowerFlowVoltage; }
        }

        public double TrapLowerOffVoltage
        {
            get { return DataModel.TrapLowerOffVoltage; }
        }

        public double TrapLowerStallVoltage
        {
            get { return DataModel.TrapLowerStallVoltage; }
        }

        public double TrapTargetM1M2
        {
            get { return DataModel.TrapTargetM1M2; }
        }
        public double TrapTargetM2M3
        {
            get { return DataModel.TrapTargetM2M3; }
        }

        public double TrapTargetOff
        {
            get { return DataModel.TrapTargetOff; }
        }
        
        public double TrapUpperFlowVoltage
        {
            get { return DataModel.TrapUpperFlowVoltage; }
        }

        public double TrapUpperOffVoltage
        {
            get { return DataModel.TrapUpperOffVoltage; }
        }

        public double TrapUpperStallVoltage
        {
            get { return DataModel.TrapUpperStallVoltage; }
        }
        
        public int ValveMovementAttempts
        {
            get { return DataModel.ValveMovementAttempts; }
        }
        
        #endregion IValvesCalibrationModel Implementation
    }
}
