/*
 * Four physical solenoid states plus two inherited virtual ones; the property names feed
 * UnicardComponentNames.Solenoids.All by reflection.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface ISolenoids : IVirtualSolenoids
    {
        #region Property Block
        bool Solenoid1 { get; }
        bool Solenoid2 { get; }
        bool Solenoid3 { get; }
        bool Solenoid4 { get; }
        #endregion
    }
}
