/*
 * Position view model for E7016D inlets, where the position comes from an encoder voltage. Each
 * change of the EncoderVoltage calibration item updates Voltage and then Position. The position is
 * found by looking the rounded voltage up in a sixteen-port position table loaded with the default
 * positions and the unknown position.
 */
using System;
using System.ComponentModel;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position
{
    public sealed class E7016DPositionViewModel : PositionViewModelBase
    {
        #region CONSTRUCTORS

        public E7016DPositionViewModel()
        {
            InitializeRotaryPositions();
        }

        /// <summary>
        /// The table is loaded before the sensor handler is attached, so a lookup never runs on an
        /// empty table. No update runs here, so Position and Voltage stay unset until the first
        /// encoder change.
        /// </summary>
        public E7016DPositionViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator, boardNumber)
        {
            InitializeRotaryPositions();

            _VoltageSensorsViewModel = new RotaryVoltageSensorsViewModel(eventAggregator, BoardNumber);
            _VoltageSensorsViewModel.EncoderVoltage.PropertyChanged += _EncoderVoltage_PropertyChanged;
        }

        #endregion // CONSTRUCTORS

        #region METHODS

        public override void UpdatePosition()
        {
            var positionText = "0";
            try
            {
                // Rounds the voltage to two decimals before the lookup; for example, 2.347 becomes
                // 2.35. Any failure leaves the text "0".
                var position = _RotaryPositions.GetPositionByEncoderVoltage(Math.Round(_VoltageSensorsViewModel.EncoderVoltage.Value, 2));
                positionText = position.PositionAsString;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            SetPosition(positionText);
        }

        public override void UpdateVoltage()
        {
            // N2 gives two decimals with the current culture's separators, so 2.347 shows as
            // "2.35".
            SetVoltage(_VoltageSensorsViewModel.EncoderVoltage.Value.ToString("N2"));
        }

        #endregion // METHODS

        #region HELPERS

        /// <summary>
        /// Parses the position text. Text that is not a number gives 0.
        /// </summary>
        protected override double ConvertPositionToDouble(string position)
        {
            double value;
            if (double.TryParse(position, out value)) return value;
            return 0;
        }

        #endregion HELPERS

        #region EVENT HANDLERS

        /// <summary>
        /// Updates Voltage first, then recomputes Position from the same encoder value.
        /// </summary>
        private void _EncoderVoltage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateVoltage();
            UpdatePosition();
        }

        #endregion EVENT HANDLERS

        #region FIELDS

        private RotaryVoltageSensorsViewModel _VoltageSensorsViewModel;
        private readonly SixteenPortPositionCollection _RotaryPositions = new SixteenPortPositionCollection();

        #endregion // FIELDS

        private void InitializeRotaryPositions()
        {
            _RotaryPositions.SetPositions(DefaultSixteenPortPositions.Positions);
            _RotaryPositions.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);
        }
    }
}
