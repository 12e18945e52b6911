/*
 * Exposes one model's loop and trap valve calibration values as pass-through properties, backed by
 * a publisher object that is bound to whichever model is current. The publisher's PropertyChanged
 * events mark the file as unsaved and are re-raised here, and a loaded file makes it republish
 * every value. Swapping the model stops publishing for the old one and starts it for the new one.
 * The reset command puts the model back to defaults, and disposal detaches the handlers and
 * releases the publisher.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.ValveCalibration.Models;
using Prism.Events;

namespace Brivabex.Modules.ValveCalibration.ViewModels
{
  public class ValvesCalibrationViewModel : IOViewModelBase<ValvesCalibrationModel>, IValvesCalibrationModel
  {
    #region Constructors
    /// <summary>
    /// Design-time instances get a model with defaults but no publisher, so the Model setter skips
    /// publishing for them. Runtime instances create a publisher with a null event aggregator.
    /// </summary>
    public ValvesCalibrationViewModel()
    {
      if (IsDesignTime)
        InitializeForDesignTime();
      else
        Initialize();
    }

    internal ValvesCalibrationViewModel(IEventAggregator eventAggregator)
    {
      Initialize(eventAggregator);
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Setters write straight to the model and raise nothing themselves. This class raises change
    /// notifications only from Publisher_PropertyChanged.
    /// </summary>
    public double LoopLowerFlowVoltage
    {
      get { return Model.LoopLowerFlowVoltage; }
      set { Model.LoopLowerFlowVoltage = value; }
    }

    public double LoopLowerOffVoltage
    {
      get { return Model.LoopLowerOffVoltage; }
      set { Model.LoopLowerOffVoltage = value; }
    }

    public double LoopLowerStallVoltage
    {
      get { return Model.LoopLowerStallVoltage; }
      set { Model.LoopLowerStallVoltage = value; }
    }

    public double LoopTargetFlush
    {
      get { return Model.LoopTargetFlush; }
      set { Model.LoopTargetFlush = value; }
    }

    public double LoopTargetInline
    {
      get { return Model.LoopTargetInline; }
      set { Model.LoopTargetInline = value; }
    }

    public double LoopTargetOff
    {
      get { return Model.LoopTargetOff; }
      set { Model.LoopTargetOff = value; }
    }

    public double LoopUpperFlowVoltage
    {
      get { return Model.LoopUpperFlowVoltage; }
      set { Model.LoopUpperFlowVoltage = value; }
    }

    public double LoopUpperOffVoltage
    {
      get { return Model.LoopUpperOffVoltage; }
      set { Model.LoopUpperOffVoltage = value; }
    }

    public double LoopUpperStallVoltage
    {
      get { return Model.LoopUpperStallVoltage; }
      set { Model.LoopUpperStallVoltage = value; }
    }

    public BelradorCommand ResetValveControlValuesCommand { get; set; }

    public double TrapLowerFlowVoltage
    {
      get { return Model.TrapLowerFlowVoltage; }
      set { Model.TrapLowerFlowVoltage = value; }
    }

    public double TrapLowerOffVoltage
    {
      get { return Model.TrapLowerOffVoltage; }
      set { Model.TrapLowerOffVoltage = value; }
    }

    public double TrapLowerStallVoltage
    {
      get { return Model.TrapLowerStallVoltage; }
      set { Model.TrapLowerStallVoltage = value; }
    }

    public double TrapTargetM1M2
    {
      get { return Model.TrapTargetM1M2; }
      set { Model.TrapTargetM1M2 = value; }
    }

    public double TrapTargetM2M3
    {
      get { return Model.TrapTargetM2M3; }
      set { Model.TrapTargetM2M3 = value; }
    }

    public double TrapTargetOff
    {
      get { return Model.TrapTargetOff; }
      set { Model.TrapTargetOff = value; }
    }

    public double TrapUpperFlowVoltage
    {
      get { return Model.TrapUpperFlowVoltage; }
      set { Model.TrapUpperFlowVoltage = value; }
    }

    public double TrapUpperOffVoltage
    {
      get { return Model.TrapUpperOffVoltage; }
      set { Model.TrapUpperOffVoltage = value; }
    }

    public double TrapUpperStallVoltage
    {
      get { return Model.TrapUpperStallVoltage; }
      set { Model.TrapUpperStallVoltage = value; }
    }

    public int ValveMovementAttempts
    {
      get { return Model.ValveMovementAttempts; }
      set { Model.ValveMovementAttempts = value; }
    }
    #endregion

    #region Protected Properties
    /// <summary>
    /// The old model's publishing is stopped before the field changes, and publishing starts only
    /// for the new value. While _Publisher is null, as at design time or after disposal, the model
    /// is swapped with no publishing.
    /// </summary>
    protected override ValvesCalibrationModel Model
    {
      get { return _Model; }
      set
      {
        if (_Publisher != null)
          _Publisher.StopPublishing();

        _Model = value;
        if (_Publisher != null)
          _Publisher.StartPublishing(value);
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Assigning a new model through the setter starts publishing for it before the defaults are
    /// applied.
    /// </summary>
    protected override void SetModelDefaultValues()
    {
      if (Model == null)
        Model = new ValvesCalibrationModel();
      Model.SetDefaultValues();
    }
    #endregion

    #region Public Methods
    public ValvesCalibrationModel ShallowCloneOfUnderLyingModel()
    {
      return Model.ShallowClone();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// The publisher must exist before Model is assigned, or the setter would skip StartPublishing
    /// for the first model. Handlers are attached last, so any notification raised while the first
    /// model is set up does not reach Publisher_PropertyChanged.
    /// </summary>
    private void Initialize(IEventAggregator eventAggregator = null)
    {
      IsValidationEnabled = false;
      // The default extension and the export format are the same string.
      DefaultExtension = "7200.Valves";
      DefaultSelectedExportFormat = "7200.Valves";
      DefaultFolder = Paths.Current.Configuration;
      _Publisher = new ValvesCalibrationPub(eventAggregator);
      Model = new ValvesCalibrationModel();
      ResetValveControlValuesCommand = new BelradorCommand(ResetValveControlValuesExecute, ResetValveControlValuesCanExecute, false);
      SubscribeToEvents();
    }

    private void InitializeForDesignTime()
    {
      Model = new ValvesCalibrationModel();
      SetDesignTimeValues();
    }

    /// <summary>
    /// Any published change counts as an unsaved edit. It sets RequireSave, clears FileSavedAt, and
    /// re-raises the event with the same property name.
    /// </summary>
    private void Publisher_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      RequireSave = true;
      FileSavedAt = string.Empty;
      RaisePropertyChanged(e.PropertyName);
    }

    private bool ResetValveControlValuesCanExecute(object arg)
    {
      return true;
    }

    /// <summary>
    /// Defaults are applied to the current model in place, so the bound publisher stays on the same
    /// instance.
    /// </summary>
    private void ResetValveControlValuesExecute(object arg)
    {
      SetDefaultValues();
    }

    private void SetDefaultValues()
    {
      Model.SetDefaultValues();
    }

    private void SetDesignTimeValues()
    {
      if (Model != null)
        Model.SetDefaultValues();
    }

    private void SubscribeToEvents()
    {
      _Publisher.PropertyChanged += Publisher_PropertyChanged;
      FileLoaded += ValvesCalibrationViewModel_FileLoaded;
    }

    private void UnsubscribeFromEvents()
    {
      _Publisher.PropertyChanged -= Publisher_PropertyChanged;
      FileLoaded -= ValvesCalibrationViewModel_FileLoaded;
    }

    /// <summary>
    /// After a load, every value is republished through the publisher.
    /// </summary>
    private void ValvesCalibrationViewModel_FileLoaded(object sender, string fileName)
    {
      if (_Publisher != null)
        _Publisher.RepublishAll();
    }
    #endregion

    #region IDispose
    /// <summary>
    /// Handlers are detached and the publisher is disposed only when disposing is true. The field
    /// is then set to null first, so the following Model = null skips StopPublishing on the
    /// released publisher.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (_Disposed == false)
      {
        if (disposing == true)
        {
          UnsubscribeFromEvents();

          // Dispose Managed Resources
          if (_Publisher != null)
            _Publisher.Dispose();
        }

        _Publisher = null;
        Model = null;

        _Disposed = true;
      }
      // The base class is called on every Dispose call, even when _Disposed was already true.
      base.Dispose(disposing);
    }
    #endregion

    #region Private Fields
    private ValvesCalibrationModel _Model;
    private ValvesCalibrationPub _Publisher;
    /// <summary>
    /// This flag makes repeated calls skip the unsubscribe and release steps.
    /// </summary>
    private bool _Disposed = false;
    #endregion
  }
}
