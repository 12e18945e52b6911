/*
 * Publishes valve calibration values through Prism's event aggregator by way of
 * DataModelPublisher, and exposes them as IValvesCalibrationModel. Both constructors turn on
 * property-change rebroadcast once the base is built. Every interface property reads and writes
 * the underlying DataModel directly, so this class keeps no copy of its own. ValvesCalibrationSub
 * is the read-only counterpart, built on DataModelSubscriber with the same model, event and
 * event-args types.
 */
using System;
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.ValveCalibration.Models;
using Prism.Events;

namespace Brivabex.Modules.ValveCalibration.ViewModels
{
    public sealed class ValvesCalibrationPub :
        DataModelPublisher<ValvesCalibrationModel, ValvesCalibrationChangedEvent, ValvesCalibrationChangedEventArgs, Object>,
        IValvesCalibrationModel
    {
        /// <summary>
        /// Passes only the aggregator, so the starting DataModel is whatever the base class
        /// supplies.
        /// </summary>
        public ValvesCalibrationPub(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // Both constructors make this call after the base is built; keep the two in step when
            // changing either one.
            EnableOnPropertyChangedRebroadcast();
        }

        /// <summary>
        /// Only callable from within this assembly. Hands the base a new ValvesCalibrationModel
        /// constructed from the given model, not the given instance itself, so the publisher holds
        /// a separate object from the one the caller holds.
        /// </summary>
        internal ValvesCalibrationPub(IEventAggregator eventAggregator, IValvesCalibrationModel valvesCalibrationModel)
            : base(eventAggregator, new ValvesCalibrationModel(valvesCalibrationModel))
        {
            EnableOnPropertyChangedRebroadcast();
        }

        #region IValvesCalibrationModel Implementation

        /// <summary>
        /// Like every property in this region, this holds no value itself: the getter returns and
        /// the setter assigns the same-named DataModel property, so a write here gets whatever
        /// handling the model applies on assignment.
        /// </summary>
        public double LoopLowerFlowVoltage
        {
            get { return DataModel.LoopLowerFlowVoltage; }
            set { DataModel.LoopLowerFlowVoltage = value; }
        }
        
        public double LoopLowerOffVoltage
        {
            get { return DataModel.LoopLowerOffVoltage; }
            set { DataModel.LoopLowerOffVoltage = value; }
        }
        
        public double LoopLowerStallVoltage
        {
            get { return DataModel.LoopLowerStallVoltage; }
            set { DataModel.LoopLowerStallVoltage = value; }
        }

        public double LoopTargetFlush
        {
            get { return DataModel.LoopTargetFlush; }
            set { DataModel.LoopTargetFlush = value; }
        }

        public double LoopTargetInline
        {
            get { return DataModel.LoopTargetInline; }
            set { DataModel.LoopTargetInline = value; }
        }

        public double LoopTargetOff
        {
            get { return DataModel.LoopTargetOff; }
            set { DataModel.LoopTargetOff = value; }
        }
        
        public double LoopUpperFlowVoltage
        {
            get { return DataModel.LoopUpperFlowVoltage; }
            set { DataModel.LoopUpperFlowVoltage = value; }
        }
        
        public double LoopUpperOffVoltage
        {
            get { return DataModel.LoopUpperOffVoltage; }
            set { DataModel.LoopUpperOffVoltage = value; }
        }
        
        public double LoopUpperStallVoltage
        {
            get { return DataModel.LoopUpperStallVoltage; }
            set { DataModel.LoopUpperStallVoltage = value; }
        }
        
        public double TrapLowerFlowVoltage
        {
            get { return DataModel.TrapLowerFlowVoltage; }
            set { DataModel.TrapLowerFlowVoltage = value; }
        }
        
        public double TrapLowerOffVoltage
        {
            get { return DataModel.TrapLowerOffVoltage; }
            set { DataModel.TrapLowerOffVoltage = value; }
        }
        
        public double TrapLowerStallVoltage
        {
            get { return DataModel.TrapLowerStallVoltage; }
            set { DataModel.TrapLowerStallVoltage = value; }
        }

        public double TrapTargetM1M2
        {
            get { return DataModel.TrapTargetM1M2; }
            set { DataModel.TrapTargetM1M2 = value; }
        }

        public double TrapTargetM2M3
        {
            get { return DataModel.TrapTargetM2M3; }
            set { DataModel.TrapTargetM2M3 = value; }
        }

        public double TrapTargetOff
        {
            get { return DataModel.TrapTargetOff; }
            set { DataModel.TrapTargetOff = value; }
        }

        public double TrapUpperFlowVoltage
        {
            get { return DataModel.TrapUpperFlowVoltage; }
            set { DataModel.TrapUpperFlowVoltage = value; }
        }
        
        public double TrapUpperOffVoltage
        {
            get { return DataModel.TrapUpperOffVoltage; }
            set { DataModel.TrapUpperOffVoltage = value; }
        }
        
        public double TrapUpperStallVoltage
        {
            get { return DataModel.TrapUpperStallVoltage; }
            set { DataModel.TrapUpperStallVoltage = value; }
        }
        
        /// <summary>
        /// The one int-typed member of the interface; every other property here is a double.
        /// </summary>
        public int ValveMovementAttempts
        {
            get { return DataModel.ValveMovementAttempts; }
            set { DataModel.ValveMovementAttempts = value; }
        }
        
        #endregion IValvesCalibrationModel Implementation
    }
}
