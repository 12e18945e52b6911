/*
 * Serializable container holding a list of settings items.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Models.Serializable
{
  public sealed class SettingsCollection
  {
    public List<SettingsItem> Settings { get; } = new List<SettingsItem>();
  }
}
