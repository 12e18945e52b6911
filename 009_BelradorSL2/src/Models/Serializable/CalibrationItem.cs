/*
 * Serializable gain and zero pair for one component key on one board.
 */
namespace Belrador.SL2.Models.Serializable
{
  public class CalibrationItem
  {
    public string Key { get; set; }
    public byte BoardNumber { get; set; }
    public int Gain { get; set; }
    public int Zero { get; set; }
  }
}
