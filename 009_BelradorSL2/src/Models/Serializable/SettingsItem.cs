/*
 * Serializable name and value setting for one board.
 */
namespace Belrador.SL2.Models.Serializable
{
  public sealed class SettingsItem
  {
    public byte BoardNumber { get; set; }
    public string Name { get; set; }
    public object Value { get; set; }
  }
}
