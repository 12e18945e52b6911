/*
 * Builds the fixed list of tower configuration choices: a "--Select--" placeholder mapped to
 * Error, followed by CA-2 and D. The static field is filled once when the type initializes, so
 * every reader shares one ObservableCollection instance.
 */
using System.Collections.ObjectModel;

using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Override.Collections
{
  public static class TowerConfigurationOptionCollection
  {
    private static ObservableCollection<TowerConfigurationOption> GetTowerConfigurationOptions()
    {

      return new ObservableCollection<TowerConfigurationOption>
             {
               new TowerConfigurationOption("--Select--", TowerConfigurationTypes.Error),
               new TowerConfigurationOption("CA-2", TowerConfigurationTypes.CA_2),
               new TowerConfigurationOption("D", TowerConfigurationTypes.D)               
             };

    }
    /// <summary>
    /// Public and not readonly, so any edit or reassignment is seen by every reader.
    /// </summary>
    public static ObservableCollection<TowerConfigurationOption> TowerConfigurationOptions = GetTowerConfigurationOptions();

  }
}
