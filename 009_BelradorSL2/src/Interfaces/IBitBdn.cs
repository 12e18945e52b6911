/*
 * Internal read-only view of a zone's BDN fields VT1, VT2, C1 to C3 and HeaterMax, together with
 * its actual value and setpoint.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IBitBdn
    {
        #region Property Block
        #region BDN fields
        double VT1 { get; }
        double VT2 { get; }
        double C1 { get; }
        double C2 { get; }
        double C3 { get; }
        /// <summary>
        /// HeaterMax is a byte, so it ranges from 0 to 255, the same type that
        /// HeaterMaxChangedEventHandler carries.
        /// </summary>
        byte HeaterMax { get; }
        #endregion

        double Actual { get; }
        double Setpoint { get; }
        #endregion
    }
}
