/*
 * Holds the five method-type view models and routes load and save to whichever one matches the
 * selected method type. The selection is stored in MasterMethodModel, whose property changes are
 * re-raised here. The selection follows the configured default method, which arrives both through
 * ConfigurationSub.PropertyChanged and through ConfigViewModelChangedEvent on the event
 * aggregator. SaveAllCommand mirrors the selected child's SaveCommand. It is re-evaluated whenever
 * any child's save state changes or the selection moves. Initialize builds everything in a fixed
 * order, and Dispose releases the subscriptions and children.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models;
using Belrador.MVVM.Modules.FileCommands;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.Models;
using Brivabex.Modules.Methods.ViewModels.C2;
using Brivabex.Modules.Methods.ViewModels.Ctd;
using Brivabex.Modules.Methods.ViewModels.Cts;
using Brivabex.Modules.Methods.ViewModels.Mil;
using Brivabex.Modules.Methods.ViewModels.Mpt;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Brivabex.Modules.Methods.ViewModels
{ 
    public class MasterMethodViewModel : IOViewModelBase<MasterMethodModel>, IDisposable, IRefreshable
    {
        private readonly IEventAggregator _EventAggregator;
        private ConfigurationSub _ConfigurationSub;
        private MasterMethodModel _Model;
        private bool _Disposed;

        internal MasterMethodViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration)
        {
         _EventAggregator = eventAggregator;
         Initialize(configuration);
      }

        public C2MethodViewModel C2MethodViewModel { get; private set; }

        public CtdMethodViewModel CtdMethodViewModel { get; private set; }

        public CtsMethodViewModel CtsMethodViewModel { get; private set; }

        public MilMethodViewModel MilMethodViewModel { get; private set; }

        public MptMethodViewModel MptMethodViewModel { get; private set; }

        public BelradorCommand LoadAllCommand { get; private set; }

        public BelradorCommand SaveAllCommand { get; private set; }

        public MethodTypeSelectedViewModel MethodTypeSelected { get; private set; }

        /// <summary>
        /// Recomputed on each read from CurrentSelectedMethod; it is not cached, so bindings only
        /// update when Model_PropertyChanged raises its name.
        /// </summary>
        public IFileViewModelBase MethodViewModel => GetMethod(CurrentSelectedMethod);

        public MethodTypes CurrentSelectedMethod
        {
            get { return Model.CurrentSelectedMethod; }
            // Writes go to the model, whose PropertyChanged is forwarded by Model_PropertyChanged,
            // so views see the change without an explicit raise here.
            private set { Model.CurrentSelectedMethod = value; }
        }

        protected override MasterMethodModel Model
        {
            get { return _Model; }
            set
            {
                // The handler is moved from the old model to the new one, so only the current
                // model drives notifications; setting null just detaches.
                if (_Model != null) _Model.PropertyChanged -= Model_PropertyChanged;
                _Model = value;
                if (_Model != null) _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        /// <summary>
        /// Loads defaults into all five children regardless of the selection and always reports
        /// true.
        /// </summary>
        public override bool LoadDefaultFile()
        {
            CtdMethodViewModel.LoadDefaultFile();
            MptMethodViewModel.LoadDefaultFile();
            MilMethodViewModel.LoadDefaultFile();
            CtsMethodViewModel.LoadDefaultFile();
            C2MethodViewModel.LoadDefaultFile();
            

            return true;
        }

        public void Refresh()
        {
           Model.Refresh();
        }

        protected override void SetModelDefaultValues()
        {
            // Only creates a model when none exists; an existing selection is kept.
            if (Model == null) Model = new MasterMethodModel(_EventAggregator);
        }

        private void _ConfigurationSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConfigurationSub.DefaultMethod))
            {
                // Converts the configured method type to its extension string, then derives the
                // selection back from that string, keeping SelectedFileExt and
                // CurrentSelectedMethod in step.
                SetSelectedFileExt(MethodTypesConverter.GetExtensionsString(_ConfigurationSub.DefaultMethod));
                GetCurrentSelectedMethodFromFileExt();
            }
        }

        private void _SaveCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            // Any child's save state change re-checks SaveAll, even if that child is not selected.
            UpdateSaveAllCommandCanExecute();
        }

        private void GetCurrentSelectedMethodFromFileExt()
        {
            CurrentSelectedMethod = MethodTypesConverter.FromString(SelectedFileExt);
            // The selected child may differ now, so SaveAll must be re-synced with its
            // SaveCommand.
            UpdateSaveAllCommandCanExecute();
        }

        private IFileCommands GetCurrentViewModel(MethodTypes method)
        {
            switch (CurrentSelectedMethod)
            {
                case MethodTypes.CTD:
                    return CtdMethodViewModel;
                case MethodTypes.MPT:
                    return MptMethodViewModel;
                case MethodTypes.CTS:
                    return CtsMethodViewModel;
                case MethodTypes.MIL:
                    return MilMethodViewModel;
                case MethodTypes.CTSC2:
                    return C2MethodViewModel;
                default:
                    // Method types not listed fall back to the CTD view model, matching GetMethod.
                    return CtdMethodViewModel;
            }
        }

        private IFileViewModelBase GetMethod(MethodTypes method)
        {
            switch (CurrentSelectedMethod)
            {
                case MethodTypes.CTD:
                    return CtdMethodViewModel;
                case MethodTypes.MPT:
                    return MptMethodViewModel;
                case MethodTypes.CTS:
                    return CtsMethodViewModel;
                case MethodTypes.MIL:
                    return MilMethodViewModel;
              case MethodTypes.CTSC2:
                    return C2MethodViewModel;

                default:
                    return CtdMethodViewModel;
            }
        }

        private IFileCommands GetViewModel()
        {
            return GetCurrentViewModel(CurrentSelectedMethod);
        }

        private void Initialize(IConfigurationModel configuration)
        {
            MethodTypeSelected = new MethodTypeSelectedViewModel(_EventAggregator);
            // Default method files are written before the child view models are built.
            DefaultMethods.GenerateMethods();

            Model = new MasterMethodModel(_EventAggregator);
            _ConfigurationSub = new ConfigurationSub(_EventAggregator, configuration);
            _ConfigurationSub.PropertyChanged += _ConfigurationSub_PropertyChanged;

           // The children must exist before SubscribeToSaveCanExecuteChanged runs, which
           // dereferences each SaveCommand. MIL is built without the aggregator or configuration.
           CtdMethodViewModel = new CtdMethodViewModel(_EventAggregator, configuration);
            MptMethodViewModel = new MptMethodViewModel(_EventAggregator, configuration);
            MilMethodViewModel = new MilMethodViewModel();
            CtsMethodViewModel = new CtsMethodViewModel(_EventAggregator, configuration);
            C2MethodViewModel = new C2MethodViewModel(_EventAggregator, configuration);


            // CTD3 is the default type for load and save dialogs; the calls below register the
            // other extensions.
            DefaultExtension = "CTD3";
            DefaultSelectedExportFormat = "CTD3";
            DefaultFolder = Infrastructure.Directories.Paths.Current.Methods;

            AddExtensionAndExportFormat("CTS");
            AddExtensionAndExportFormat("MPT3");
            AddExtensionAndExportFormat("MIL3");
            AddExtensionAndExportFormat("CTSC2");
            AddExtensionAndExportFormat("CTSLN2");

            // Both commands start enabled; SaveAll is then driven by
            // UpdateSaveAllCommandCanExecute.
            LoadAllCommand = new BelradorCommand(LoadAllExecute, true);
            SaveAllCommand = new BelradorCommand(SaveAllExecute, true);

            SubscribeToSaveCanExecuteChanged();
            SubscribeToEvents();
        }

        private void LoadAllExecute(object obj)
        {
            // Only an accepted dialog changes the selected method, using the chosen file's
            // extension.
            if (CallLoadDialog()) GetCurrentSelectedMethodFromFileExt();
            if (string.IsNullOrEmpty(SelectedFileName)) return;
            // The load runs on a thread-pool thread and is not awaited, so the command returns at
            // once and exceptions from the load are not observed here.
            Task.Run(() => MethodViewModel.LoadFromPath(SelectedFileName));
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            // The method pages bind MethodViewModel, which follows the selected method.
            if (e.PropertyName == nameof(CurrentSelectedMethod)) RaisePropertyChanged(nameof(MethodViewModel));
        }

        private void OnConfigurationChangedCallBack(ConfigViewModelChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConfigurationSub.DefaultMethod))
            {
                // e.Value is cast directly to MethodTypes, so an event carrying another type
                // throws InvalidCastException.
                SetSelectedFileExt(MethodTypesConverter.GetExtensionsString((MethodTypes) e.Value));
                GetCurrentSelectedMethodFromFileExt();
            }
        }

        private void SaveAllExecute(object obj)
        {
            // Saves only the currently selected method, to its own selected path.
            MethodViewModel.SaveToSelectedFilePath();
        }

        private void SubscribeToEvents()
        {
           // With a null aggregator no subscription is made, and configuration changes then arrive
           // only through ConfigurationSub.
           _EventAggregator?.GetEvent<ConfigViewModelChangedEvent>().Subscribe(OnConfigurationChangedCallBack);
       }

        private void SubscribeToSaveCanExecuteChanged()
        {
            CtdMethodViewModel.SaveCommand.CanExecuteChanged += _SaveCommand_CanExecuteChanged;
            MptMethodViewModel.SaveCommand.CanExecuteChanged += _SaveCommand_CanExecuteChanged;
            CtsMethodViewModel.SaveCommand.CanExecuteChanged += _SaveCommand_CanExecuteChanged;
            MilMethodViewModel.SaveCommand.CanExecuteChanged += _SaveCommand_CanExecuteChanged;
            C2MethodViewModel.SaveCommand.CanExecuteChanged += _SaveCommand_CanExecuteChanged;

        }

       private void UnsubscribeFromEvents()
        {
           _EventAggregator?.GetEvent<ConfigViewModelChangedEvent>().Unsubscribe(OnConfigurationChangedCallBack);
        }

        private void UpdateSaveAllCommandCanExecute()
        {
            // For example, if the selected MPT child cannot save, SaveAll is disabled even when
            // other children could save.
            if (GetViewModel().SaveCommand.CanExecute(null)) SaveAllCommand.Enable();
            else SaveAllCommand.Disable();
        }

        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls release nothing twice; base.Dispose is still
            // called each time.
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    _ConfigurationSub?.Dispose();
                    C2MethodViewModel?.Dispose();
                    CtdMethodViewModel?.Dispose();
                    CtsMethodViewModel?.Dispose();
                    MilMethodViewModel?.Dispose();
                    MptMethodViewModel?.Dispose();
                }

                // Setting Model to null detaches Model_PropertyChanged through the property
                // setter.
                Model = null;

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
