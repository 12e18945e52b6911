/*
 * Gathers the child view models that a main instrument display binds to, and exposes derived
 * heating and cooling flags for the traps. The internal constructor builds the configuration and
 * autosampler models from the passed-in instrument and configuration and keeps the supplied
 * diagnostics model. It then creates the other children on the shared event aggregator and
 * subscribes to the trap temperature zones and the valves. Each handler raises change notification
 * for one derived flag when the HeaterPower, HeaterMax or C2Fan property behind it changes,
 * because those flags are computed on read and have no backing field. The parameterless
 * constructor fills the children with design-time instances instead.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Diagnostics.ViewModels;
using Brivabex.Modules.FlowRate.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Display.ViewModels
{
  public class DisplayViewModel : BelradorViewModelBase, IDisposable
  {
    #region Private Fields

    private bool _Disposed;

    #endregion Private Fields

    #region Public Constructors

    public DisplayViewModel()
        : base(null)
    {
      // Outside the designer this constructor leaves every child property null.
      if (IsDesignTime) InitializeForDesignTime();
    }

    #endregion Public Constructors

    #region Internal Constructors

    internal DisplayViewModel(IEventAggregator eventAggregator, Instrument instrument,
        IConfigurationModel configuration, MasterDiagnosticsViewModel masterDiagnostics)
        : base(eventAggregator)
    {
      Configuration = new ConfigurationSub(eventAggregator, configuration);
      AutoSamplerViewModel = new AutoSamplerViewModel(eventAggregator, instrument);
      MasterDiagnosticsViewModel = masterDiagnostics;
      // Initialize relies on the EventAggregator set by the base constructor.
      Initialize();
    }

    #endregion Internal Constructors

    #region Public Properties

    public ConfigurationSub Configuration { get; private set; }

    public MasterDiagnosticsViewModel MasterDiagnosticsViewModel { get; private set; }

    public AutoSamplerViewModel AutoSamplerViewModel { get; private set; }

    public Belrador.Common.Modules.ApplicationStatus.ViewModels.ErrorViewModel ErrorViewModel { get; private set; }

    public FlowRateDisplayViewModel FlowRateDisplayViewModel { get; private set; }

    public FlowRateViewModel FlowRateViewModel { get; private set; }

    public LinkActiveViewModel LinkActiveLEDViewModel { get; private set; }

    public M3ViewModel M3ViewModel { get; private set; }

    public Belrador.Common.Modules.StepStatus.ViewModels.StepStatusViewModel StepStatusViewModel { get; private set; }

    public TemperaturesSafetyViewModel TemperaturesSafety { get; private set; }

    public GCReadyViewModel GCReady { get; private set; }

    public PressureSensorsViewModel PressureSensors { get; private set; }

    public TemperatureZonesViewModel Temperatures { get; private set; }

    public ValvesViewModel Valves { get; private set; }

    public VoltageSensorsViewModel Voltages { get; private set; }

    /// <summary>
    /// If heater max is greater than zero the Trap is cooling.
    /// </summary>
    public bool IsTrap1Cooling => Temperatures.CryoTrap1.HeaterMax > 0;
    /// <summary>
    /// If heater power is greater than zero the Trap is heating.
    /// </summary>
    public bool IsTrap1Heating => Temperatures.Trap1.HeaterPower > 0;
    /// <summary>
    /// If heater power is greater than zero the Trap is heating.
    /// </summary>
    public bool IsC2TrapHeating => Temperatures.C2Trap.HeaterPower > 0;
    /// <summary>
    /// If the C2 fan is on the Trap is cooling.
    /// </summary>
    public bool IsC2TrapCooling => Valves.C2Fan;
    /// <summary>
    /// If heater max is greater than zero the Trap is cooling.
    /// </summary>
    public bool IsTrap2Cooling => Temperatures.CryoTrap2.HeaterMax > 0;
    /// <summary>
    /// If heater power is greater than zero the Trap is heating.
    /// </summary>
    public bool IsTrap2Heating => Temperatures.Trap2.HeaterPower > 0;
    /// <summary>
    /// If heater max is greater than zero the Trap is cooling.
    /// </summary>
    public bool IsTrap3Cooling => Temperatures.CryoTrap3.HeaterMax > 0;

    #endregion Public Properties

    #region Private Methods

    /// <summary>
    /// Temperatures and Valves must exist before SubscribeToEvents runs. Each child gets the same
    /// EventAggregator from the base class.
    /// </summary>
    private void Initialize()
    {
      FlowRateDisplayViewModel = new FlowRateDisplayViewModel(EventAggregator);
      FlowRateViewModel = new FlowRateViewModel(EventAggregator);
      Valves = new ValvesViewModel(EventAggregator);
      PressureSensors = new PressureSensorsViewModel(EventAggregator);
      Temperatures = new TemperatureZonesViewModel(EventAggregator);
      TemperaturesSafety = new TemperaturesSafetyViewModel(EventAggregator);
      Voltages = new VoltageSensorsViewModel(EventAggregator);
      GCReady = new GCReadyViewModel(EventAggregator);
      StepStatusViewModel = new Belrador.Common.Modules.StepStatus.ViewModels.StepStatusViewModel(EventAggregator);
      ErrorViewModel = new Belrador.Common.Modules.ApplicationStatus.ViewModels.ErrorViewModel(EventAggregator);
      LinkActiveLEDViewModel = new LinkActiveViewModel(EventAggregator);
      M3ViewModel = new M3ViewModel(EventAggregator);

      SubscribeToEvents();
    }

    /// <summary>
    /// Nothing is subscribed here, so at design time the derived trap flags never raise change
    /// notifications.
    /// </summary>
    private void InitializeForDesignTime()
    {
      Configuration = new ConfigurationSub();
      AutoSamplerViewModel = new AutoSamplerViewModel();
      MasterDiagnosticsViewModel = new MasterDiagnosticsViewModel();
      FlowRateDisplayViewModel = new FlowRateDisplayViewModel();
      FlowRateViewModel = new FlowRateViewModel();
      Valves = new ValvesViewModel();
      PressureSensors = new PressureSensorsViewModel();
      Temperatures = new TemperatureZonesViewModel();
      TemperaturesSafety = new TemperaturesSafetyViewModel();
      Voltages = new VoltageSensorsViewModel();
      GCReady = new GCReadyViewModel();
      StepStatusViewModel = new Belrador.Common.Modules.StepStatus.ViewModels.StepStatusViewModel();
      LinkActiveLEDViewModel = new LinkActiveViewModel();
      M3ViewModel = new M3ViewModel();
    }

    /// <summary>
    /// The handlers attach to the individual zone objects inside Temperatures. If those zone
    /// instances were replaced later, the handlers would stay on the old objects.
    /// </summary>
    private void SubscribeToEvents()
    {
      Temperatures.Trap1.PropertyChanged += Trap1_PropertyChanged;
      Temperatures.Trap2.PropertyChanged += Trap2_PropertyChanged;
      Temperatures.C2Trap.PropertyChanged += C2Trap_PropertyChanged;
      Temperatures.CryoTrap1.PropertyChanged += CryoTrap1_PropertyChanged;
      Temperatures.CryoTrap2.PropertyChanged += CryoTrap2_PropertyChanged;
      Temperatures.CryoTrap3.PropertyChanged += CryoTrap3_PropertyChanged;
      Valves.PropertyChanged += Valves_PropertyChanged;
    }

    private void UnsubscribeFromEvents()
    {
      // Returns early when either container is null, as after the parameterless constructor
      // outside the designer. The zone objects inside Temperatures are dereferenced without a
      // check.
      if (Temperatures == null || Valves == null) return;
      Temperatures.Trap1.PropertyChanged -= Trap1_PropertyChanged;
      Temperatures.Trap2.PropertyChanged -= Trap2_PropertyChanged;
      Temperatures.C2Trap.PropertyChanged -= C2Trap_PropertyChanged;
      Temperatures.CryoTrap1.PropertyChanged -= CryoTrap1_PropertyChanged;
      Temperatures.CryoTrap2.PropertyChanged -= CryoTrap2_PropertyChanged;
      Temperatures.CryoTrap3.PropertyChanged -= CryoTrap3_PropertyChanged;
      Valves.PropertyChanged -= Valves_PropertyChanged;
    }

    /// <summary>
    /// The cryo trap handlers watch HeaterMax and the plain trap handlers watch HeaterPower,
    /// matching the member each derived flag reads. For example, HeaterMax on CryoTrap1 changing
    /// from 0 to 5 raises IsTrap1Cooling, which now reads true.
    /// </summary>
    private void CryoTrap1_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterMax))
        RaisePropertyChanged(nameof(IsTrap1Cooling));
    }

    private void CryoTrap2_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterMax))
        RaisePropertyChanged(nameof(IsTrap2Cooling));
    }

    private void CryoTrap3_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterMax))
        RaisePropertyChanged(nameof(IsTrap3Cooling));
    }

    /// <summary>
    /// Only C2Fan changes are forwarded, because IsC2TrapCooling is just that valve flag.
    /// </summary>
    private void Valves_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(ValvesViewModel.C2Fan))
        RaisePropertyChanged(nameof(IsC2TrapCooling));
    }

    /// <summary>
    /// HeaterPower going from 0 to any positive value turns IsC2TrapHeating true; other zone
    /// properties are ignored.
    /// </summary>
    private void C2Trap_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterPower))
        RaisePropertyChanged(nameof(IsC2TrapHeating));
    }

    private void Trap1_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterPower))
        RaisePropertyChanged(nameof(IsTrap1Heating));
    }

    private void Trap2_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.HeaterPower))
        RaisePropertyChanged(nameof(IsTrap2Heating));
    }

    private void RunLoopValvePositionTest()
    {
      Voltages.TestLoopValvePositions();

      Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(_ => RunLoopValvePositionTest());
    }

    private void RunTrapValvePositionTest()
    {
      Voltages.TestTrapValvePositions();

      Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(_ => RunTrapValvePositionTest());
    }

    /// <summary>
    /// The finalizer passes false, so it touches no child object and only marks the instance
    /// disposed.
    /// </summary>
    ~DisplayViewModel()
    {
      Dispose(false);
    }

    #endregion Private Methods

    #region IDisposable

    /// <summary>
    /// SuppressFinalize stops the finalizer from running once explicit cleanup has happened.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Handlers are removed before the children are disposed. The null-conditional calls let a
    /// design-time or partly built instance be disposed without throwing.
    /// </summary>
    public virtual void Dispose(bool disposing)
    {
      // A repeated call returns right away.
      if (_Disposed) return;
      if (disposing)
      {
        UnsubscribeFromEvents();
        FlowRateDisplayViewModel?.Dispose();
        GCReady?.Dispose();
        Temperatures?.Dispose();
        TemperaturesSafety?.Dispose();
        Valves?.Dispose();
        Voltages?.Dispose();
        ErrorViewModel?.Dispose();
        M3ViewModel?.Dispose();
        StepStatusViewModel?.Dispose();
        MasterDiagnosticsViewModel?.Dispose();
      }

      _Disposed = true;
    }

    #endregion IDisposable
  }
}
