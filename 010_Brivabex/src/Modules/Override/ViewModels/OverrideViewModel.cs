/*
 * Presents an OverrideModel to the UI and tracks whether it needs saving. Most public properties
 * read and write the same-named model property. The view model listens to the model's
 * PropertyChanged, re-raises each notification under the same name and marks the file dirty. A
 * separate group of Current* fields holds a snapshot of selected port numbers; LoadCurrentValues
 * copies them from the model, and later model changes do not update them. Construction sets up
 * either design-time sample data or a real model with file defaults.
 */
using System.Diagnostics.CodeAnalysis;

using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Override.Models;

using Prism.Events;

using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;

using Brivabex.Infrastructure.Directories;
using System.ComponentModel;

namespace Brivabex.Modules.Override.ViewModels
{
  public class OverrideViewModel : IOViewModelBase<OverrideModel>, IFileViewModel<OverrideModel>, IOverrideModel
  {
    #region Fields

    #region Current Values

    /// <summary>
    /// These snapshot values live only in the view model and are not part of OverrideModel.
    /// Changing them does not pass through Model_PropertyChanged, so it does not set RequireSave.
    /// </summary>
    private byte _CurrentComportE7032;
    private byte _CurrentComportE7032D;

    private byte _CurrentComportUnicard16;
    private byte _CurrentComportUnicard17;
    private byte _CurrentComportUnicard4;
    private byte _CurrentComportUnicard5;
    private byte _CurrentComportUnicard6;
    private byte _CurrentComportUnicard7;
    private byte _CurrentComportUnicard8;
    private byte _CurrentComportUnicard9;

    private byte _CurrentComportXAxis;
    private byte _CurrentComportYAxis;

    private OverrideModel _Model = null;
    #endregion Current Values

    #endregion Fields

    #region Constructors

    [SuppressMessage("ReSharper", "CSharpWarnings::CS0162")]
    public OverrideViewModel()
    {
      // IsDesignTime comes from the base class. In a designer, the model is filled with sample
      // port numbers instead of the file setup.
      if (IsDesignTime)
        InitializeDesignTimeValues();
      else
        Initialize();
    }

    #endregion Constructors

    #region Properties

    #region Current Values


    public byte CurrentComportE7032
    {
      get { return _CurrentComportE7032; }
      set { SetProperty(ref _CurrentComportE7032, value); }
    }

    public byte CurrentComportE7032D
    {
      get { return _CurrentComportE7032D; }
      set { SetProperty(ref _CurrentComportE7032D, value); }
    }

    public byte CurrentComportUnicard16
    {
      get { return _CurrentComportUnicard16; }
      set { SetProperty(ref _CurrentComportUnicard16, value); }
    }

    public byte CurrentComportUnicard17
    {
      get { return _CurrentComportUnicard17; }
      set { SetProperty(ref _CurrentComportUnicard17, value); }
    }

    public byte CurrentComportUnicard4
    {
      get { return _CurrentComportUnicard4; }
      set { SetProperty(ref _CurrentComportUnicard4, value); }
    }

    public byte CurrentComportUnicard5
    {
      get { return _CurrentComportUnicard5; }
      set { SetProperty(ref _CurrentComportUnicard5, value); }
    }

    public byte CurrentComportUnicard6
    {
      get { return _CurrentComportUnicard6; }
      set { SetProperty(ref _CurrentComportUnicard6, value); }
    }

    public byte CurrentComportUnicard7
    {
      get { return _CurrentComportUnicard7; }
      set { SetProperty(ref _CurrentComportUnicard7, value); }
    }

    public byte CurrentComportUnicard8
    {
      get { return _CurrentComportUnicard8; }
      set { SetProperty(ref _CurrentComportUnicard8, value); }
    }

    public byte CurrentComportUnicard9
    {
      get { return _CurrentComportUnicard9; }
      set { SetProperty(ref _CurrentComportUnicard9, value); }
    }

    public byte CurrentComportXAxis
    {
      get { return _CurrentComportXAxis; }
      set { SetProperty(ref _CurrentComportXAxis, value); }
    }

