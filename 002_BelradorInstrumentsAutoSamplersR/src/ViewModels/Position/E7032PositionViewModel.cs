/*
 * Position view model for a 7032 on inlet one, fixed to board 7. The position text joins a
 * stream-select prefix from RotaryStreamValveChangedEvent with the MultiPositionValve1 value, and
 * a change in either source rebuilds it. Voltage is always "0.00".
 */
using System;
using System.ComponentModel;
using Belrador.Instruments.AutoSamplers.Rotary.Events;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Belrador.IMS.Enums;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position
{
    public sealed class E7032PositionViewModel : PositionViewModelBase
    {
        #region CONSTRUCTORS

        public E7032PositionViewModel() { }

        /// <summary>
        /// Board 7 matches inlet one's board in RotaryAutoSamplers. Subscribing to the stream event
        /// before the first UpdatePosition lets later events update the prefix. Without an event
        /// aggregator the subscription is skipped.
        /// </summary>
        public E7032PositionViewModel(IEventAggregator eventAggregator) : base(eventAggregator, 7)
        {
            _MultiPositionValves = new MultiPositionValvesViewModel(eventAggregator, BoardNumber);
            SubscribeToStreamSelectPositionChanged();            
            _MultiPositionValves.PropertyChanged += _MultiPositionValves_PropertyChanged;
            UpdateVoltage();
            UpdatePosition();
        }

        #endregion // CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Port1 adds "1-", Port2 adds "2-", and any other stream position adds nothing; for
        /// example, Port2 with valve 5 gives "2-5". Until an event arrives, the stream position is
        /// the enum's default value.
        /// </summary>
        public override void UpdatePosition()
        {
            var streamSelectText = "";
            switch (_StreamSelectPosition)
            {
                case EightPortValvePositions.Port1:
                    streamSelectText = "1-";
                    break;
                case EightPortValvePositions.Port2:
                    streamSelectText = "2-";
                    break;
            }
            SetPosition($"{streamSelectText}{_MultiPositionValves.MultiPositionValve1}");
        }

        public override void UpdateVoltage()
        {
            SetVoltage("0.00");
        }

        #endregion // METHODS

        #region HELPERS

        /// <summary>
        /// Returns only the valve number and ignores the prefix, so "2-5" converts to 5. Errors are
        /// written to debug output and give 0.
        /// </summary>
        protected override double ConvertPositionToDouble(string position)
        {
            try
            {
                return Convert.ToDouble(_MultiPositionValves.MultiPositionValve1);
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

        private void _MultiPositionValves_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePosition();
        }

        /// <summary>
        /// Stores the new stream port before rebuilding the text, so the prefix reflects it.
        /// </summary>
        private void OnStreamSelectPositionChangedCallBack(RotaryStreamValveChangedEventArgs e)
        {
            _StreamSelectPosition = e.Value;
            UpdatePosition();
        }

        #endregion EVENT HANDLERS

        #region FIELDS

        private MultiPositionValvesViewModel _MultiPositionValves;
        private EightPortValvePositions _StreamSelectPosition;

        #endregion // FIELDS

        private void SubscribeToStreamSelectPositionChanged()
        {
            EventAggregator?.GetEvent<RotaryStreamValveChangedEvent>().Subscribe(OnStreamSelectPositionChangedCallBack);            
        }
    }
}
