/*
 * Exposes the settings of a MIL3 method as bindable properties that read and write a
 * MilMethodModel directly. A change on the model is re-raised under the same property name. The
 * view model listens to its own PropertyChanged, so every edit marks the file as needing a save
 * and is then validated. Edits made while a file is loading, or to names in
 * RequiredSaveIgnoreList, do not mark it. At design time no model is created, and reads use a new
 * default model.
 */
using System;
using System.ComponentModel;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Methods.Models.Mil;


namespace Brivabex.Modules.Methods.ViewModels.Mil
{
    public class MilMethodViewModel : IOViewModelBase<MilMethodModel>, IFileViewModel<MilMethodModel>, IMilMethodModel
    {
        private MilMethodModel _Model;
        private bool _Disposed;

        public MilMethodViewModel()
        {
            // At design time Initialize is skipped, so no folder, extension or model is set up.
            if (IsDesignTime) return;
            Initialize();
        }

        public double BackFillDuration
        {
            get {            return Model.BackFillDuration;}
            set {            Model.BackFillDuration = value;}
        }

        /// <summary>
        /// The AllowZeroRange bounds (0 to 130 here) sit on the property that ValidateProperty is
        /// called with after each change.
        /// </summary>
        [AllowZeroRange(0, 130, "")]
        public double BackRotaryTemperature
        {
            get {  return Model.BackRotaryTemperature; }
            set {Model.BackRotaryTemperature = value;}
        }

        public double BakeOutDuration
        {
            get { return Model.BakeOutDuration;}
            set {Model.BakeOutDuration = value;}
        }

        public double DelayFlushDuration
        {
            get { return Model.DelayFlushDuration;}
            set {Model.DelayFlushDuration = value;}
        }

        public double FlushDuration
        {
            get { return Model.FlushDuration;}
            set {Model.FlushDuration = value;}
        }

        public double FocusDuration
        {
            get { return Model.FocusDuration;}
            set {Model.FocusDuration = value;}
        }

        public double FocuserTemperature
        {
            get { return Model.FocuserTemperature;}
            set {Model.FocuserTemperature = value;}
        }

        [AllowZeroRange(0, 130, "")]
        public double FrontRotaryTemperature
        {
            get { return Model.FrontRotaryTemperature; }
            set {Model.FrontRotaryTemperature = value; }
        }

        public double GCStartDelayDuration
        {
            get { return Model.GCStartDelayDuration;}
            set {Model.GCStartDelayDuration = value;}
        }

        [AllowZeroRange(0, 140, "")]
        public double GCTransferLineTemperature
        {
            get { return Model.GCTransferLineTemperature;}
            set {Model.GCTransferLineTemperature = value;}
        }

        /// <summary>
        /// The bounds for this block temperature start at 30, unlike the rotary and transfer line
        /// temperatures, which start at 0.
        /// </summary>
        [AllowZeroRange(30, 165, "")]
        public double GripperTemperature
        {
            get { return Model.GripperTemperature;}
            set {Model.GripperTemperature = value;}
        }

        public double InjectDuration
        {
            get { return Model.InjectDuration;}
            set {Model.InjectDuration = value;}
        }

        public double IntStdDuration
        {
            get { return Model.IntStdDuration;}
            set {Model.IntStdDuration = value;}
        }

        public bool IsFocuserEnabled
        {
            get { return Model.IsFocuserEnabled; }
            set { Model.IsFocuserEnabled = value;}
        }

        public bool IsGCSplitValveEnabled
        {
            get { return Model.IsGCSplitValveEnabled;}
            set {Model.IsGCSplitValveEnabled = value;}
        }

        public bool IsIntStdEnabled
        {
            get { return Model.IsIntStdEnabled;}
            set {Model.IsIntStdEnabled = value;}
        }

        public bool IsSurrogatePressurizationEnabled
        {
            get { return Model.IsSurrogatePressurizationEnabled; }
            set { Model.IsSurrogatePressurizationEnabled = value; }
        }

        [AllowZeroRange(30, 165, "")]
        public double JunctionBlockTemperature
        {
            get { return Model.JunctionBlockTemperature;}
            set {Model.JunctionBlockTemperature = value;}
        }

        [AllowZeroRange(30, 165, "")]
        public double LoopValveBlockTemperature
        {
            get { return Model.LoopValveBlockTemperature;}
            set {Model.LoopValveBlockTemperature = value;}
        }

        [AllowZeroRange(0, 140, "")]
        public double TransferLineTemperature
        {
            get { return Model.TransferLineTemperature;}
            set {Model.TransferLineTemperature = value;}
        }

        protected override MilMethodModel Model
        {
            // At design time each read returns a new default model, so values written then are not
            // kept.
            get { return IsDesignTime ? new MilMethodModel() : _Model; }
            set
            {
                if (_Model != null) _Model.PropertyChanged -= Model_PropertyChanged;
                _Model = value;
                // The model handler is attached only to the current instance; replacing the model
                // detaches the old one.
                if (_Model != null) _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        private void Initialize()
        {
            DefaultExtension = "MIL3";
            DefaultSelectedExportFormat = "MIL3";
            // MIL3 is both the load extension and export format, and files go to the shared
            // methods folder.
            DefaultFolder = Paths.Current.Methods;
            Model = new MilMethodModel();
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            PropertyChanged += MethodViewModel_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= MethodViewModel_PropertyChanged;
        }

        public MilMethodModel ShallowCloneOfUnderLyingModel()
        {
            // The as cast yields null if ShallowClone returns something other than a
            // MilMethodModel.
            return Model.ShallowClone() as MilMethodModel;
        }

        protected override void SetModelDefaultValues()
        {
            // A model is created first if missing, then all its values are reset to defaults.
            if (Model == null) Model = new MilMethodModel();
            Model.SetDefaultValues();
        }

        private void MethodViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Loading a file or changing an ignored property leaves RequireSave untouched; any
            // other change sets it and clears the saved timestamp.
            if (!IsFileLoading && !RequiredSaveIgnoreList.Contains(e.PropertyName))
            {
                RequireSave = true;
                FileSavedAt = string.Empty;
            }
            // Validation runs for every change, including those made while loading.
            ValidateProperty(e.PropertyName);
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The forwarded event reaches MethodViewModel_PropertyChanged, which is how model
            // changes mark the file as needing a save.
            RaisePropertyChanged(e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Only the view model's own handler is removed here.
                    UnsubscribeFromEvents();
                }
                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