    public byte CurrentComportYAxis
    {
      get { return _CurrentComportYAxis; }
      set { SetProperty(ref _CurrentComportYAxis, value); }
    }
    #endregion Current Values

    /// <summary>
    /// Each pass-through getter and setter goes straight to Model, so Model must be non-null. These
    /// setters raise no notification themselves; it arrives when the model raises it and
    /// Model_PropertyChanged relays it.
    /// </summary>
    public byte E7032Comport
    {
      get { return Model.E7032Comport; }
      set { Model.E7032Comport = value; }
    }

    public byte E7032DComport
    {
      get { return Model.E7032DComport; }
      set { Model.E7032DComport = value; }
    }

    public byte IMSComport7032D
    {
      get { return Model.IMSComport7032D; }
      set { Model.IMSComport7032D = value; }
    }

    public byte IMSComport7200
    {
      get { return Model.IMSComport7200; }
      set { Model.IMSComport7200 = value; }
    }

    public byte IMSComport7410
    {
      get { return Model.IMSComport7410; }
      set { Model.IMSComport7410 = value; }
    }

    public byte IMSComportTower1
    {
      get { return Model.IMSComportTower1; }
      set { Model.IMSComportTower1 = value; }
    }

    public byte IMSComportTower2
    {
      get { return Model.IMSComportTower2; }
      set { Model.IMSComportTower2 = value; }
    }

    public byte IMSComportTower3
    {
      get { return Model.IMSComportTower3; }
      set { Model.IMSComportTower3 = value; }
    }

    public bool IsMasterOverride
    {
      get { return Model.IsMasterOverride; }
      set { Model.IsMasterOverride = value; }
    }

    public bool IsOverride7032
    {
      get { return Model.IsOverride7032; }
      set { Model.IsOverride7032 = value; }
    }

    public bool IsOverride7032D
    {
      get { return Model.IsOverride7032D; }
      set { Model.IsOverride7032D = value; }
    }

    public bool IsOverride7200
    {
      get { return Model.IsOverride7200; }
      set { Model.IsOverride7200 = value; }
    }

    public bool IsOverride7410
    {
      get { return Model.IsOverride7410; }
      set { Model.IsOverride7410 = value; }
    }

    public bool IsOverride7650
    {
      get { return Model.IsOverride7650; }
      set { Model.IsOverride7650 = value; }
    }

    public bool IsOverrideTowers
    {
      get { return Model.IsOverrideTowers; }
      set { Model.IsOverrideTowers = value; }
    }

    public byte Unicard16Comport
    {
      get { return Model.Unicard16Comport; }
      set { Model.Unicard16Comport = value; }
    }

    public byte Unicard17Comport
    {
      get { return Model.Unicard17Comport; }
      set { Model.Unicard17Comport = value; }
    }

    public byte Unicard4Comport
    {
      get { return Model.Unicard4Comport; }
      set { Model.Unicard4Comport = value; }
    }

    public byte Unicard5Comport
    {
      get { return Model.Unicard5Comport; }
      set { Model.Unicard5Comport = value; }
    }

    public byte Unicard6Comport
    {
      get { return Model.Unicard6Comport; }
      set { Model.Unicard6Comport = value; }
    }

    public byte Unicard7Comport
    {
      get { return Model.Unicard7Comport; }
      set { Model.Unicard7Comport = value; }
    }

    public byte Unicard8Comport
    {
      get { return Model.Unicard8Comport; }
      set { Model.Unicard8Comport = value; }
    }

    public byte Unicard9Comport
    {
      get { return Model.Unicard9Comport; }
      set { Model.Unicard9Comport = value; }
    }

    public byte XAxisComport
    {
      get { return Model.XAxisComport; }
      set { Model.XAxisComport = value; }
    }

    public byte YAxisComport
    {
      get { return Model.YAxisComport; }
      set { Model.YAxisComport = value; }
    }

