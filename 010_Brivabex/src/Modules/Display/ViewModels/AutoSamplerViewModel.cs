/*
 * Mirrors the inlet settings of a ConfigurationSub into bindable properties for a display, next to
 * the three rotary autosampler inlets, which are read straight from an Instrument. The internal
 * constructor creates its own ConfigurationSub from the event aggregator and hooks its
 * PropertyChanged. After that, every change notification on that object recopies the inlet values
 * and both flags, whatever property it names. The parameterless constructor builds nothing and
 * serves the designer, where the value getters return fixed sample values instead of the fields.
 */
using System.ComponentModel;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Display.ViewModels
{
  public class AutoSamplerViewModel : BelradorViewModelBase
  {
    #region Private Fields

    private InletTypes _InletOneValue;
    private InletTypes _InletThreeValue;
    private InletTypes _InletTwoValue;
    private Instrument _Instrument;
    private bool _Is7650;
    private bool _IsAutoSampler;

    private ConfigurationSub _SubConfig;

    #endregion Private Fields

    #region Public Constructors

    public AutoSamplerViewModel()
        : base(null)
    {
      if (IsDesignTime)
      {
      }
    }

    #endregion Public Constructors

    #region Internal Constructors

    /// <summary>
    /// The aggregator is not passed to the base constructor; SetEventAggregator supplies it
    /// afterwards. _Instrument is stored before the design-time check, while the ConfigurationSub
    /// and its subscription are created only at run time.
    /// </summary>
    internal AutoSamplerViewModel(IEventAggregator eventAggregator, Instrument instrument)
    {
      _Instrument = instrument;
      if (IsDesignTime) return;
      _SubConfig = new ConfigurationSub(eventAggregator);

      SetEventAggregator(eventAggregator);
      // Initialize has to run after _SubConfig is assigned, because it subscribes to that
      // instance's PropertyChanged.
      Initialize();
    }

    #endregion Internal Constructors

    #region Public Properties

    /// <summary>
    /// The three inlet getters read through to the instrument's RotaryAutoSamplers on every access
    /// and cache nothing, so _Instrument must be set, and the parameterless constructor does not
    /// set it.
    /// </summary>
    public RotaryInstrumentBase Inlet1
    {
      get
      {
        return _Instrument.RotaryAutoSamplers.Inlet1;
      }
    }

    public RotaryInstrumentBase Inlet2
    {
      get
      {
        return _Instrument.RotaryAutoSamplers.Inlet2;
      }
    }

    public RotaryInstrumentBase Inlet3
    {
      get
      {
        return _Instrument.RotaryAutoSamplers.Inlet3;
      }
    }

    /// <summary>
    /// At design time each inlet value getter returns SingleCan, whatever the stored field holds.
    /// </summary>
    public InletTypes InletOneValue
    {
      get
      {
        if (IsDesignTime) return InletTypes.SingleCan;
        return _InletOneValue;
      }
      set
      {
        SetProperty(ref _InletOneValue, value);
      }
    }

    public InletTypes InletThreeValue
    {
      get
      {
        if (IsDesignTime) return InletTypes.SingleCan;
        return _InletTwoValue;
      }
      set
      {
        SetProperty(ref _InletTwoValue, value);
      }
    }

    public InletTypes InletTwoValue
    {
      get
      {
        if (IsDesignTime) return InletTypes.SingleCan;
        return _InletThreeValue;
      }
      set
      {
        SetProperty(ref _InletThreeValue, value);
      }
    }

    /// <summary>
    /// The setter is private, and only the configuration change handler assigns it.
    /// </summary>
    public bool Is7650
    {
      get
      {
        if (IsDesignTime) return true;
        return _Is7650;
      }
      private set
      {
        SetProperty(ref _Is7650, value);
      }
    }

    public bool IsAutoSampler
    {
      get
      {
        if (IsDesignTime) return true;
        return _IsAutoSampler;
      }
      set
      {
        SetProperty(ref _IsAutoSampler, value);
      }
    }

    /// <summary>
    /// Which property changed is ignored; every notification copies all three inlet values. Both
    /// flags are derived from the first inlet's value through the Is7650 extension.
    /// </summary>
    private void SubConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      InletOneValue = _SubConfig.InletOneValue;
      InletTwoValue = _SubConfig.InletTwoValue;
      InletThreeValue = _SubConfig.InletThreeValue;
      IsAutoSampler = _SubConfig.InletOneValue.Is7650();
      Is7650 = _SubConfig.InletOneValue.Is7650();
    }

    #endregion Public Properties

    private void Initialize()
    {
      _SubConfig.PropertyChanged += SubConfig_PropertyChanged;
    }
  }
}
