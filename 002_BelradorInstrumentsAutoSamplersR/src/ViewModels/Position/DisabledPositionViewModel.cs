/*
 * Position view model for rotary types with no specific model. It reports position "0" and voltage
 * "0.00", set once by either constructor.
 */
using System;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position
{
    public sealed class DisabledPositionViewModel : PositionViewModelBase
    {
        #region CONSTRUCTORS

        public DisabledPositionViewModel()
        {
            UpdateVoltage();
            UpdatePosition();
        }

        public DisabledPositionViewModel(byte boardNumber) : base(null, boardNumber)
        {
            UpdateVoltage();
            UpdatePosition();
        }

        #endregion // CONSTRUCTORS

        #region METHODS

        public override void UpdatePosition()
        {
            var position = "0";
            SetPosition(position);
        }

        public override void UpdateVoltage()
        {
            SetVoltage("0.00");
        }

        protected override double ConvertPositionToDouble(string position)
        {
            try
            {
                return Convert.ToDouble(position);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }            
            return 0;
        }

        #endregion // METHODS
    }
}