    /// <summary>
    /// The setter moves the PropertyChanged subscription from the old model to the new one, so a
    /// replaced model no longer marks this view model dirty. Assigning the same instance again
    /// still leaves exactly one subscription.
    /// </summary>
    protected override OverrideModel Model
    {
      get { return _Model; }
      set
      {
        if (_Model != null)
          _Model.PropertyChanged -= Model_PropertyChanged;
        _Model = value;
        if (_Model != null)
          _Model.PropertyChanged += Model_PropertyChanged;
      }
    }
    #endregion Properties

    #region Methods

    /// <summary>
    /// Real setup: the file defaults and default folder go to base-class properties. Model is then
    /// assigned through the property, so the change handler is attached.
    /// </summary>
    private void Initialize()
    {
      DefaultExtension = "7200.Override";
      DefaultSelectedExportFormat = "7200.Override";
      DefaultFolder = Paths.Current.Configuration;

      Model = new OverrideModel();
    }

    private void InitializeDesignTimeValues()
    {
      // Assigns the field, not the property, so no PropertyChanged handler is attached. The sample
      // values set below go into the model without relayed notifications and without setting
      // RequireSave.
      _Model = new OverrideModel
               {
                 IsMasterOverride = false,
                 IsOverride7200 = false,
                 IsOverride7650 = false,
                 IsOverride7410 = false,
                 IsOverride7032 = false,
                 IsOverrideTowers = false
               };

      // Sample ports for the designer; Unicard8Comport and Unicard9Comport are not set and stay 0.
      Unicard4Comport = 4;
      Unicard5Comport = 5;
      Unicard6Comport = 6;
      Unicard7Comport = 7;
      Unicard16Comport = 16;
      Unicard17Comport = 17;

      XAxisComport = 18;
      YAxisComport = 19;

      IMSComport7200 = 20;
      IMSComport7410 = 21;

      E7032Comport = 22;

      IMSComportTower1 = 23;
      IMSComportTower2 = 24;
      IMSComportTower3 = 25;
      E7032DComport = 26;
      IMSComport7032D = 27;
    }

    /// <summary>
    /// Copies the current model values of twelve ports (eight Unicard, two axis, two E7032) into
    /// the Current* snapshot. IMS ports, switches and towers are not included. Later model edits
    /// leave the snapshot unchanged until this runs again.
    /// </summary>
    public void LoadCurrentValues()
    {
      CurrentComportUnicard4 = Unicard4Comport;
      CurrentComportUnicard5 = Unicard5Comport;
      CurrentComportUnicard6 = Unicard6Comport;
      CurrentComportUnicard7 = Unicard7Comport;
      CurrentComportUnicard8 = Unicard8Comport;
      CurrentComportUnicard9 = Unicard9Comport;
      CurrentComportUnicard16 = Unicard16Comport;
      CurrentComportUnicard17 = Unicard17Comport;

      CurrentComportXAxis = XAxisComport;
      CurrentComportYAxis = YAxisComport;

      CurrentComportE7032 = E7032Comport;
      CurrentComportE7032D = E7032DComport;
    }

    /// <summary>
    /// Creates a model through the property if none exists, so the handler is attached before the
    /// reset. Each property the reset actually changes is then relayed and sets RequireSave.
    /// </summary>
    protected override void SetModelDefaultValues()
    {
      if (Model == null)
        Model = new OverrideModel();

      Model.SetDefaultValues();
    }

    /// <summary>
    /// A shallow clone of the underlying model data.
    /// </summary>
    public OverrideModel ShallowCloneOfUnderLyingModel()
    {
      // Returns a copy (see OverrideModel.ShallowClone), so callers can read or change values
      // without touching the edited model or its save tracking.
      return Model.ShallowClone();
    }

    /// <summary>
    /// Relays the notification under the model's property name, which matches the pass-through
    /// property here, so a binding to E7032Comport, for example, refreshes. Any model change marks
    /// the file as needing a save and clears FileSavedAt.
    /// </summary>
    private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      RaisePropertyChanged(e.PropertyName);
      RequireSave = true;
      FileSavedAt = string.Empty;
    }
    #endregion Methods
  }
}
