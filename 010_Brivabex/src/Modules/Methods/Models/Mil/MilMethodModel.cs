/*
 * Holds one method's settings as change-notifying properties: durations and temperatures as
 * doubles, and on/off switches as bools. Each setter goes through Prism's SetProperty, which
 * stores the value and raises PropertyChanged only when the value differs. SetDefaultValues gives
 * most properties a fixed starting value through those same setters. ShallowClone returns a
 * field-by-field copy.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;

namespace Brivabex.Modules.Methods.Models.Mil
{
    public class MilMethodModel : BindableBase, IFileModel<MilMethodModel>, IShallowCloneable<MilMethodModel>, IMilMethodModel
    {
        /// <summary>
        /// Several backing fields are named unlike their properties, for example BakeOutDuration is
        /// stored in _LoopBakeFlush and FlushDuration in _LoopFlushTime, so code reading fields
        /// sees these names while code reading properties sees the public ones.
        /// </summary>
        private double _BackFillDuration;
        private double _BackRotaryTemp;
        private double _FrontRotaryTemp;
        private double _GCStartDelayDuration;
        private double _GCTransferLine_Temp;
        private double _IntStdDuration;
        private bool _IsIntStdEnabled;
        private double _LoopBakeFlush;
        private double _LoopFlushDelay;
        private double _LoopFlushTime;
        private bool _LoopGCSplitValve;
        private double _LoopGripperTemp;
        private double _LoopInjectTime;
        private double _LoopJuncTemp;
        private double _LoopTransferTemp;
        private double _LoopValveTemp;
        private double _MillionaireFocusTime;
        private bool _MillionaireSurrogatePressurization;
        private double _Mod3_PreCool;
        private bool _Use7200M3Focus;

        public double BackFillDuration
        {
            get { return _BackFillDuration; }
            set { SetProperty(ref _BackFillDuration, value); }
        }

        public double BackRotaryTemperature
        {
            get { return _BackRotaryTemp; }
            set { SetProperty(ref _BackRotaryTemp, value); }
        }

        public double BakeOutDuration
        {
            get { return _LoopBakeFlush; }
            set { SetProperty(ref _LoopBakeFlush, value); }
        }

        public double DelayFlushDuration
        {
            get { return _LoopFlushDelay; }
            set { SetProperty(ref _LoopFlushDelay, value); }
        }

        public double FlushDuration
        {
            get { return _LoopFlushTime; }
            set { SetProperty(ref _LoopFlushTime, value); }
        }

        public double FocusDuration
        {
            get { return _MillionaireFocusTime; }
            set { SetProperty(ref _MillionaireFocusTime, value); }
        }

        /// <summary>
        /// FocuserTemperature is backed by _Mod3_PreCool, and the property and field names share
        /// nothing, so trace its use through both names.
        /// </summary>
        public double FocuserTemperature
        {
            get { return _Mod3_PreCool; }
            set { SetProperty(ref _Mod3_PreCool, value); }
        }

        public double FrontRotaryTemperature
        {
            get { return _FrontRotaryTemp; }
            set { SetProperty(ref _FrontRotaryTemp, value); }
        }

        public double GCStartDelayDuration
        {
            get { return _GCStartDelayDuration; }
            set { SetProperty(ref _GCStartDelayDuration, value); }
        }

        public double GCTransferLineTemperature
        {
            get { return _GCTransferLine_Temp; }
            set { SetProperty(ref _GCTransferLine_Temp, value); }
        }

        public double GripperTemperature
        {
            get { return _LoopGripperTemp; }
            set { SetProperty(ref _LoopGripperTemp, value); }
        }

        public double InjectDuration
        {
            get { return _LoopInjectTime; }
            set { SetProperty(ref _LoopInjectTime, value); }
        }

        public double IntStdDuration
        {
            get { return _IntStdDuration; }
            set { SetProperty(ref _IntStdDuration, value); }
        }

        /// <summary>
        /// IsFocuserEnabled reads and writes _Use7200M3Focus, and IsGCSplitValveEnabled below uses
        /// _LoopGCSplitValve.
        /// </summary>
        public bool IsFocuserEnabled
        {
            get { return _Use7200M3Focus; }
            set { SetProperty(ref _Use7200M3Focus, value); }
        }

        public bool IsGCSplitValveEnabled
        {
            get { return _LoopGCSplitValve; }
            set { SetProperty(ref _LoopGCSplitValve, value); }
        }

        public bool IsIntStdEnabled
        {
            get { return _IsIntStdEnabled; }
            set { SetProperty(ref _IsIntStdEnabled, value); }
        }

        public bool IsSurrogatePressurizationEnabled
        {
            get { return _MillionaireSurrogatePressurization; }
            set { SetProperty(ref _MillionaireSurrogatePressurization, value); }
        }

        public double JunctionBlockTemperature
        {
            get { return _LoopJuncTemp; }
            set { SetProperty(ref _LoopJuncTemp, value); }
        }

        public double LoopValveBlockTemperature
        {
            get { return _LoopValveTemp; }
            set { SetProperty(ref _LoopValveTemp, value); }
        }

        public double TransferLineTemperature
        {
            get { return _LoopTransferTemp; }
            set { SetProperty(ref _LoopTransferTemp, value); }
        }

        /// <summary>
        /// Every assignment runs through its setter, so listeners get a PropertyChanged for each
        /// value that actually changes. GCStartDelayDuration, FocuserTemperature, IsFocuserEnabled
        /// and IsGCSplitValveEnabled are not assigned here and keep their current values, which are
        /// 0.0 and false on a fresh instance.
        /// </summary>
        public void SetDefaultValues()
        {
            BackFillDuration = 0.0;
            BackRotaryTemperature = 80.0;
            BakeOutDuration = 0.3;
            GripperTemperature = 80.0;
            TransferLineTemperature = 80.0;
            LoopValveBlockTemperature = 150.0;
            JunctionBlockTemperature = 0.0;
            GCTransferLineTemperature = 100.0;
            FrontRotaryTemperature = 80.0;
            BackRotaryTemperature = 80.0;
            IsSurrogatePressurizationEnabled = false;
            IsIntStdEnabled = false;
            IntStdDuration = 0.0;
            DelayFlushDuration = 0.1;
            FlushDuration = 0.5;
            FocusDuration = 3.0;
            InjectDuration = 1.0;
            BakeOutDuration = 1.0;
        }

        /// <summary>
        /// This class's own fields are all doubles or bools, so changing a setting on the copy
        /// leaves the original unchanged. MemberwiseClone also copies BindableBase's
        /// PropertyChanged delegate, so handlers subscribed to the original at clone time also
        /// receive the copy's notifications.
        /// </summary>
        public MilMethodModel ShallowClone()
        {
            return (MilMethodModel)MemberwiseClone();
        }
    }
}
