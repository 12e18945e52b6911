/*
 * Holds the valve calibration settings for the trap and loop rotary valves: stall, flow and off
 * voltages on the upper and lower side, a target voltage for each valve position, and the number
 * of valve movement attempts. Every setter goes through BindableBase.SetProperty, so bound views
 * are told of changes. An instance can start empty and be filled by SetDefaultValues, be copied
 * property by property from any IValvesCalibrationModel through reflection, or be duplicated with
 * ShallowClone. The class is marked Serializable.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Brivabex.Modules.ValveCalibration.Models
{
    [Serializable]
    public class ValvesCalibrationModel : BindableBase, IFileModel<ValvesCalibrationModel>, IShallowCloneable<ValvesCalibrationModel>, IValvesCalibrationModel
    {
        #region Fields
        private double _LoopLowerFlowVoltage;
        private double _LoopLowerOffVoltage;
        private double _LoopLowerStallVoltage;
        private double _LoopTargetFlush;
        private double _LoopTargetInline;
        private double _LoopTargetOff;
        private double _LoopUpperFlowVoltage;
        private double _LoopUpperOffVoltage;
        private double _LoopUpperStallVoltage;      
        private double _TrapLowerFlowVoltage;
        private double _TrapLowerOffVoltage;
        private double _TrapLowerStallVoltage;
        private double _TrapTargetM1M2;
        private double _TrapTargetM2M3;
        private double _TrapTargetOff;
        private double _TrapUpperFlowVoltage;
        private double _TrapUpperOffVoltage;
        private double _TrapUpperStallVoltage;
		private int _ValveMovementAttempts;
        #endregion

        #region Construction
        /// <summary>
        /// Leaves every value at zero until SetDefaultValues or the setters fill them.
        /// </summary>
        public ValvesCalibrationModel()
        {
        }

        /// <summary>
        /// Copies by name: for each public property of this class, the same-named property is read
        /// from the runtime type of copy and written here. Any exception is swallowed, for example
        /// a null copy or a source type lacking one of these properties, where GetProperty returns
        /// null. The properties not yet copied then stay at zero, and since GetProperties has no
        /// guaranteed order, which ones were copied cannot be predicted.
        /// </summary>
        internal ValvesCalibrationModel(IValvesCalibrationModel copy)
        {
            try
            {
                var properties = this.GetType().GetProperties();
                var type = copy.GetType();

                foreach (var property in properties)
                {
                    property.SetValue(this, type.GetProperty(property.Name).GetValue(copy));
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every property below follows this pattern: SetProperty updates the field and raises
        /// PropertyChanged only when the new value differs from the old one.
        /// </summary>
        public double LoopLowerFlowVoltage
        {
            get { return _LoopLowerFlowVoltage; }
            set { SetProperty(ref _LoopLowerFlowVoltage, value); }
        }
        public double LoopLowerOffVoltage
        {
            get { return _LoopLowerOffVoltage; }
            set { SetProperty(ref _LoopLowerOffVoltage, value); }
        }
        public double LoopLowerStallVoltage
        {
            get { return _LoopLowerStallVoltage; }
            set { SetProperty(ref _LoopLowerStallVoltage, value); }
        }
        public double LoopTargetFlush
        {
            get { return _LoopTargetFlush; }
            set { SetProperty(ref _LoopTargetFlush, value); }
        }
        public double LoopTargetInline
        {
            get { return _LoopTargetInline; }
            set { SetProperty(ref _LoopTargetInline, value); }
        }
        public double LoopTargetOff
        {
            get { return _LoopTargetOff; }
            set { SetProperty(ref _LoopTargetOff, value); }
        }
        public double LoopUpperFlowVoltage
        {
            get { return _LoopUpperFlowVoltage; }
            set { SetProperty(ref _LoopUpperFlowVoltage, value); }
        }
        public double LoopUpperOffVoltage
        {
            get { return _LoopUpperOffVoltage; }
            set { SetProperty(ref _LoopUpperOffVoltage, value); }
        }
        public double LoopUpperStallVoltage
        {
            get { return _LoopUpperStallVoltage; }
            set { SetProperty(ref _LoopUpperStallVoltage, value); }
        }
        public double TrapLowerFlowVoltage
        {
            get { return _TrapLowerFlowVoltage; }
            set { SetProperty(ref _TrapLowerFlowVoltage, value); }
        }
        public double TrapLowerOffVoltage
        {
            get { return _TrapLowerOffVoltage; }
            set { SetProperty(ref _TrapLowerOffVoltage, value); }
        }
        public double TrapLowerStallVoltage
        {
            get { return _TrapLowerStallVoltage; }
            set { SetProperty(ref _TrapLowerStallVoltage, value); }
        }
        public double TrapTargetM1M2
        {
            get { return _TrapTargetM1M2; }
            set { SetProperty(ref _TrapTargetM1M2, value); }
        }
        public double TrapTargetM2M3
        {
            get { return _TrapTargetM2M3; }
            set { SetProperty(ref _TrapTargetM2M3, value); }
        }
        public double TrapTargetOff
        {
            get { return _TrapTargetOff; }
            set { SetProperty(ref _TrapTargetOff, value); }
        }
        public double TrapUpperFlowVoltage
        {
            get { return _TrapUpperFlowVoltage; }
            set { SetProperty(ref _TrapUpperFlowVoltage, value); }
        }
        public double TrapUpperOffVoltage
        {
            get { return _TrapUpperOffVoltage; }
            set { SetProperty(ref _TrapUpperOffVoltage, value); }
        }
        public double TrapUpperStallVoltage
        {
            get { return _TrapUpperStallVoltage; }
            set { SetProperty(ref _TrapUpperStallVoltage, value); }
        }
        public int ValveMovementAttempts
        {
            get { return _ValveMovementAttempts; }
            set { SetProperty(ref _ValveMovementAttempts, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Defaults keep a fixed order on each side: upper stall &gt; upper flow &gt; upper off
        /// (trap 2.07 &gt; 1.93 &gt; 1.81, loop 2.07 &gt; 1.93 &gt; 1.71) and lower off &gt; lower
        /// flow &gt; lower stall (trap 1.55 &gt; 1.43 &gt; 1.29, loop 1.45 &gt; 1.22 &gt; 1.08).
        /// Assigning through the properties raises a change notification for each value that
        /// differs.
        /// </summary>
        public void SetDefaultValues()
        {
            ValveMovementAttempts = 4;

            TrapUpperStallVoltage = 2.07;
            TrapUpperFlowVoltage = 1.93;
            TrapUpperOffVoltage = 1.81;
            TrapLowerFlowVoltage = 1.43;
            TrapLowerOffVoltage = 1.55;
            TrapLowerStallVoltage = 1.29;

            LoopUpperStallVoltage = 2.07;
            LoopUpperFlowVoltage = 1.93;
            LoopUpperOffVoltage = 1.71;
            LoopLowerOffVoltage = 1.45;
            LoopLowerFlowVoltage = 1.22;
            LoopLowerStallVoltage = 1.08;

            // The three targets for each valve descend from first to last position: trap M1M2
            // 2.00, Off 1.68, M2M3 1.36; loop Inline 2.00, Off 1.58, Flush 1.15. Each Off target
            // lies between that valve's lower and upper off voltages, for example loop 1.45 < 1.58
            // < 1.71 and trap 1.55 < 1.68 < 1.81.
            TrapTargetM1M2 = 2.00;
            TrapTargetOff = 1.68;
            TrapTargetM2M3 = 1.36;
            LoopTargetInline = 2.00;
            LoopTargetOff = 1.58;
            LoopTargetFlush = 1.15;
        }

        /// <summary>
        /// MemberwiseClone copies every field, and all the settings are value types, so changing
        /// the clone's settings leaves this instance's values unchanged.
        /// </summary>
        public ValvesCalibrationModel ShallowClone()
        {
            return (ValvesCalibrationModel)MemberwiseClone();
        }
        #endregion
    }
}
