/*
 * One row of a sample sequence, with change notification and data-annotation validation. Its
 * setters raise PropertyChanged, and the item listens to its own events. When MethodName changes
 * to a file whose extension is MIL3 or LP13, fixed inlet and volume presets are applied.
 * ValidateMethodName later checks that those same presets still hold. Position and Tray are
 * checked against the item's MinPositions/MaxPositions and InletType. Volume setters round small
 * non-zero values so that only 0, 0.1 or values of at least 1 are stored.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Sequence.Models;
using Belrador.IMS;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Sequence.Validation;
using Prism.Mvvm;

namespace Brivabex.Modules.Sequence.Models
{
    /// <summary>
    /// Represents a Sequence Item
    /// </summary>
    [Serializable]
    public class SequenceItem : SequenceItemBase
    {
        double _CalStdVolume;
        DateTime? _FocuserBakeStartTime;
        double _GCWaitDurationInTotalMinutes;
        DateTime? _InjectTime;
        InletPositionTypes _Inlet;
        InletTypes _InletType;
        double _IntStdVolume;
        int _MaxPositions;
        string _MethodName;
        int _MinPositions;
        string _Position;
        DateTime? _RealTime;
        double _SampleVolume;
        DateTime? _Step18End;
        TrayTypes _Tray;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceItem"/> class.
        /// </summary>
        public SequenceItem()
        {
            // Initialize runs on every construction, but a MemberwiseClone copy does not run it.
            Initialize();
        }

        /// <summary>
        /// Gets CalStdVolume
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "If no== 0, raise exception"),SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "If =0, raise exception.")]
        public double CalStdVolume
        {
            get { return _CalStdVolume; }
            set
            {
                double newValue;
                // Value rule: 0 is kept, exactly 0.1 is kept, any other value below 1 (including
                // negatives) becomes 1, and 1 or more is kept. For example 0.5 → 1, -2 → 1, 0.1 →
                // 0.1, 2.5 → 2.5.
                if (value == 0)
                    newValue = value;
                else if (value < 1)
                {
                    // This is an exact floating-point equality with the literal 0.1, so a value
                    // such as 0.1000001 is stored as 1.
                    if (Convert.ToDouble(value) == Convert.ToDouble(.1))
                        newValue = value;
                    else
                        newValue = 1;
                }
                else
                    newValue = value;

                SetProperty(ref _CalStdVolume, newValue);
            }
        }

        public DateTime? FocuserBakeStartTime
        {
            get { return _FocuserBakeStartTime; }
            set
            {
                SetProperty(ref _FocuserBakeStartTime, value);
            }
        }

        /// <summary>
        /// Gets GCWaitDurationInTotalMinutes
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double", Justification = "GC is an industry standard"),SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "If no== 0, raise exception")]
        public double GCWaitDurationInTotalMinutes
        {
            get { return _GCWaitDurationInTotalMinutes; }
            set { SetProperty(ref _GCWaitDurationInTotalMinutes, value); }
        }

        /// <summary>
        /// Gets InjectTime
        /// </summary>
        public DateTime? InjectTime
        {
            get { return _InjectTime; }
            set
            {
                // InjectTimeString is derived from InjectTime, so its change is announced only
                // when the stored value actually changes.
                if (SetProperty(ref _InjectTime, value))
                    RaisePropertyChanged(nameof(InjectTimeString));
            }
        }

        /// <summary>
        /// Gets InjectTimeString
        /// </summary>
        public string InjectTimeString
        {
            get
            {
                if (!InjectTime.HasValue)
                    return string.Empty;

                // The DateTime is formatted with the current culture's default date and time
                // pattern.
                return InjectTime.ToString();
            }
        }

        /// <summary>
        /// Gets InletID
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "If no==0, raise exception.")]
        public InletPositionTypes Inlet
        {
            get { return _Inlet; }
            set { SetProperty(ref _Inlet, value); }
        }

        /// <summary>
        /// Gets InletType
        /// </summary>
        public InletTypes InletType
        {
            get { return _InletType; }
            set { SetProperty(ref _InletType, value); }
        }

        /// <summary>
        /// Gets InternalStdVolume
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "If no == 0, raise exception."),SuppressMessage("Microsoft.Inheritance", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "value", Justification = "Sorry."),SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value")]
        public double IntStdVolume
        {
            get { return _IntStdVolume; }
            set 
            {
                SetProperty(ref _IntStdVolume, value); 
            }
        }

        /// <summary>
        /// Gets MaxPositions
        /// </summary>
        public int MaxPositions
        {
            get { return _MaxPositions; }
            set { SetProperty(ref _MaxPositions, value); }
        }

        /// <summary>
        /// Gets MethodName
        /// </summary>
        [CustomValidation(typeof(SequenceItem), "ValidateMethodName")]
        public string MethodName
        {
            get { return _MethodName; }

            set { SetProperty(ref _MethodName, value); }
        }

        /// <summary>
        /// A read-only value derived from MethodName and excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "string") ]
        public string MethodAlias
        {
            get
            {
                // The match is case-insensitive. When the method path contains the text of
                // Paths.Current.Methods, only the part after the last backslash is shown. For
                // example "…\Methods\a.mil3" becomes "a.mil3". Any other name is returned whole.
                if (_MethodName.ToUpper().Contains(Paths.Current.Methods.ToString().ToUpper()))
                    return _MethodName.Split('\\').Last();
                else
                    return _MethodName;
            }
        }

        /// <summary>
        /// Gets MinPositions
        /// </summary>
        public int MinPositions
        {
            get { return _MinPositions; }
            set { SetProperty(ref _MinPositions, value); }
        }

        /// <summary>
        /// Gets ModifiedRunTime
        /// </summary>
        public string ModifiedRunTime
        {
            get
            {
                // Both ends are needed. The result is the elapsed minutes with two decimals; for
                // example, 90 seconds between Step3End and Step18End gives "1.50". A Step18End
                // earlier than Step3End gives a negative figure.
                if (Step3End.HasValue && Step18End.HasValue)
                    return (Step18End.Value.Subtract(Step3End.Value)).TotalMinutes.ToString("N2");
                else
                    return string.Empty;
            }
        }

        [CustomValidation(typeof(SequenceItem), "ValidatePositionValue")]
        public string Position
        {
            get { return _Position; }
            set { SetProperty(ref _Position, value); }
        }

        public string PositionName
        {
            // The tray's enum name is joined directly to the position text. For example, tray S
            // with position "3" gives "S3", and an empty position gives just "S".
            get { return $"{Tray}{Position}"; }
        }

        /// <summary>
        /// Gets RealTime
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
        public DateTime? RealTime
        {
            get { return _RealTime; }
            set { SetProperty(ref _RealTime, value); }
        }

        /// <summary>
        /// Gets RunType
        /// </summary>
        public string RunType
        {
            get
            {
                if (string.IsNullOrEmpty(MethodName))
                    return string.Empty;

                // The file extension without its dot, in upper case. For example "run.mil3" gives
                // "MIL3", and a name without an extension gives an empty string. The
                // property-changed handler and ValidateMethodName both switch on this value.
                return Path.GetExtension(MethodName).TrimStart('.').ToUpper();
            }
        }

        /// <summary>
        /// Gets SampleVolume
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "Sorry."),SuppressMessage("Microsoft.Usage", "CA2203:AvoidExcessiveParametersOnGenericTypes")]
        public double SampleVolume
        {
            get { return _SampleVolume; }
            set
            {
                double newValue;
                // Same rounding rule as CalStdVolume. It is the exemption for exactly 0.1 that
                // lets the MIL3 preset of 0.1 survive the setter.
                if (value == 0)
                {
                    newValue = value;
                }
                else if (value < 1)
                {
                    if (Convert.ToDouble(value) == Convert.ToDouble(.1))
                        newValue = value;
                    else
                        newValue = 1;
                }
                else
                    newValue = value;

                SetProperty(ref _SampleVolume, newValue);
            }
        }

        public DateTime? Step18End
        {
            get { return _Step18End; }
            set
            {
                // Announces ModifiedRunTime only when Step18End itself changes.
                if (SetProperty(ref _Step18End, value))
                    RaisePropertyChanged(nameof(ModifiedRunTime));
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so a new Step3End is not reflected in
        /// ModifiedRunTime until Step18End changes.
        /// </summary>
        public DateTime? Step3End { get; set; }

        [CustomValidation(typeof(SequenceItem), "ValidateTrayValue")]
        public TrayTypes Tray
        {
            get { return _Tray; }
            set { SetProperty(ref _Tray, value); }
        }

        /// <summary>
        /// Determines if the object is blank
        /// </summary>
        public bool IsBlank()
        {
            // Status comes from the base class; items built by
            // SequenceCollection.AddSingleCanItems start as Blank.
            return (Status == SequenceStatus.Blank);
        }

        public SequenceItem ShallowClone()
        {
            // A field-by-field copy. String and nullable fields end up with the same values, and
            // no constructor or Initialize call runs for the clone.
            return (SequenceItem) this.MemberwiseClone();
        }

        void Initialize()
        {
            // The handler is attached before the defaults below are assigned, so these assignments
            // already pass through it. The empty MethodName gives an empty RunType, so no preset
            // is applied.
            PropertyChanged += SequenceItemModel_PropertyChanged;
            IsSelected = false;
            IsEnabled = true;
            MethodName = string.Empty;
            ID = string.Empty;
            // Tray S is the only tray accepted for the SingleCan and Error inlet types in
            // ValidateTrayValue.
            Tray = TrayTypes.S;
            Position = string.Empty;
            Warnings = string.Empty;
            Notes = string.Empty;
            Error = string.Empty;
            // With these defaults, a tray-S position validates only as empty text, "0" or "1".
            MaxPositions = 1;
            MinPositions = 0;
        }

        void SequenceItemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the item is deselected, change notifications for Position, Tray and Inlet are
            // re-raised so that bound views read those values again.
            if (e.PropertyName == PropertySupport.ExtractPropertyName(() => IsSelected))
            {
                if (!IsSelected)
                {
                    RaisePropertyChanged(nameof(Position));
                    RaisePropertyChanged(nameof(Tray));
                    RaisePropertyChanged(nameof(Inlet));
                }
            }
            if (e.PropertyName == PropertySupport.ExtractPropertyName(() => MethodName))
            {
                // MIL3 preset: inlet One, no internal or calibration standard, sample volume 0.1.
                // These are exactly the values ValidateMethodName demands for MIL3. Each
                // assignment raises its own PropertyChanged, which re-enters this handler under
                // other property names.
                if (RunType == "MIL3")
                {
                    Inlet = InletPositionTypes.One;
                    IntStdVolume = 0;
                    CalStdVolume = 0;
                    SampleVolume = 0.1;
                }
                
                // LP13 preset: inlet One and all three volumes 0, matching the LP13 check in
                // ValidateMethodName.
                if(RunType == "LP13")
                {
                    Inlet = InletPositionTypes.One;
                    IntStdVolume = 0;
                    CalStdVolume = 0;
                    SampleVolume = 0;
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Just following pattern in the base class"),
        SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "obj", Justification = "Sorry.")]
        public static ValidationResult ValidateMethodName(object obj, ValidationContext context)
        {
            // Reads the item's current properties through the validation context instead of using
            // obj. If the context does not hold a SequenceItem, validation passes.
            SequenceItem item = context.ObjectInstance as SequenceItem;

            if (item == null || string.IsNullOrEmpty(item.MethodName))
                return ValidationResult.Success;
            // Only MIL3 and LP13 methods have constraints; every other run type passes.
            switch (item.RunType)
            {
                case "MIL3":
                    // The exact comparison with .1 holds only because the SampleVolume setter
                    // stores 0.1 unchanged.
                    if (item.Inlet != InletPositionTypes.One || 
                        item.IntStdVolume != 0 || item.CalStdVolume != 0 ||
                        item.SampleVolume != .1
                        )
                        return new ValidationResult("Check inlet number and volumes");
                    break;
                case "LP13":
                    if (item.Inlet != InletPositionTypes.One ||
                        item.IntStdVolume != 0 || item.CalStdVolume != 0 ||
                        item.SampleVolume != 0)
                        return new ValidationResult("Check inlet number and volumes");
                    break;
                default:
                    break;
            }
            return ValidationResult.Success;
        }
        /// <summary>
        /// Validates the position value.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1808:AvoidCallsThatBoxValueTypes"),SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "obj", Justification = "Sorry."),SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "I tried.")]
        public static ValidationResult ValidatePositionValue(object obj, ValidationContext context)
        {
            // obj is the proposed Position text; the range limits are read from the item in the
            // context.
            string newValue = obj as string;
            SequenceItem item = context.ObjectInstance as SequenceItem;

            if (item == null)
                return ValidationResult.Success;

            int newPosition;
            // When parsing fails, newPosition stays 0. For example, "abc" is judged as position 0,
            // so it passes whenever MinPositions is 0.
            int.TryParse(newValue, out newPosition);
            switch (item.Tray)
            {
                case TrayTypes.S:
                    // && binds tighter than ||, so tray S accepts either a number within
                    // MinPositions..MaxPositions or empty text.
                    if (item.MinPositions <= newPosition && item.MaxPositions >= newPosition || string.IsNullOrEmpty(newValue))
                        return ValidationResult.Success;
                    break;

                // Any position is accepted when no tray is set.
                case TrayTypes.None:
                    return ValidationResult.Success;

                case TrayTypes.T:
                case TrayTypes.A:
                case TrayTypes.B:
                case TrayTypes.C:
                case TrayTypes.D:
                case TrayTypes.F:
                case TrayTypes.O:
                case TrayTypes.P:
                    // These trays need a number in range. Empty text counts as 0, so it passes
                    // only when MinPositions is 0.
                    if (item.MinPositions <= newPosition && item.MaxPositions >= newPosition)
                        return ValidationResult.Success;
                    break;
            }
            // Reached when the position is out of range, or when the tray is not one of the values
            // listed above.
            return new ValidationResult("Please enter a valid position between " + item.MinPositions + " and " + item.MaxPositions);
        }

        /// <summary>
        /// Validates the tray
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "obj", Justification = "Sorry."),SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
        public static ValidationResult ValidateTrayValue(object obj, ValidationContext context)
        {
            SequenceItem item = context.ObjectInstance as SequenceItem;

            if (item == null)
                return ValidationResult.Success;

            // obj is the proposed tray, while InletType is read from the item as it currently is.
            TrayTypes newTray = (TrayTypes)obj;

            // Allowed trays per inlet type: SingleCan and Error take S; the four E70 types take T;
            // E7650 takes A, B, C, D, F or O; E7410 takes P.
            switch (item.InletType)
            {
                case InletTypes.Error:
                    if (newTray == TrayTypes.S)
                        return ValidationResult.Success;
                    break;
                case InletTypes.SingleCan:
                    if (newTray == TrayTypes.S)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7016CA2:
                    if (newTray == TrayTypes.T)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7016D:
                    if (newTray == TrayTypes.T)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7032:
                    if (newTray == TrayTypes.T)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7032D:
                    if (newTray == TrayTypes.T)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7650:
                    if (newTray == TrayTypes.A || newTray == TrayTypes.B || newTray == TrayTypes.C || newTray == TrayTypes.D || newTray == TrayTypes.F || newTray == TrayTypes.O)
                        return ValidationResult.Success;
                    break;
                case InletTypes.E7410:
                    if (newTray == TrayTypes.P)
                        return ValidationResult.Success;
                    break;
            }

            // Any inlet type not listed above rejects every tray.
            return new ValidationResult("Tray type not valid for configured inlet");
        }
    }
}
