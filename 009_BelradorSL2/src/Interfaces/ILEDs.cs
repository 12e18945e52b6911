/*
 * Two boolean LED states, whose property names feed UnicardComponentNames.LEDs.All by reflection.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface ILEDs
    {
        #region Property Block
        bool LED1 { get; }
        bool LED2 { get; }
        #endregion
    }
}
