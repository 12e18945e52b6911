/*
 * Exposes configured temperatures in two parallel read-only sets, bake-out and idle, one integer
 * per heated zone. The idle set adds rotary and transfer line values for towers 1 to 3, which the
 * bake-out set lacks. BakeOutTimeOut is the only member of type double; it is a time limit rather
 * than a temperature.
 */
namespace Brivabex.Models.Configuration
{
    internal interface ITemperaturesModel
    {
        /// <summary>
        /// These setpoints are whole numbers, while the limit constants in the validation classes
        /// are doubles.
        /// </summary>
        int BakeOutBackRotary { get; }
        int BakeOutFrontRotary { get; }

        int BakeOutGCTransferLine { get; }
        int BakeOutGripper { get; }
        int BakeOutInletToTraps { get; }

        int BakeOutLineToJunction { get; }
        int BakeOutLoopBlock { get; }

        int BakeOutM1BulkHead { get; }
        int BakeOutM2BulkHead { get; }

        int BakeOutOven { get; }
        int BakeOutMixingOven { get; }

        int BakeOutSampleTransferLine { get; }
        double BakeOutTimeOut { get; }

        int BakeOutTransferLine { get; }
        int BakeOutTransferLineTo7200 { get; }

        int BakeOutTrap1 { get; }
        int BakeOutTrap2 { get; }
        int BakeOutTrap3 { get; }

        int IdleBackRotary { get; }
        int IdleFrontRotary { get; }

        int IdleGCTransferLine { get; }
        int IdleGripper { get; }
        int IdleInletToTraps { get; }

        int IdleLineToJunction { get; }
        int IdleLoopBlock { get; }
        int IdleM1BulkHead { get; }
        int IdleM2BulkHead { get; }
        int IdleOven { get; }

        int IdleMixingOven { get; }
        int IdleSampleTransferLine { get; }

        /// <summary>
        /// Tower values appear only in the idle set; there are no bake-out counterparts.
        /// </summary>
        int IdleTower1Rotary { get; }
        int IdleTower1TransferLine { get; }

        int IdleTower2Rotary { get; }
        int IdleTower2TransferLine { get; }

        int IdleTower3Rotary { get; }
        int IdleTower3TransferLine { get; }
        int IdleTransferLine { get; }
        int IdleTransferLineTo7200 { get; }

        int IdleTrap1 { get; }
        int IdleTrap2 { get; }
        int IdleTrap3 { get; }
    }
}
