/*
 * Holds a flat set of temperature setpoints for a bake-out state and an idle state, all integers
 * except a double bake-out timeout. Each property stores its value through
 * BindableBase.SetProperty, so bound views are notified of changes. An instance can be created
 * empty with every setpoint at zero, filled by name from any other ITemperaturesModel through
 * reflection, reset in part by SetDefaultValues, or duplicated with ShallowClone. Nothing else in
 * the class holds state beyond the backing fields.
 */
#region Using Directives

using Prism.Events;
using Prism.Mvvm;
using System;
using System.Reflection;

using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Brivabex.Infrastructure.Events;
using Brivabex.Models.Configuration;

#endregion
namespace Brivabex.Modules.Temperatures.Models
{
    [Serializable]
    public class TemperaturesModel : BindableBase, ITemperaturesModel, IRotaryAutoSamplerIdleSetpoints, IFileModel<TemperaturesModel>, IShallowCloneable<TemperaturesModel>
    {
        /// <summary>
        /// Zero; SetDefaultValues uses it for IdleOven, BakeOutOven, BakeOutSampleTransferLine and
        /// BakeOutLineToJunction.
        /// </summary>
        private const int DEFAULT_OVEN_TEMPERATURE = 0;
        /// <summary>
        /// SetDefaultValues uses this only for BakeOutGCTransferLine; most of its other non-zero
        /// defaults are literal 80s.
        /// </summary>
        private const int DEFAULT_TEMPERATURE = 100;
        /// <summary>
        /// Typed double to match BakeOutTimeOut, the only double property; SetDefaultValues assigns
        /// it as 10.
        /// </summary>
        private const double DEFAULT_TIMEOUT = 10;

        /// <summary>
        /// Leaves every setpoint at zero until SetDefaultValues or individual setters are called.
        /// </summary>
        public TemperaturesModel() { }

        /// <summary>
        /// Copies values by property name rather than by field, so the source can be any
        /// ITemperaturesModel implementation and each value passes through this instance's setters.
        /// </summary>
        internal TemperaturesModel(ITemperaturesModel copy)
        {
            // Any exception, including from a null copy, is swallowed and simply ends the copying.
            // The constructor body therefore never throws, and properties not yet reached keep
            // zero.
            try
            {
                // GetProperties gives no guaranteed order, so which properties have been set when
                // an exception stops the loop cannot be relied on.
                PropertyInfo[] propertyInfos = GetType().GetProperties();
                Type copyType = copy.GetType();

                foreach (var propertyInfo in propertyInfos)
                {
                    // The name is looked up on the copy's runtime type. If that type lacks the
                    // name, GetProperty returns null and the chained GetValue throws, ending the
                    // loop. Each value that differs from the current zero raises PropertyChanged
                    // through the setter.
                    propertyInfo.SetValue(this, copyType.GetProperty(propertyInfo.Name).GetValue(copy));
                }
            }
            catch { }
        }

        #region Properties

        /// <summary>
        /// Every backing field below pairs with a property whose setter calls SetProperty, which
        /// stores the value and raises PropertyChanged only when it differs from the stored one.
        /// </summary>
        private int _BakeOutBackRotary;
        public int BakeOutBackRotary
        {
            get { return _BakeOutBackRotary; }
            set { SetProperty(ref _BakeOutBackRotary, value); }
        }

        private int _BakeOutFrontRotary;
        public int BakeOutFrontRotary
        {
            get { return _BakeOutFrontRotary; }
            set { SetProperty(ref _BakeOutFrontRotary, value); }
        }

        private int _BakeOutGCTransferLine;
        public int BakeOutGCTransferLine
        {
            get { return _BakeOutGCTransferLine; }
            set { SetProperty(ref _BakeOutGCTransferLine, value); }
        }

        private int _BakeOutGripper;
        public int BakeOutGripper
        {
            get { return _BakeOutGripper; }
            set { SetProperty(ref _BakeOutGripper, value); }
        }

        private int _BakeOutInletToTraps;
        public int BakeOutInletToTraps
        {
            get { return _BakeOutInletToTraps; }
            set { SetProperty(ref _BakeOutInletToTraps, value); }
        }

        private int _BakeOutLineToJunction;
        public int BakeOutLineToJunction
        {
            get { return _BakeOutLineToJunction; }
            set { SetProperty(ref _BakeOutLineToJunction, value); }
        }

        private int _BakeOutLoopBlock;
        public int BakeOutLoopBlock
        {
            get { return _BakeOutLoopBlock; }
            set { SetProperty(ref _BakeOutLoopBlock, value); }
        }

