/*
 * Builds the override tab's state: an OverrideViewModel loaded from its default file, and an
 * InletsSub built from a copy of the configuration model loaded from its own default file. The
 * public parameterless constructor runs the design-time setup. The internal constructor, which
 * takes an event aggregator, does the real setup outside the designer.
 */
using Brivabex.Infrastructure.Models.Inlet;
using Brivabex.Modules.Configuration.ViewModels;

using Prism.Events;

using Belrador.MVVM.ViewModels.Base;


namespace Brivabex.Modules.Override.ViewModels
{
  public sealed class TabOverrideViewModel : BelradorViewModelBase
  {
    #region Properties

    public InletsSub Inlets { get; private set; }

    public OverrideViewModel OverrideViewModel { get; private set; }

    #endregion Properties

    #region Constructors

    public TabOverrideViewModel()
        : base(null)
    {
      InitializeForDesignTime();

      if (IsDesignTime)
      {
        return;
      }
    }

    internal TabOverrideViewModel(IEventAggregator eventAggregator)
        : base(eventAggregator)
    {
      if (IsDesignTime)
      {
        return;
      }

      Initialize();
    }

    #endregion Constructors

    #region Methods

    private void Initialize()
    {
      OverrideViewModel = new OverrideViewModel();
      OverrideViewModel.LoadDefaultFile();

      ConfigurationViewModel configurationViewModel = new ConfigurationViewModel();
      configurationViewModel.LoadDefaultFile();

      // The configuration file is loaded first so the clone carries its values. InletsSub receives
      // a shallow copy, not the configuration view model's own model instance.
      Inlets = new InletsSub(EventAggregator, configurationViewModel.ShallowCloneOfUnderLyingModel());
    }

    private void InitializeForDesignTime()
    {
      OverrideViewModel = new OverrideViewModel();
      OverrideViewModel.LoadDefaultFile();
      Inlets = new InletsSub();

    }

    #endregion Methods
  }
}
