/*
 * Edits a TemperaturesModel of idle and bake-out zone temperatures. The model's temperatures
 * appear as properties that read and write the model directly, and most of them are checked by
 * ValidateTemp. A TemperaturesPub is attached to whichever model is current. Its PropertyChanged
 * events drive per-property validation, the save-required flag and change notification to the
 * view. A ConfigurationSub supplies the instrument type and oven type. A type change revalidates
 * every property, because bake-out limits are looked up per type and zone, and an oven type change
 * sets mixing-oven visibility. Initialize creates both helpers before it assigns the model, and
 * Dispose unhooks them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.MVVM.ViewModels.Base;
using Belrador.MVVM.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Temperatures.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Brivabex.Models.Configuration;
using Brivabex.Infrastructure.Events;
using Belrador.MVVM.Models.Base;

namespace Brivabex.Modules.Temperatures.ViewModels
{
    public class TemperaturesViewModel : IOViewModelBase<TemperaturesModel>, IFileViewModel<TemperaturesModel>, ITemperaturesModel  
    {
        /// <summary>
        /// Source of the configured E7200 type and oven type. ValidateTemp reads its E7200Value
        /// directly for bake-out limits, so it must exist before any bake-out validation runs; the
        /// designer path creates it for that reason too.
        /// </summary>
        private ConfigurationSub _ConfigSub;
        /// <summary>
        /// Backing field for a view flag that is true only while the configured oven type is
        /// Mixing.
        /// </summary>
        private Boolean _IsMixingOvenVisable;
        private TemperaturesModel _Model;
        /// <summary>
        /// Publishes changes of the current model. It is null in the designer path and after
        /// Dispose, and the Model setter checks for that before each call.
        /// </summary>
        private TemperaturesPub _Publisher;
        /// <summary>
        /// Copy of the configured type kept for binding; ValidateTemp reads the subscriber's value,
        /// not this field.
        /// </summary>
        private E7200Types _E7200Value;
        /// <summary>
        /// Guards Dispose so its cleanup body runs only once.
        /// </summary>
        private Boolean _Disposed;
        #region ConstructorMethods
        /// <summary>
        /// Designer instances get a default-filled model and no publisher or event hooks. Runtime
        /// instances call Initialize with no event aggregator, so null is handed to both helpers.
        /// </summary>
        public TemperaturesViewModel()
        {
            if (IsDesignTime)
            {
                InitializeForDesignTime();
            }
            else
                Initialize();
        }

        /// <summary>
        /// Always takes the runtime path with the given aggregator and skips the design-time check.
        /// </summary>
        internal TemperaturesViewModel(IEventAggregator eventAggregator)
        {
            Initialize(eventAggregator);
        }
        #endregion
        #region ModelWrapper
        public E7200Types E7200Value
        {
            get { return _E7200Value; }
            set { SetProperty(ref _E7200Value, value); }
        }
        /// <summary>
        /// Each temperature wrapper below reads and writes Model directly and raises no
        /// PropertyChanged itself. In this class, notifications for these names are raised only by
        /// Publisher_PropertyChanged and TemperaturesViewModel_ErrorsChanged. Every Int32 wrapper
        /// carries ValidateTemp, which chooses its rule from the member name.
        /// </summary>
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutBackRotary
        {
            get { return Model.BakeOutBackRotary; }
            set
            {
                Model.BakeOutBackRotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutFrontRotary
        {
            get { return Model.BakeOutFrontRotary; }
            set
            {
                Model.BakeOutFrontRotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutGCTransferLine
        {
            get { return Model.BakeOutGCTransferLine; }
            set
            {
                Model.BakeOutGCTransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutGripper
        {
            get { return Model.BakeOutGripper; }
            set
            {
                Model.BakeOutGripper = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutInletToTraps
        {
            get { return Model.BakeOutInletToTraps; }
            set
            {
                Model.BakeOutInletToTraps = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutLineToJunction
        {
            get { return Model.BakeOutLineToJunction; }
            set
            {
                Model.BakeOutLineToJunction = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutLoopBlock
        {
            get { return Model.BakeOutLoopBlock; }
            set
            {
                Model.BakeOutLoopBlock = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutM1BulkHead
        {
            get { return Model.BakeOutM1BulkHead; }
            set
            {
                Model.BakeOutM1BulkHead = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutM2BulkHead
        {
            get { return Model.BakeOutM2BulkHead; }
            set
            {
                Model.BakeOutM2BulkHead = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutMixingOven
        {
            get { return Model.BakeOutMixingOven; }
            set
            {
                Model.BakeOutMixingOven = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutOven
        {
            get { return Model.BakeOutOven; }
            set
            {
                Model.BakeOutOven = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutSampleTransferLine
        {
            get { return Model.BakeOutSampleTransferLine; }
            set
            {
                Model.BakeOutSampleTransferLine = value;
            }
        }
        /// <summary>
        /// This is the only wrapper without a validation attribute, and it is a Double rather than
        /// an Int32, so no check applies to it in this class.
        /// </summary>
        public Double BakeOutTimeOut
        {
            get { return Model.BakeOutTimeOut; }
            set
            {
                Model.BakeOutTimeOut = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutTransferLine
        {
            get { return Model.BakeOutTransferLine; }
            set
            {
                Model.BakeOutTransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutTransferLineTo7200
        {
            get { return Model.BakeOutTransferLineTo7200; }
            set
            {
                Model.BakeOutTransferLineTo7200 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutTrap1
        {
            get { return Model.BakeOutTrap1; }
            set
            {
                Model.BakeOutTrap1 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutTrap2
        {
            get { return Model.BakeOutTrap2; }
            set
            {
                Model.BakeOutTrap2 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 BakeOutTrap3
        {
            get { return Model.BakeOutTrap3; }
            set
            {
                Model.BakeOutTrap3 = value;
            }
        }
        /// <summary>
        /// Properties whose names contain Idle only need to parse as a number of zero or more; no
        /// zone range applies to them.
        /// </summary>
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleBackRotary
        {
            get { return Model.IdleBackRotary; }
            set
            {
                Model.IdleBackRotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleFrontRotary
        {
            get { return Model.IdleFrontRotary; }
            set
            {
                Model.IdleFrontRotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleGCTransferLine
        {
            get { return Model.IdleGCTransferLine; }
            set
            {
                Model.IdleGCTransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleGripper
        {
            get { return Model.IdleGripper; }
            set
            {
                Model.IdleGripper = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleInletToTraps
        {
            get { return Model.IdleInletToTraps; }
            set
            {
                Model.IdleInletToTraps = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleLineToJunction
        {
            get { return Model.IdleLineToJunction; }
            set
            {
                Model.IdleLineToJunction = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleLoopBlock
        {
            get { return Model.IdleLoopBlock; }
            set
            {
                Model.IdleLoopBlock = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleM1BulkHead
        {
            get { return Model.IdleM1BulkHead; }
            set
            {
                Model.IdleM1BulkHead = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleM2BulkHead
        {
            get { return Model.IdleM2BulkHead; }
            set
            {
                Model.IdleM2BulkHead = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleMixingOven
        {
            get { return Model.IdleMixingOven; }
            set
            {
                Model.IdleMixingOven = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleOven
        {
            get { return Model.IdleOven; }
            set
            {
                Model.IdleOven = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleSampleTransferLine
        {
            get { return Model.IdleSampleTransferLine; }
            set
            {
                Model.IdleSampleTransferLine = value;
            }
        }
        /// <summary>
        /// The three tower rotary and transfer-line pairs can also be reached by tower number
        /// through GetIdleTowerRotary and GetIdleTowerTransferLine.
        /// </summary>
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower1Rotary
        {
            get { return Model.IdleTower1Rotary; }
            set
            {
                Model.IdleTower1Rotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower1TransferLine
        {
            get { return Model.IdleTower1TransferLine; }
            set
            {
                Model.IdleTower1TransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower2Rotary
        {
            get { return Model.IdleTower2Rotary; }
            set
            {
                Model.IdleTower2Rotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower2TransferLine
        {
            get { return Model.IdleTower2TransferLine; }
            set
            {
                Model.IdleTower2TransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower3Rotary
        {
            get { return Model.IdleTower3Rotary; }
            set
            {
                Model.IdleTower3Rotary = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTower3TransferLine
        {
            get { return Model.IdleTower3TransferLine; }
            set
            {
                Model.IdleTower3TransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTransferLine
        {
            get { return Model.IdleTransferLine; }
            set
            {
                Model.IdleTransferLine = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTransferLineTo7200
        {
            get { return Model.IdleTransferLineTo7200; }
            set
            {
                Model.IdleTransferLineTo7200 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTrap1
        {
            get { return Model.IdleTrap1; }
            set
            {
                Model.IdleTrap1 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTrap2
        {
            get { return Model.IdleTrap2; }
            set
            {
                Model.IdleTrap2 = value;
            }
        }
        [CustomValidation(typeof(TemperaturesViewModel), "ValidateTemp")]
        public Int32 IdleTrap3
        {
            get { return Model.IdleTrap3; }
            set
            {
                Model.IdleTrap3 = value;
            }
        }
        /// <summary>
        /// Set by ConfigSub_PropertyChanged whenever the configured oven type changes.
        /// </summary>
        public Boolean IsMixingOvenVisable
        {
            get { return _IsMixingOvenVisable; }
            set { SetProperty(ref _IsMixingOvenVisable, value); }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// When models are swapped, publishing for the old model stops before the field changes and
        /// starts for the new one afterwards, so the publisher always follows the current model.
        /// </summary>
        protected override TemperaturesModel Model
        {
            get { return _Model; }
            set 
            {
                // Without a publisher, as in the designer path or after Dispose, the swap only
                // replaces the field.
                if (_Publisher != null)
                    _Publisher.StopPublishing();
                _Model = value;
                if (_Publisher != null)
                    _Publisher.StartPublishing(value);
            }
        }
        #endregion

        #region ValidationMethods

        /// <summary>
        /// Shared by every property that carries the attribute; the member name selects the rule. A
        /// null value, or a context whose object is of another type, fails. A member whose name
        /// contains Idle takes the number path: the value's text is parsed as a Double, and zero or
        /// more passes. For example, 0 and 25 pass, -5 fails, and text that does not parse fails
        /// with the number message.
        /// </summary>
        public static ValidationResult ValidateTemp(Object obj, ValidationContext context)
        {
            if (obj == null)
                return new ValidationResult("Object must not be null");
            if (context.ObjectType != typeof(TemperaturesViewModel))
                return new ValidationResult("Context must be TemperaturesViewModel");
            if (context.MemberName.Contains("Idle"))
            {
                Double temp = 0;

                if (Double.TryParse(obj.ToString(), out temp))
                {
                    if (temp >= 0)
                        return ValidationResult.Success;
                    else
                        return new ValidationResult("Value must be greater than 0");
                }
                else
                    return new ValidationResult("Value must be a number");

            }
            // Bake-out rules need the instance so they can read the configured type. The type is
            // taken from the subscriber rather than from this view model's E7200Value, so a check
            // made inside ConfigSub_PropertyChanged already sees the new type.
            TemperaturesViewModel tempModel = (TemperaturesViewModel)context.ObjectInstance;
            E7200Types type = tempModel._ConfigSub.E7200Value;
            // Each bake-out name maps to one zone, and the front and back rotary properties share
            // RotaryValvePlate. The value checked is read again from the instance rather than
            // taken from obj.
            if (context.MemberName.Equals("BakeOutTrap1"))
                return ValidateMaxValue(tempModel.BakeOutTrap1, type, TemperatureValidationHelper.TempZones.M1);
            else if (context.MemberName.Equals("BakeOutTrap2"))
                return ValidateMaxValue(tempModel.BakeOutTrap2, type, TemperatureValidationHelper.TempZones.M2);
            else if (context.MemberName.Equals("BakeOutM1BulkHead"))
                return ValidateMaxValue(tempModel.BakeOutM1BulkHead, type, TemperatureValidationHelper.TempZones.M1Bulkhead);
            else if (context.MemberName.Equals("BakeOutM2BulkHead"))
                return ValidateMaxValue(tempModel.BakeOutM2BulkHead, type, TemperatureValidationHelper.TempZones.M2Bulkhead);
            else if (context.MemberName.Equals("BakeOutFrontRotary"))
                return ValidateMaxValue(tempModel.BakeOutFrontRotary, type, TemperatureValidationHelper.TempZones.RotaryValvePlate);
            else if (context.MemberName.Equals("BakeOutBackRotary"))
                return ValidateMaxValue(tempModel.BakeOutBackRotary, type, TemperatureValidationHelper.TempZones.RotaryValvePlate);
            else if (context.MemberName.Equals("BakeOutSampleTransferLine"))
                return ValidateMaxValue(tempModel.BakeOutSampleTransferLine, type, TemperatureValidationHelper.TempZones.SampleLineHtr);
            else if (context.MemberName.Equals("BakeOutGCTransferLine"))
                return ValidateMaxValue(tempModel.BakeOutGCTransferLine, type, TemperatureValidationHelper.TempZones.GCTransferLineHtr);
            else if (context.MemberName.Equals("BakeOutGripper"))
                return ValidateMaxValue(tempModel.BakeOutGripper, type, TemperatureValidationHelper.TempZones.Gripper);
            else if (context.MemberName.Equals("BakeOutTransferLine"))
                return ValidateMaxValue(tempModel.BakeOutTransferLine, type, TemperatureValidationHelper.TempZones.TransferLine);
            else if (context.MemberName.Equals("BakeOutOven"))
                return ValidateMaxValue(tempModel.BakeOutOven, type, TemperatureValidationHelper.TempZones.Oven);
            else if (context.MemberName.Equals("BakeOutMixingOven"))
                return ValidateMaxValue(tempModel.BakeOutMixingOven, type, TemperatureValidationHelper.TempZones.MixingOven);
            else if (context.MemberName.Equals("BakeOutLoopBlock"))
                return ValidateMaxValue(tempModel.BakeOutLoopBlock, type, TemperatureValidationHelper.TempZones.LoopBlock);
            else if (context.MemberName.Equals("BakeOutLineToJunction"))
                return ValidateMaxValue(tempModel.BakeOutLineToJunction, type, TemperatureValidationHelper.TempZones.LineToJunction);
            else if (context.MemberName.Equals("BakeOutTransferLineTo7200"))
                return ValidateMaxValue(tempModel.BakeOutTransferLineTo7200, type, TemperatureValidationHelper.TempZones.TransferLineTo7200);
            // A bake-out member name with no branch above, such as BakeOutTrap3, passes without
            // any range check.
            return ValidationResult.Success;
        }
        /// <summary>
        /// Maps tower numbers 1 to 3 to their idle rotary temperature. Any other index, including 0
        /// or 4, returns 0 instead of throwing.
        /// </summary>
        public Int32 GetIdleTowerRotary(Byte index)
        {
            switch (index)
            {
                case 1:
                    return IdleTower1Rotary;
                case 2:
                    return IdleTower2Rotary;
                case 3:
                    return IdleTower3Rotary;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Same mapping as GetIdleTowerRotary, applied to the tower transfer lines; an index
        /// outside 1 to 3 returns 0.
        /// </summary>
        public Int32 GetIdleTowerTransferLine(Byte index)
        {
            switch (index)
            {
                case 1:
                    return IdleTower1TransferLine;
                case 2:
                    return IdleTower2TransferLine;
                case 3:
                    return IdleTower3TransferLine;
                default:
                    return 0;
            }
        }

        #endregion

        /// <summary>
        /// Creates a model first when none exists. That assignment goes through the Model setter
        /// and so starts publishing for the new model before its defaults are filled.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
                Model = new TemperaturesModel();
            Model.SetDefaultValues();
        }

        /// <summary>
        /// Delegates to the model's ShallowClone. It throws NullReferenceException when Model is
        /// null, as after Dispose.
        /// </summary>
        public TemperaturesModel ShallowCloneOfUnderLyingModel()
        {
            return Model.ShallowClone();
        }

        #region PrivateHelpers
        /// <summary>
        /// If the helper has no entry for this type and zone, any value passes. Otherwise a value
        /// inside the range passes, and zero passes even when it lies outside the range. For
        /// example, with a range of 50 to 250, the values 0 and 120 pass, while 30 fails with a
        /// message naming 50 and 250. Int32 arguments widen to Double at the call.
        /// </summary>
        private static ValidationResult ValidateMaxValue(Double value, E7200Types type, TemperatureValidationHelper.TempZones zone)
        {
            if (TemperatureValidationHelper.ContainsKeys(type, zone))
            {
                Belrador.Common.Functions.Mathematics.Range<Double> range = TemperatureValidationHelper.GetRange(type, zone);
                if (range.ContainsValue(value, true))
                {
                    return ValidationResult.Success;
                }
                else if (value == 0)
                {
                    return ValidationResult.Success;
                }
                return new ValidationResult(String.Format("Value must be zero or within {0} and {1}", range.Min, range.Max));
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// A type change copies the type for binding and then revalidates every property, because
        /// bake-out limits depend on the type. An oven type change shows the mixing-oven fields
        /// only for OvenTypes.Mixing. Any other property name is ignored.
        /// </summary>
        private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("E7200Value"))
            {
                E7200Value = _ConfigSub.E7200Value;
                // Without this, errors shown for bake-out values would still reflect the previous
                // type's ranges until each value was edited again.
                ValidateProperties();
            }
            if (e.PropertyName.Equals("OvenType"))
                IsMixingOvenVisable = _ConfigSub.OvenType == OvenTypes.Mixing;
        }

        /// <summary>
        /// Sets the file defaults for the IO base first. It then builds the publisher and
        /// subscriber before assigning the model, so that the Model setter starts publishing on
        /// that model. Handlers are hooked last, so the publishing started here does not run
        /// through Publisher_PropertyChanged.
        /// </summary>
        private void Initialize(IEventAggregator eventAggregator = null)
        {
            DefaultExtension = "7200.Temps";
            DefaultSelectedExportFormat = "7200.Temps";
            DefaultFolder = Brivabex.Infrastructure.Directories.Paths.Current.Configuration;
            _Publisher = new TemperaturesPub(eventAggregator);
            _ConfigSub = new ConfigurationSub(eventAggregator);
            // This is the assignment that attaches the publisher; moving it above the publisher's
            // creation would leave the first model unpublished.
            Model = new TemperaturesModel();
            SubscribeToEvents();
        }

        /// <summary>
        /// Designer path. There is no publisher, so the Model setter publishes nothing, and no
        /// handlers are hooked. The subscriber exists so that ValidateTemp can read a type.
        /// </summary>
        private void InitializeForDesignTime()
        {
            Model = new TemperaturesModel();
            Model.SetDefaultValues();
            _ConfigSub = new ConfigurationSub();
           
        }

        /// <summary>
        /// Each published change validates that property, marks the file as needing a save, clears
        /// the saved-at text and re-raises the name so that bindings refresh.
        /// </summary>
        private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValidateProperty(e.PropertyName);
            // Any published change counts as an edit here, including one raised after a file load
            // by RepublishAll.
            RequireSave = true;
            FileSavedAt = String.Empty;
            RaisePropertyChanged(e.PropertyName);
            
       }
        
        /// <summary>
        /// Hooks the publisher, the configuration subscriber and the base class's ErrorsChanged and
        /// FileLoaded events; UnsubscribeFromEvents undoes each of them.
        /// </summary>
        private void SubscribeToEvents()
        {
            _Publisher.PropertyChanged += Publisher_PropertyChanged;
            _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;
            ErrorsChanged += TemperaturesViewModel_ErrorsChanged;
            FileLoaded += TemperaturesViewModel_FileLoaded;
            
        }

        /// <summary>
        /// Raising PropertyChanged for the property whose errors changed makes bound views read
        /// that property again.
        /// </summary>
        private void TemperaturesViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// A null or blank file name is ignored. Otherwise every property is revalidated against
        /// the loaded values, and then the publisher republishes all of them.
        /// </summary>
        private void TemperaturesViewModel_FileLoaded(object sender, String fileName)
        {
            if (String.IsNullOrWhiteSpace(fileName))
                return;
            ValidateProperties();
            if (_Publisher != null)
                _Publisher.RepublishAll();
        }

        /// <summary>
        /// Mirrors SubscribeToEvents handler for handler; it dereferences both helpers, so it
        /// assumes Initialize ran.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            _Publisher.PropertyChanged -= Publisher_PropertyChanged;
            _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;
            ErrorsChanged -= TemperaturesViewModel_ErrorsChanged;
            FileLoaded -= TemperaturesViewModel_FileLoaded;
        }
        #endregion

        #region IDisposable Methods
        /// <summary>
        /// Managed cleanup, meaning unhooking handlers and disposing the publisher, runs only when
        /// disposing is true. The _Disposed flag makes the body run once, while base.Dispose is
        /// still called on every call.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Handlers are removed before the publisher is disposed, so nothing the
                    // publisher raises during disposal reaches Publisher_PropertyChanged.
                    UnsubscribeFromEvents();

                    if (_Publisher != null)
                        _Publisher.Dispose();
                }
                // The publisher is nulled before Model is cleared, so the Model setter skips both
                // StopPublishing and StartPublishing(null).
                _Publisher = null;
                Model = null;
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
