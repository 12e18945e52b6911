/*
 * Position view model for E7016CA2 inlets. The position is the integer from the board's
 * MultiPositionValve1 component, refreshed whenever the valve view model raises PropertyChanged.
 * The voltage is fixed at "0.00".
 */
using System;
using System.ComponentModel;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Belrador.SL2.Interfaces;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position
{
    public sealed class E7016CAPositionViewModel : PositionViewModelBase
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Leaves the valve view model null and runs no update, so Position and Voltage stay unset.
        /// </summary>
        public E7016CAPositionViewModel() { }

        public E7016CAPositionViewModel(IEventAggregator eventAggregator, byte boardNumber) : base(eventAggregator, boardNumber)
        {
            // The valve view model is created on this instance's board and subscribed to before
            // the first updates, so later valve changes reach UpdatePosition.
            _MultiPositionValvesViewModel = new MultiPositionValvesViewModel(eventAggregator, BoardNumber);
            _MultiPositionValvesViewModel.PropertyChanged += _MultiPositionValves_PropertyChanged;
            UpdateVoltage();
            UpdatePosition();
        }

        #endregion // CONSTRUCTORS

        #region METHODS

        public override void UpdatePosition()
        {
            // Stays "0" when reading the valve throws, for example when the valve view model is
            // null.
            var position = "0";
            try
            {
                position = _MultiPositionValvesViewModel.MultiPositionValve1.ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            SetPosition(position);
        }

        public override void UpdateVoltage()
        {
            SetVoltage("0.00");
        }

        #endregion // METHODS        

        #region HELPERS

        /// <summary>
        /// Ignores the position argument and converts the valve value directly, so the result
        /// agrees with Position without parsing text.
        /// </summary>
        protected override double ConvertPositionToDouble(string position)
        {
            try
            {
                return Convert.ToDouble(_MultiPositionValvesViewModel.MultiPositionValve1);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return 0;
        }

        #endregion HELPERS

        #region EVENT HANDLERS

        /// <summary>
        /// Refreshes the position on every property change, whatever the property's name.
        /// </summary>
        private void _MultiPositionValves_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePosition();
        }

        #endregion EVENT HANDLERS

        #region FIELDS

        private MultiPositionValvesViewModel _MultiPositionValvesViewModel;

        #endregion // FIELDS
    }
}