        private int _BakeOutM1BulkHead;
        public int BakeOutM1BulkHead
        {
            get { return _BakeOutM1BulkHead; }
            set { SetProperty(ref _BakeOutM1BulkHead, value); }
        }

        private int _BakeOutM2BulkHead;
        public int BakeOutM2BulkHead
        {
            get { return _BakeOutM2BulkHead; }
            set { SetProperty(ref _BakeOutM2BulkHead, value); }
        }

        private int _BakeOutOven;
        public int BakeOutOven
        {
            get { return _BakeOutOven; }
            set { SetProperty(ref _BakeOutOven, value); }
        }

        private int _BakeOutMixingOven;
        public int BakeOutMixingOven
        {
            get { return _BakeOutMixingOven; }
            set { SetProperty(ref _BakeOutMixingOven, value); }
        }

        private int _BakeOutSampleTransferLine;
        public int BakeOutSampleTransferLine
        {
            get { return _BakeOutSampleTransferLine; }
            set { SetProperty(ref _BakeOutSampleTransferLine, value); }
        }

        /// <summary>
        /// The one non-integer setpoint; SetDefaultValues gives it DEFAULT_TIMEOUT.
        /// </summary>
        private double _BakeOutTimeOut;
        public double BakeOutTimeOut
        {
            get { return _BakeOutTimeOut; }
            set { SetProperty(ref _BakeOutTimeOut, value); }
        }

        private int _BakeOutTransferLine;
        public int BakeOutTransferLine
        {
            get { return _BakeOutTransferLine; }
            set { SetProperty(ref _BakeOutTransferLine, value); }
        }

        private int _BakeOutTransferLineTo7200;
        public int BakeOutTransferLineTo7200
        {
            get { return _BakeOutTransferLineTo7200; }
            set { SetProperty(ref _BakeOutTransferLineTo7200, value); }
        }

        private int _BakeOutTrap1;
        public int BakeOutTrap1
        {
            get { return _BakeOutTrap1; }
            set { SetProperty(ref _BakeOutTrap1, value); }
        }

        private int _BakeOutTrap2;
        public int BakeOutTrap2
        {
            get { return _BakeOutTrap2; }
            set { SetProperty(ref _BakeOutTrap2, value); }
        }

        private int _BakeOutTrap3;
        public int BakeOutTrap3
        {
            get { return _BakeOutTrap3; }
            set { SetProperty(ref _BakeOutTrap3, value); }
        }

        /// <summary>
        /// Idle setpoints mirror the bake-out ones and add per-tower rotary and transfer-line
        /// values that have no bake-out counterpart.
        /// </summary>
        private int _IdleBackRotary;
        public int IdleBackRotary
        {
            get { return _IdleBackRotary; }
            set { SetProperty(ref _IdleBackRotary, value); }
        }

        private int _IdleFrontRotary;
        public int IdleFrontRotary
        {
            get { return _IdleFrontRotary; }
            set { SetProperty(ref _IdleFrontRotary, value); }
        }

        private int _IdleGCTransferLine;
        public int IdleGCTransferLine
        {
            get { return _IdleGCTransferLine; }
            set { SetProperty(ref _IdleGCTransferLine, value); }
        }

        private int _IdleGripper;
        public int IdleGripper
        {
            get { return _IdleGripper; }
            set { SetProperty(ref _IdleGripper, value); }
        }

        private int _IdleInletToTraps;
        public int IdleInletToTraps
        {
            get { return _IdleInletToTraps; }
            set { SetProperty(ref _IdleInletToTraps, value); }
        }

        private int _IdleLineToJunction;
        public int IdleLineToJunction
        {
            get { return _IdleLineToJunction; }
            set { SetProperty(ref _IdleLineToJunction, value); }
        }

        private int _IdleLoopBlock;
        public int IdleLoopBlock
        {
            get { return _IdleLoopBlock; }
            set { SetProperty(ref _IdleLoopBlock, value); }
        }

        private int _IdleM1BulkHead;
        public int IdleM1BulkHead
        {
            get { return _IdleM1BulkHead; }
            set { SetProperty(ref _IdleM1BulkHead, value); }
        }

        private int _IdleM2BulkHead;
        public int IdleM2BulkHead
        {
            get { return _IdleM2BulkHead; }
            set { SetProperty(ref _IdleM2BulkHead, value); }
        }

        private int _IdleOven;
        public int IdleOven
        {
            get { return _IdleOven; }
            set { SetProperty(ref _IdleOven, value); }
        }

        private int _IdleMixingOven;
        public int IdleMixingOven
        {
            get { return _IdleMixingOven; }
            set { SetProperty(ref _IdleMixingOven, value); }
        }

