/*
 * Wraps a ConfigurationModel for the 7200 configuration screen, exposing its values through
 * pass-through properties and keeping dependent settings consistent. An edit goes from a setter
 * into the model, then out through the ConfigurationPub publisher's PropertyChanged to
 * Publisher_PropertyChanged, which validates it, marks the file unsaved and raises the change
 * again on the view model. ConfigurationViewModel_PropertyChanged then keeps inlets one and two
 * paired, clears inlets the chosen 7200 variant can't use, and pushes current values to the
 * hide-behavior publishers. Those publishers exist only when an event aggregator is passed in.
 * File loads fill unset fields, revalidate and republish everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Modules.HideBehavior.Unfiltered;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Configuration.Collections;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Infrastructure.Utils;
using Belrador.SL2.Interfaces;
using Prism.Events;
using Belrador.Common.Enums;
using Belrador.MVVM.Utils.DesignMode;

namespace Brivabex.Modules.Configuration.ViewModels {
  public class ConfigurationViewModel : IOViewModelBase<ConfigurationModel>, IConfigurationModel, IConfiguration, IGCConfiguration, IFileViewModel<ConfigurationModel> {

    #region Constructor

    /// <summary>
    /// This constructor is called when there is no EventAggregator.
    /// </summary>
    public ConfigurationViewModel() {
      // At design time the model gets default values and inlet views without an aggregator. No
      // publisher is created and no handlers are subscribed, so edits are neither validated nor
      // relayed.
      if (IsDesignTime) {
        InitializeForDesignTime();
      }
      else {
        // Without an aggregator the hide-behavior publishers stay null, so every
        // Publish...HideBehavior and Publish...HideItems method returns without doing anything.
        Initialize();
      }
    }

    public ConfigurationViewModel(IEventAggregator eventAggregator) {
      // The hide-behavior publishers are created first, so they are in place before Initialize
      // subscribes the change handlers that call them.
      InitializeHideBehaviorPublishers(eventAggregator);
      Initialize(eventAggregator);
    }

    #endregion Constructor

    #region Public Properties

    /// <summary>
    /// The values that each Inlet will contain.
    /// </summary>
    public InletOptionCollections InletCollectionViews { get; private set; }

    /// <summary>
    /// The list of items (and displayed values) for TrayA.
    /// </summary>
    public Dictionary<TrayOptions, string> TrayAPairs { get; private set; }

    /// <summary>
    /// The list of items (and displayed values) for TrayB.
    /// </summary>
    public Dictionary<TrayOptions, string> TrayBPairs { get; private set; }
    #endregion Public Properties

    #region IConfiguration Properties

    /// <summary>
    /// Recomputed from DefaultMethod on every read. Publisher_PropertyChanged raises its change
    /// whenever DefaultMethod changes, so bindings refresh.
    /// </summary>
    public byte CalibratedM1M2DAC => M1M2DACHelper.GetDAC(DefaultMethod);

    /// <summary>
    /// These read-only properties read the model each time and raise no change notification of
    /// their own in this class.
    /// </summary>
    public bool Has7016D => Model.Has7016D;

    public bool Has7032D => Model.Has7032D;

    public bool Has7410 => Model.Has7410;

    public bool Has7650 => Model.Has7650;

    public bool HasLoopValve => Model.HasLoopValve;

    public bool HasTower => Model.HasTower;

    public bool HasTowerOrAny7032 => Model.HasTowerOrAny7032;

    public string InletOneValueDisplayName => Model.InletOneValueDisplayName;

    public string InletTwoValueDisplayName => Model.InletTwoValueDisplayName;

    public string InletThreeValueDisplayName => Model.InletThreeValueDisplayName;

    public string InletFourValueDisplayName => Model.InletFourValueDisplayName;

    public bool IsIdleHeatingSequential => Model.IsIdleHeatingSequential;

    /// <summary>
    /// True only for the Is7200 or Is7200WithLoop variants with a 7032 on inlet one. Its change is
    /// raised by hand when E7200Value changes and when either inlet handler sets a 7032 pair.
    /// </summary>
    public bool IsInjFocuserDurationVisible => (E7200Value.Is7200() || E7200Value.Is7200WithLoop()) && InletOneValue.Is7032();

    public bool IsSixLTrayEnabled => Model.IsSixLTrayEnabled;

    public int LastTrayAPosition => Model.LastTrayAPosition;

    public int LastTrayBPosition => Model.LastTrayBPosition;
    #endregion IConfiguration Properties

    #region IConfigurationModel Properties

    /// <summary>
    /// These setters write straight to the model and raise nothing themselves; change notification
    /// reaches the view model only through Publisher_PropertyChanged.
    /// </summary>
    public double AcceptableMinSampleVolumePercentage {
      get {
        return Model.AcceptableMinSampleVolumePercentage;
      }
      set {
        Model.AcceptableMinSampleVolumePercentage = value;
      }
    }

    public MethodTypes DefaultMethod {
      get {
        return Model.DefaultMethod;
      }
      set {
        Model.DefaultMethod = value;
      }
    }

    public bool DontTurnOff4way2wayValves {
      get {
        return Model.DontTurnOff4way2wayValves;
      }
      set {
        Model.DontTurnOff4way2wayValves = value;
      }
    }

    /// <summary>
    /// A change here re-selects DefaultMethod, refreshes the E7200 hide items and may reset inlets
    /// to SingleCan through the handlers below.
    /// </summary>
    public E7200Types E7200Value {
      get {
        return Model.E7200Value;
      }
      set {
        Model.E7200Value = value;
      }
    }

    public byte ExtraCryo {
      get {
        return Model.ExtraCryo;
      }
      set {
        Model.ExtraCryo = value;
      }
    }

    public GCType GCType {
      get {
        return Model.GCType;
      }
      set {
        Model.GCType = value;
      }
    }
 
    [AllowZeroRange(0, 1500)]
    public double GCWaitTimeOut {
      get {
        return Model.GCWaitTimeOut;
      }
      set {
        Model.GCWaitTimeOut = value;
      }
    }

    public byte HighFlowPVStartingDAC {
      get {
        return Model.HighFlowPVStartingDAC;
      }
      set {
        Model.HighFlowPVStartingDAC = value;
      }
    }

    public double InjectionStabilizationDelayDuration {
      get {
        return Model.InjectionStabilizationDelayDuration;
      }
      set {
        Model.InjectionStabilizationDelayDuration = value;
      }
    }

    public double InjFocuserDuration {
      get {
        return Model.InjFocuserDuration;
      }
      set {
        Model.InjFocuserDuration = value;
      }
    }

    public InletTypes InletFourValue {
      get {
        return Model.InletFourValue;
      }
      set {
        Model.InletFourValue = value;
      }
    }

    /// <summary>
    /// Inlets one and two are kept paired by ConfigurationViewModel_PropertyChanged: setting either
    /// one to a 7032 type sets the other to match.
    /// </summary>
    public InletTypes InletOneValue {
      get {
        return Model.InletOneValue;
      }
      set {
        Model.InletOneValue = value;
      }
    }

    public InletTypes InletThreeValue {
      get {
        return Model.InletThreeValue;
      }
      set {
        Model.InletThreeValue = value;
      }
    }

    public InletTypes InletTwoValue {
      get {
        return Model.InletTwoValue;
      }
      set {
        Model.InletTwoValue = value;
      }
    }

    public string InstrumentID {
      get {
        return Model.InstrumentID;
      }
      set {
        Model.InstrumentID = value;
      }
    }

    public double InstrumentVolume {
      get {
        return Model.InstrumentVolume;
      }
      set {
        Model.InstrumentVolume = value;
      }
    }
 
    public bool Is7650F1BakeFlushEnabled {
      get {
        return Model.Is7650F1BakeFlushEnabled;
      }
      set {
        Model.Is7650F1BakeFlushEnabled = value;
      }
    }

    public bool IsContinueOnErrorEnabled {
      get {
        return Model.IsContinueOnErrorEnabled;
      }
      set {
        Model.IsContinueOnErrorEnabled = value;
      }
    }

    public bool IsCtsAutoLeakCheckEnabled {
      get {
        return Model.IsCtsAutoLeakCheckEnabled;
      }
      set {
        Model.IsCtsAutoLeakCheckEnabled = value;
      }
    }

    public bool IsFixedCEnabled {
      get {
        return Model.IsFixedCEnabled;
      }
      set {
        Model.IsFixedCEnabled = value;
      }
    }

    public bool IsFixedDEnabled {
      get {
        return Model.IsFixedDEnabled;
      }
      set {
        Model.IsFixedDEnabled = value;
      }
    }

    public bool IsRealTimeEnabled {
      get {
        return Model.IsRealTimeEnabled;
      }
      set {
        Model.IsRealTimeEnabled = value;
      }
    }

    public bool IsStep18Enabled {
      get {
        return Model.IsStep18Enabled;
      }
      set {
        Model.IsStep18Enabled = value;
      }
    }

    public bool IsVolumeMaskEnabled {
      get {
        return Model.IsVolumeMaskEnabled;
      }
      set {
        Model.IsVolumeMaskEnabled = value;
      }
    }

    public byte LowFlowPVStartingDAC {
      get {
        return Model.LowFlowPVStartingDAC;
      }
      set {
        Model.LowFlowPVStartingDAC = value;
      }
    }
 
    public byte M1M2FlowPVStartingDAC {
      get {
        return Model.M1M2FlowPVStartingDAC;
      }
      set {
        Model.M1M2FlowPVStartingDAC = value;
      }
    }
 
    public bool MonitorSampleXferLineSafetyTrips {
      get {
        return Model.MonitorSampleXferLineSafetyTrips;
      }
      set {
        Model.MonitorSampleXferLineSafetyTrips = value;
      }
    }

    public OvenTypes OvenType {
      get {
        return Model.OvenType;
      }
      set {
        Model.OvenType = value;
      }
    }

    public double ReservoirCutoff {
      get {
        return Model.ReservoirCutoff;
      }
      set {
        Model.ReservoirCutoff = value;
      }
    }

    public VolumeTypes ReservoirVolumeType {
      get {
        return Model.ReservoirVolumeType;
      }
      set {
        Model.ReservoirVolumeType = value;
      }
    }

    public int RunCurrentX {
      get {
        return Model.RunCurrentX;
      }
      set {
        Model.RunCurrentX = value;
      }
    }

    public int RunCurrentY {
      get {
        return Model.RunCurrentY;
      }
      set {
        Model.RunCurrentY = value;
      }
    }

    /// <summary>
    /// Only tray A has a hide-behavior publisher; changes to TrayB publish nothing.
    /// </summary>
    public TrayOptions TrayA {
      get {
        return Model.TrayA;
      }
      set {
        Model.TrayA = value;
      }
    }

    public TrayOptions TrayB {
      get {
        return Model.TrayB;
      }
      set {
        Model.TrayB = value;
      }
    }

    public int ZAxis125ml {
      get {
        return Model.ZAxis125ml;
      }
      set {
        Model.ZAxis125ml = value;
      }
    }

    public int ZAxis1400ml {
      get {
        return Model.ZAxis1400ml;
      }
      set {
        Model.ZAxis1400ml = value;
      }
    }

    public int ZAxis1400mlTov {
      get {
        return Model.ZAxis1400mlTov;
      }
      set {
        Model.ZAxis1400mlTov = value;
      }
    }

    public int ZAxis1400mlTovOven {
      get {
        return Model.ZAxis1400mlTovOven;
      }
      set {
        Model.ZAxis1400mlTovOven = value;
      }
    }

    public int ZAxis20ml {
      get {
        return Model.ZAxis20ml;
      }
      set {
        Model.ZAxis20ml = value;
      }
    }

    public int ZAxis250ml {
      get {
        return Model.ZAxis250ml;
      }
      set {
        Model.ZAxis250ml = value;
      }
    }

    public int ZAxis40ml {
      get {
        return Model.ZAxis40ml;
      }
      set {
        Model.ZAxis40ml = value;
      }
    }

    public int ZAxis500ml {
      get {
        return Model.ZAxis500ml;
      }
      set {
        Model.ZAxis500ml = value;
      }
    }

    public int ZAxis50mlHDS {
      get {
        return Model.ZAxis50mlHDS;
      }
      set {
        Model.ZAxis50mlHDS = value;
      }
    }

    public int ZAxis60ml {
      get {
        return Model.ZAxis60ml;
      }
      set {
        Model.ZAxis60ml = value;
      }
    }

    public int ZAxisF1 {
      get {
        return Model.ZAxisF1;
      }
      set {
        Model.ZAxisF1 = value;
      }
    }

    public int ZAxisFixedCD {
      get {
        return Model.ZAxisFixedCD;
      }
      set {
        Model.ZAxisFixedCD = value;
      }
    }

    public int ZAxisNoSample {
      get {
        return Model.ZAxisNoSample;
      }
      set {
        Model.ZAxisNoSample = value;
      }
    }

    public int ZAxisOven {
      get {
        return Model.ZAxisOven;
      }
      set {
        Model.ZAxisOven = value;
      }
    }
    #endregion IConfigurationModel Properties

    #region Private Properties

    /// <summary>
    /// Swapping the model detaches the publisher from the old instance before assigning, then
    /// attaches it to the new one, so only the current model's changes are relayed. When _Publisher
    /// is null, as at design time and after Dispose clears it, the model is just stored.
    /// </summary>
    protected override ConfigurationModel Model {
      get {
        return _Model;
      }
      set {
        if (_Publisher != null) {
          _Publisher.StopPublishing();
        }
        _Model = value;
        if (_Publisher != null) {
          _Publisher.StartPublishing(value);
        }
      }
    }

    #endregion Private Properties

    #region Public Functions

    /// <summary>
    /// Checks whether the default file exists.
    /// </summary>
    /// <returns></returns>
    public bool DoesDefaultFileExist() {
      return base.DoesDefaultFileExist();
    }

    /// <summary>
    /// Used to set the default values based off of a 7200 configuration type.
    /// This is used by the pictures/buttons on the Configuration top section to quickly set all values.
    /// </summary>
    /// <param name="e7200Type"></param>
    public void SetDefaultValues(E7200Types e7200Type = E7200Types.Is7200WithLoop) {
      Model.SetDefaultValues(e7200Type);
    }
 
    /// <summary>
    /// Shallow cloning a model is useful when a ViewModel is used as a middle layer for the model and PropertyGrid.
    /// </summary>
    /// <returns></returns>
    public ConfigurationModel ShallowCloneOfUnderLyingModel() {
      return Model.ShallowClone();
    }

    /// <summary>
    /// Called when the 'Publisher' has an entire new model loaded into it, so it's values should all be completely refreshed.
    /// </summary>
    internal void RePublish() {
      // Refreshes every value from the publisher first, then pushes the current values to each
      // hide-behavior publisher; InletFourValue and TrayB have none. Requires a non-null
      // _Publisher, which is null at design time and after Dispose.
      _Publisher.RepublishAll();

      PublishE7200TypeHideItems();
      PublishTrayOptionHideItems();
      PublishInletOneValueHideBehavior();
      PublishInletTwoValueHideBehavior();
      PublishInletThreeValueHideBehavior();
    }

    #endregion Public Functions

    #region Protected Functions

    /// <summary>
    /// Set the 'Model' property to default values.
    /// </summary>
    protected override void SetModelDefaultValues() {
      // Assigning through the Model setter rather than _Model lets the publisher start publishing
      // the new instance.
      if (Model == null) Model = new ConfigurationModel();
      Model.SetDefaultValues();
    }

    #endregion Protected Functions

    #region Private Functions

    #region Event Handlers

    private void ConfigurationViewModel_FileLoaded(object sender, string fileName) {

      // A null or blank file name skips all of the steps below.
      if (string.IsNullOrWhiteSpace(fileName)) return;

      // Files with no 7200 variant or no reservoir volume type are given the Is7200 variant and
      // the default reservoir volume (6 L) before validation, so those fields are never left
      // unset.
      if (E7200Value == E7200Types.IsNot7200) E7200Value = E7200Types.Is7200;
      if (ReservoirVolumeType == VolumeTypes.Error) ReservoirVolumeType = VolumeTypes.Volume6_0;
 
      // Validation runs after the fill-ins, so the substituted values are the ones that get
      // checked.
      ValidateProperties();

      // Republishing afterwards refreshes every bound value from the loaded model.
      if (_Publisher != null) _Publisher.RepublishAll();
    }

    /// <summary>
    /// Handles the view model's own PropertyChanged, which fires after Publisher_PropertyChanged
    /// raises a model change again. Assignments made here go back through the model and re-enter
    /// this method under the other property's name. Property names not listed in the switch are
    /// ignored.
    /// </summary>
    private void ConfigurationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      switch (e.PropertyName) {
        case "TrayA":
          PublishTrayOptionHideItems();
          break;

        case "E7200Value":
          RaisePropertyChanged("IsInjFocuserDurationVisible");
          PublishE7200TypeHideItems();

          //Extra - But goes here so that you can type more than once (poorly) and not get weird behavior
          Replace7032And7410InletsWithSingleCan();
          break;

        // Example: changing inlet one from E7032 to SingleCan while inlet two is E7032 takes the
        // last branch and sets inlet two to SingleCan. That assignment comes back here as
        // InletTwoValue, where neither inlet is a 7032 any more, so only inlet two's hide behavior
        // is published. The Is7032 test comes before the Is7032D test.
        case "InletOneValue":
          //7032(D) INLET1          --> INLET2 must also be 7032(D)
          if (InletOneValue.Is7032()) {
            InletTwoValue = InletTypes.E7032;
            RaisePropertyChanged("IsInjFocuserDurationVisible");
          }
          //7032D INLET1 -->   INLET2 must be 7032D
          else if (InletOneValue.Is7032D()) {
            InletTwoValue = InletTypes.E7032D;
            RaisePropertyChanged("IsInjFocuserDurationVisible");
          }
          //Inlet1 is the only one used in the .NET 'IsInjFocuserDurationVisible'
          else if (InletTwoValue.Is7032() || InletTwoValue.Is7032D()) {
            InletTwoValue = InletTypes.SingleCan;
          }

          PublishInletOneValueHideBehavior();
          break;

        // Mirror of the inlet one case with the roles swapped, so whichever inlet is edited, the
        // pair either stays matched or both leave 7032 types.
        case "InletTwoValue":
          //7032(D) INLET2                  --> INLET1 must also be 7032(D)
          if (InletTwoValue.Is7032()) {
            InletOneValue = InletTypes.E7032;
            RaisePropertyChanged("IsInjFocuserDurationVisible");
          }
          //7032D INLET2 -->   INLET1 must be 7032D
          else if (InletTwoValue.Is7032D()) {
            InletOneValue = InletTypes.E7032D;
            RaisePropertyChanged("IsInjFocuserDurationVisible");
          }
          //Inlet1 is the only one used in the .NET 'IsInjFocuserDurationVisible'
          else if (InletOneValue.Is7032() || InletOneValue.Is7032D()) {
            InletOneValue = InletTypes.SingleCan;
          }

          PublishInletTwoValueHideBehavior();
          break;

        case "InletThreeValue":
          PublishInletThreeValueHideBehavior();
          break;
      }
    }

    #endregion Event Handlers

    #region CollectionView Filters

    private bool CTSCollectionFilter(object item) {
      // Items that are not an InletOption, including null, pass the filter; options are shown
      // according to their IsVisible flag.
      return (item as InletOption)?.IsVisible ?? true;
    }

    #endregion CollectionView Filters
 

    private void EnforceRealTimeConfiguration() {
    }
 

    private void Initialize(IEventAggregator eventAggregator = null) {
      // Loading and saving use the "7200.Config" extension and the configuration folder from
      // Paths.Current.
      DefaultExtension = "7200.Config";
      DefaultSelectedExportFormat = "7200.Config";
      DefaultFolder = Paths.Current.Configuration;

      // _Publisher must exist before Model is assigned; otherwise the setter would skip
      // StartPublishing and changes to the first model would not be relayed.
      _Publisher = new ConfigurationPub(eventAggregator);
      Model = new ConfigurationModel();
      InitializeTrayCollections();

      InletCollectionViews = new InletOptionCollections(eventAggregator);
      // Only the InletOne and InletTwo views get the filter, through DesignModeHelper.RunWpf.
      // Design-time setup assigns the same filters directly.
      DesignModeHelper.RunWpf(() => {
        InletCollectionViews.InletOne.Filter = CTSCollectionFilter;
        InletCollectionViews.InletTwo.Filter = CTSCollectionFilter;
      });

      // Subscribing last means the assignments made above during construction do not run the
      // change handlers.
      SubscribeToEvents();
    }

    private void InitializeForDesignTime() {
      Model = new ConfigurationModel();
      SetDesignTimeValues();
    }

    private void InitializeHideBehaviorPublishers(IEventAggregator eventAggregator) {
      // Each publisher is keyed by the name of the property it mirrors. Only E7200Value, inlets
      // one to three and tray A have one.
      _E7200ValueHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<E7200Types>(eventAggregator, "E7200Value");
      _InletOneHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<InletTypes>(eventAggregator, "InletOneValue");
      _InletTwoHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<InletTypes>(eventAggregator, "InletTwoValue");
      _InletThreeHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<InletTypes>(eventAggregator, "InletThreeValue");
      _TrayAHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<TrayOptions>(eventAggregator, "TrayA");
    }

    private void InitializeTrayCollections() {
      // New dictionaries are built on every call, so design-time setup and Initialize each get
      // their own lists.
      TrayAPairs = new Dictionary<TrayOptions, string>();
      TrayBPairs = new Dictionary<TrayOptions, string>();

      // Both trays list every tray kind. The 7400 trays that the lists left out (and that cleared
      // tray B when chosen for tray A) are no tray kinds of the 7650.
      foreach (TrayOptions type in Enum.GetValues(typeof(TrayOptions))) {
        // Each tray kind maps to its enum name, which serves as its display text.
        TrayAPairs.Add(type, type.ToString());
        TrayBPairs.Add(type, type.ToString());
      }
    }

    private void PublishE7200TypeHideItems() {
      // Returns early when no event aggregator was supplied, because the publisher was never
      // created. The other three Publish methods below use the same guard.
      if (_E7200ValueHideBehaviorPublisher == null) return;
      _E7200ValueHideBehaviorPublisher.SetValue(E7200Value);
    }

    /// <summary>
    /// Runs for every model change the publisher relays. Each change is validated for its own
    /// property before any side effects run.
    /// </summary>
    private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      ValidateProperty(e.PropertyName);

      switch (e.PropertyName) {
        case "E7200Value":
          // The new variant picks its default method. That DefaultMethod change comes back through
          // this method and raises CalibratedM1M2DAC.
          SelectDefaultExtensionForCurrent7200Configuration();
          EnforceRealTimeConfiguration();
          break;

        case "DefaultMethod":
          RaisePropertyChanged("CalibratedM1M2DAC");
          break;
      }

      // Any relayed change, including the ones the inlet-pairing handlers make, marks the
      // configuration unsaved and clears the saved-at text.
      RequireSave = true;
      FileSavedAt = String.Empty;

      // Raising the change again on the view model updates bindings and reaches
      // ConfigurationViewModel_PropertyChanged.
      RaisePropertyChanged(e.PropertyName);
    }

    private void PublishInletOneValueHideBehavior() {
      if (_InletOneHideBehaviorPublisher == null) return;
      _InletOneHideBehaviorPublisher.SetValue(InletOneValue);
    }

    private void PublishInletThreeValueHideBehavior() {
      if (_InletThreeHideBehaviorPublisher == null) return;
      _InletThreeHideBehaviorPublisher.SetValue(InletThreeValue);
    }

    private void PublishInletTwoValueHideBehavior() {
      if (_InletTwoHideBehaviorPublisher == null) return;
      _InletTwoHideBehaviorPublisher.SetValue(InletTwoValue);
    }

    private void PublishTrayOptionHideItems() {
      if (_TrayAHideBehaviorPublisher == null) return;
      _TrayAHideBehaviorPublisher.SetValue(TrayA);
    }
       

    /// <summary>
    /// In NetControl, a 7410 and 7032/FD CAN NOT be Inlets. Also 7032/FD CAN NOT be inlets without preconcentrator. This function kills that off.
    /// </summary>
    private void Replace7032And7410InletsWithSingleCan() {
      // Variants that can use 7032 and 7410 inlets keep their inlets unchanged.
      if (E7200Value.CanUse7032And7410()) return;
      
      //If either inlet is a 7032, replace them with just a single can.
      if (InletOneValue.Is7032()) {
        InletOneValue = InletTypes.SingleCan;
        InletTwoValue = InletTypes.SingleCan;
      }
      if (InletTwoValue.Is7032()) {
        InletOneValue = InletTypes.SingleCan;
        InletTwoValue = InletTypes.SingleCan;
      }
      // A 7410 is cleared only from inlet one.
      if (InletOneValue.Is7410()) {
        InletOneValue = InletTypes.SingleCan;
      }
    }
    

    /// <summary>
    /// Called when the 7200 configuration type changes, sets the default method to the one
    /// that matches the selected configuration type.
    /// </summary>
    private void SelectDefaultExtensionForCurrent7200Configuration() {
      // Variants without a default method of their own keep the current one.
      DefaultMethod = E7200Value.GetDefaultMethod(DefaultMethod);
    }

    private void SetDesignTimeValues() {
      // Mirrors Initialize without a publisher, event aggregator or subscriptions, and shows E7650
      // on inlet one.
      Model.SetDefaultValues();
      InitializeTrayCollections();

      InletCollectionViews = new InletOptionCollections(null);
      InletCollectionViews.InletOne.Filter = CTSCollectionFilter;
      InletCollectionViews.InletTwo.Filter = CTSCollectionFilter;

      InletOneValue = InletTypes.E7650;
    }

    private void SubscribeToEvents() {
      // Paired with UnsubscribeFromEvents, which Dispose calls. Both methods need a non-null
      // _Publisher.
      _Publisher.PropertyChanged += Publisher_PropertyChanged;
      PropertyChanged += ConfigurationViewModel_PropertyChanged;
      FileLoaded += ConfigurationViewModel_FileLoaded;
    }

    private void UnsubscribeFromEvents() {
      _Publisher.PropertyChanged -= Publisher_PropertyChanged;
      PropertyChanged -= ConfigurationViewModel_PropertyChanged;
      FileLoaded -= ConfigurationViewModel_FileLoaded;
    }
    #endregion Private Functions
    #region IDispose Implementation

    protected override void Dispose(bool disposing) {
      if (!_Disposed) {
        if (disposing) {
          // Handlers are detached before the publisher is disposed, so no later change reaches
          // this instance.
          UnsubscribeFromEvents();
          if (_Publisher != null) _Publisher.Dispose();
        }

        // _Publisher is cleared before Model, so the Model setter skips both StopPublishing and
        // StartPublishing(null).
        _Publisher = null;
        Model = null;

        // The flag makes repeated Dispose calls skip this block, while base.Dispose still runs on
        // every call.
        _Disposed = true;
      }

      base.Dispose(disposing);
    }

    #endregion IDispose Implementation
    #region Private Variables

    /// <summary>
    /// These stay null unless the event-aggregator constructor ran; each one mirrors a single
    /// property for hide behavior.
    /// </summary>
    HideBehaviorUnfilteredPublisher<E7200Types> _E7200ValueHideBehaviorPublisher;
    HideBehaviorUnfilteredPublisher<InletTypes> _InletOneHideBehaviorPublisher;
    HideBehaviorUnfilteredPublisher<InletTypes> _InletThreeHideBehaviorPublisher;
    HideBehaviorUnfilteredPublisher<InletTypes> _InletTwoHideBehaviorPublisher;
    ConfigurationModel _Model;
    /// <summary>
    /// Relays model property changes to Publisher_PropertyChanged; null at design time and after
    /// Dispose.
    /// </summary>
    ConfigurationPub _Publisher;
    HideBehaviorUnfilteredPublisher<TrayOptions> _TrayAHideBehaviorPublisher;

    bool _Disposed;
    #endregion Private Variables
  }
}
