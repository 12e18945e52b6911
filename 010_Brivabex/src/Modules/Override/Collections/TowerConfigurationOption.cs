/*
 * Immutable pair of a display label and a TowerConfigurationTypes value, set only through a
 * constructor.
 */
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Override.Collections
{
  public class TowerConfigurationOption
  {
    #region Properties

    public string DisplayName { get; }

    public TowerConfigurationTypes TowerConfigurationValue { get; }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Gives a "Default" label mapped to Error, the same value the option list uses for its
    /// "--Select--" placeholder.
    /// </summary>
    public TowerConfigurationOption()
    {
      DisplayName = @"Default";
      TowerConfigurationValue = TowerConfigurationTypes.Error;
    }

    public TowerConfigurationOption(string displayName, TowerConfigurationTypes towerConfigurationValue)
    {
      DisplayName = displayName;
      TowerConfigurationValue = towerConfigurationValue;
    }

    #endregion Constructors
  }
}