        private int _IdleSampleTransferLine;
        public int IdleSampleTransferLine
        {
            get { return _IdleSampleTransferLine; }
            set { SetProperty(ref _IdleSampleTransferLine, value); }
        }

        private int _IdleTower1Rotary;
        public int IdleTower1Rotary
        {
            get { return _IdleTower1Rotary; }
            set { SetProperty(ref _IdleTower1Rotary, value); }
        }

        private int _IdleTower1TransferLine;
        public int IdleTower1TransferLine
        {
            get { return _IdleTower1TransferLine; }
            set { SetProperty(ref _IdleTower1TransferLine, value); }
        }

        private int _IdleTower2Rotary;
        public int IdleTower2Rotary
        {
            get { return _IdleTower2Rotary; }
            set { SetProperty(ref _IdleTower2Rotary, value); }
        }

        private int _IdleTower2TransferLine;
        public int IdleTower2TransferLine
        {
            get { return _IdleTower2TransferLine; }
            set { SetProperty(ref _IdleTower2TransferLine, value); }
        }

        private int _IdleTower3Rotary;
        public int IdleTower3Rotary
        {
            get { return _IdleTower3Rotary; }
            set { SetProperty(ref _IdleTower3Rotary, value); }
        }

        private int _IdleTower3TransferLine;
        public int IdleTower3TransferLine
        {
            get { return _IdleTower3TransferLine; }
            set { SetProperty(ref _IdleTower3TransferLine, value); }
        }

        private int _IdleTransferLine;
        public int IdleTransferLine
        {
            get { return _IdleTransferLine; }
            set { SetProperty(ref _IdleTransferLine, value); }
        }

        private int _IdleTransferLineTo7200;
        public int IdleTransferLineTo7200
        {
            get { return _IdleTransferLineTo7200; }
            set { SetProperty(ref _IdleTransferLineTo7200, value); }
        }

        private int _IdleTrap1;
        public int IdleTrap1
        {
            get { return _IdleTrap1; }
            set { SetProperty(ref _IdleTrap1, value); }
        }

        private int _IdleTrap2;
        public int IdleTrap2
        {
            get { return _IdleTrap2; }
            set { SetProperty(ref _IdleTrap2, value); }
        }

        private int _IdleTrap3;
        public int IdleTrap3
        {
            get { return _IdleTrap3; }
            set { SetProperty(ref _IdleTrap3, value); }
        }

        #endregion

        /// <summary>
        /// Assigns only a subset of the properties. IdleTrap1 to IdleTrap3, IdleGripper,
        /// BakeOutInletToTraps and BakeOutMixingOven, among others, are not touched. On a fresh
        /// instance they stay 0, and on a reused one they keep their earlier values. Each
        /// assignment goes through its setter, raising PropertyChanged where the value changes.
        /// </summary>
        public void SetDefaultValues()
        {
            IdleOven = DEFAULT_OVEN_TEMPERATURE;
            BakeOutOven = DEFAULT_OVEN_TEMPERATURE;
            BakeOutTimeOut = DEFAULT_TIMEOUT;
            // The traps get different defaults: Trap1 gets 150, while Trap2 and Trap3 get 210.
            BakeOutTrap1 = 150;
            BakeOutTrap2 = 210;
            BakeOutTrap3 = 210;
            BakeOutM1BulkHead = 80;
            BakeOutM2BulkHead = 80;
            BakeOutFrontRotary = 80;
            BakeOutBackRotary = 80;
            BakeOutSampleTransferLine = DEFAULT_OVEN_TEMPERATURE;
            BakeOutGCTransferLine = DEFAULT_TEMPERATURE;
            BakeOutGripper = 80;
            BakeOutTransferLine = 80;
            BakeOutLineToJunction = DEFAULT_OVEN_TEMPERATURE;
            BakeOutTransferLineTo7200 = 80;
            BakeOutLoopBlock = 80;
            // Towers 1 and 2 get both rotary and transfer-line defaults, but tower 3 gets only its
            // rotary. IdleTower3TransferLine keeps whatever it held before.
            IdleTower1Rotary = 80;
            IdleTower1TransferLine = 80;
            IdleTower2Rotary = 80;
            IdleTower2TransferLine = 80;
            IdleTower3Rotary = 80;
            IdleTransferLineTo7200 = 80;
        }

        /// <summary>
        /// MemberwiseClone copies every instance field, base class fields included, without running
        /// setters, so no PropertyChanged is raised. Because all setpoints are int or double, later
        /// edits to the clone leave the original unchanged.
        /// </summary>
        public TemperaturesModel ShallowClone()
        {
            return (TemperaturesModel)MemberwiseClone();
        }
    }
}
