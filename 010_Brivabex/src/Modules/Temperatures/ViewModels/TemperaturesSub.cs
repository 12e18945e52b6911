/*
 * Exposes bake-out and idle temperature settings as read-only values, forwarding every getter to
 * the DataModel held by the DataModelSubscriber base, which is typed with TemperaturesModel and
 * the TemperaturesViewModelChangedEvent pair. Callers can reach the values through
 * ITemperaturesModel. The class has no fields and no setters, so each value it reports comes from
 * whatever TemperaturesModel the base currently holds. The constructors differ only in which base
 * constructor runs and whether a starting model is supplied.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Models.Configuration;
using Brivabex.Modules.Temperatures.Models;
using Prism.Events;

namespace Brivabex.Modules.Temperatures.ViewModels
{
    internal sealed class TemperaturesSub : DataModelSubscriber<TemperaturesModel,
        TemperaturesViewModelChangedEvent, TemperaturesViewModelChangedEventArgs, object>,
        ITemperaturesModel
    {
        /// <summary>
        /// Relies on the base class's parameterless constructor; no event aggregator is passed
        /// here.
        /// </summary>
        public TemperaturesSub()
        {
        }

        /// <summary>
        /// Passes the aggregator and a true flag to the base without a starting model, so what
        /// DataModel holds is left to the base class.
        /// </summary>
        internal TemperaturesSub(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
        }

        /// <summary>
        /// Hands the base a new TemperaturesModel constructed from the supplied model rather than
        /// the caller's instance itself.
        /// </summary>
        internal TemperaturesSub(IEventAggregator eventAggregator, ITemperaturesModel temperaturesModel)
            : base(eventAggregator, new TemperaturesModel(temperaturesModel), true)
        {
        }

        /// <summary>
        /// Bake-out group starts here; each getter reads DataModel on every access with nothing
        /// cached in this class, so the next read reflects the model the base holds at that moment.
        /// </summary>
        public int BakeOutBackRotary
        {
            get { return DataModel.BakeOutBackRotary; }
        }

        public int BakeOutFrontRotary
        {
            get { return DataModel.BakeOutFrontRotary; }
        }

        public int BakeOutGCTransferLine
        {
            get { return DataModel.BakeOutGCTransferLine; }
        }

        public int BakeOutGripper
        {
            get { return DataModel.BakeOutGripper; }
        }

        public int BakeOutInletToTraps
        {
            get { return DataModel.BakeOutInletToTraps; }
        }

        public int BakeOutLineToJunction
        {
            get { return DataModel.BakeOutLineToJunction; }
        }

        public int BakeOutLoopBlock
        {
            get { return DataModel.BakeOutLoopBlock; }
        }

        public int BakeOutM1BulkHead
        {
            get { return DataModel.BakeOutM1BulkHead; }
        }

        public int BakeOutM2BulkHead
        {
            get { return DataModel.BakeOutM2BulkHead; }
        }

        public int BakeOutOven
        {
            get { return DataModel.BakeOutOven; }
        }

        public int BakeOutMixingOven
        {
            get { return DataModel.BakeOutMixingOven; }
        }

        public int BakeOutSampleTransferLine
        {
            get { return DataModel.BakeOutSampleTransferLine; }
        }

        /// <summary>
        /// The only non-integer value in this class; it is a double, unlike the int temperature
        /// getters around it.
        /// </summary>
        public double BakeOutTimeOut
        {
            get { return DataModel.BakeOutTimeOut; }
        }

        public int BakeOutTransferLine
        {
            get { return DataModel.BakeOutTransferLine; }
        }

        public int BakeOutTransferLineTo7200
        {
            get { return DataModel.BakeOutTransferLineTo7200; }
        }

        public int BakeOutTrap1
        {
            get { return DataModel.BakeOutTrap1; }
        }

        public int BakeOutTrap2
        {
            get { return DataModel.BakeOutTrap2; }
        }

        public int BakeOutTrap3
        {
            get { return DataModel.BakeOutTrap3; }
        }

        /// <summary>
        /// The idle group uses the same names as the bake-out group but has no time-out
        /// counterpart.
        /// </summary>
        public int IdleBackRotary
        {
            get { return DataModel.IdleBackRotary; }
        }

        public int IdleFrontRotary
        {
            get { return DataModel.IdleFrontRotary; }
        }

        public int IdleGCTransferLine
        {
            get { return DataModel.IdleGCTransferLine; }
        }

        public int IdleGripper
        {
            get { return DataModel.IdleGripper; }
        }

        public int IdleInletToTraps
        {
            get { return DataModel.IdleInletToTraps; }
        }

        public int IdleLineToJunction
        {
            get { return DataModel.IdleLineToJunction; }
        }

        public int IdleLoopBlock
        {
            get { return DataModel.IdleLoopBlock; }
        }

        public int IdleM1BulkHead
        {
            get { return DataModel.IdleM1BulkHead; }
        }

        public int IdleM2BulkHead
        {
            get { return DataModel.IdleM2BulkHead; }
        }

        public int IdleOven
        {
            get { return DataModel.IdleOven; }
        }

        public int IdleMixingOven
        {
            get { return DataModel.IdleMixingOven; }
        }

        public int IdleSampleTransferLine
        {
            get { return DataModel.IdleSampleTransferLine; }
        }

        /// <summary>
        /// The Tower1 to Tower3 rotary and transfer-line getters exist only in the idle group; this
        /// class exposes no bake-out equivalents for them.
        /// </summary>
        public int IdleTower1Rotary
        {
            get { return DataModel.IdleTower1Rotary; }
        }

        public int IdleTower1TransferLine
        {
            get { return DataModel.IdleTower1TransferLine; }
        }

        public int IdleTower2Rotary
        {
            get { return DataModel.IdleTower2Rotary; }
        }

        public int IdleTower2TransferLine
        {
            get { return DataModel.IdleTower2TransferLine; }
        }

        public int IdleTower3Rotary
        {
            get { return DataModel.IdleTower3Rotary; }
        }

        public int IdleTower3TransferLine
        {
            get { return DataModel.IdleTower3TransferLine; }
        }

        public int IdleTransferLine
        {
            get { return DataModel.IdleTransferLine; }
        }

        public int IdleTransferLineTo7200
        {
            get { return DataModel.IdleTransferLineTo7200; }
        }

        public int IdleTrap1
        {
            get { return DataModel.IdleTrap1; }
        }

        public int IdleTrap2
        {
            get { return DataModel.IdleTrap2; }
        }

        /// <summary>
        /// Last forwarded getter; another ITemperaturesModel value would be exposed the same way,
        /// as a getter that reads DataModel.
        /// </summary>
        public int IdleTrap3
        {
            get { return DataModel.IdleTrap3; }
        }
    }
}
