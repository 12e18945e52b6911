/*
 * Nudges a temperature zone's heater power offset using a window of recent readings. Control skips
 * zones whose controller is disabled. Otherwise it sorts the window against _Controller.Setpoint
 * as heating up, cooling down, oscillating, or settled high or low, and picks an offset step from
 * that. UpdateOffset adds each step to a running sum and sends the sum to the controller. It then
 * blocks further steps for TemperatureReadingsSize Control calls through _CountDown.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    class PowerController : EventAggregatorBase
    {
        /// <summary>
        /// Control calls left before another offset step is allowed; 0 means a step may be applied.
        /// </summary>
        int _CountDown;
        readonly TemperatureZoneController _Controller;
        bool _IsHeaterCooling;
        bool _IsHeaterOn;
        double _OscillationRange;
        int _Offset;
        double _TemperatureReadingsMax;
        double _TemperatureReadingsMin;

        public PowerController(IEventAggregator eventAggregator, TemperatureZoneController controller) : base(eventAggregator)
        {
            _Controller = controller;
        }

        internal void ClearOffset()
        {
            _Offset = 0;
        }

        internal void Control(Queue<double> readings)
        {
            if (!_Controller.HeaterConfig.IsControllerEnabled) return;

            _IsHeaterOn = GetIsHeaterOn(readings);
            _IsHeaterCooling = GetIsHeaterCooling(readings);
            // readings must be non-empty, because Max and Min throw InvalidOperationException on
            // an empty sequence.
            _TemperatureReadingsMax = readings.Max();
            _TemperatureReadingsMin = readings.Min();
            _OscillationRange = GetOscillationRange();


            // Decremented before the early returns so the hold-off keeps running while the heater
            // is ramping or the setpoint is the default.
            if (_CountDown > 0) _CountDown -= 1;
            if (_Controller.IsDefaultSetpointValue) return;
            if (_IsHeaterOn) return;
            if (_IsHeaterCooling) return;

            // Steps grow with the swing: a range of 12 gives -2, a range of 7 gives -1, and a
            // range under 5 leaves the offset alone.
            if (GetIsOscillating() && _OscillationRange >= 10) {
                UpdateOffset(-2);
            }
            else if (GetIsOscillating() && _OscillationRange >= 5) {
                UpdateOffset(-1);
            }
            else if (GetIsOscillating() && _OscillationRange < 5) {
                //Do Nothing;
            }
            else if (AllReadingsAboveSetpoint()) {
                UpdateOffset(-1);
            }
            else if (AllReadingsBelowSetpoint()) {
                UpdateOffset(+1);
            }
            else if (_Controller.Value > _Controller.Setpoint && _OscillationRange > 15.0) {
                Debug.WriteLine("Wild Oscillation > 15");
                UpdateOffset(-5);
            }
        }

        bool AllReadingsAboveSetpoint()
        {
            return _TemperatureReadingsMin >= _Controller.Setpoint + 2;
        }

        bool AllReadingsBelowSetpoint()
        {
            return _TemperatureReadingsMax <= _Controller.Setpoint - 2;
        }

        bool GetIsHeaterCooling(Queue<double> value)
        {
            int cnt = 0;
            foreach (var item in value) {
                if (item > _Controller.Setpoint + 10) cnt += 1;
            }
            // Example: 6 of 8 readings above setpoint + 10 gives 0.75, which counts as cooling.
            double perc = (double)cnt / value.Count();
            if (perc >= 0.75) return true;
            else return false;
        }

        bool GetIsHeaterOn(Queue<double> value)
        {
            int cnt = 0;
            foreach (var item in value) {
                if (item < _Controller.Setpoint - 10) cnt += 1;
            }
            double perc = (double)cnt / value.Count();
            if (perc >= 0.75) return true;
            else return false;
        }

        bool GetIsOscillating()
        {
            // Oscillating means the current value is above setpoint - 10 and the window straddles
            // the setpoint, with max strictly above it and min at or below it.
            if (_Controller.Value > _Controller.Setpoint - 10)
                if (_TemperatureReadingsMax > _Controller.Setpoint && _TemperatureReadingsMin <= _Controller.Setpoint)
                    return true;
            return false;
        }

        double GetOscillationRange()
        {
            return _TemperatureReadingsMax - _TemperatureReadingsMin;
        }

        void UpdateOffset(int offset)
        {
            if (_CountDown != 0) return;
            // Example: with size 10, the next step can land on the tenth later Control call, when
            // _CountDown is back at 0.
            _CountDown = _Controller.TemperatureReadingsSize;
            // The offset accumulates; ClearOffset resets this sum without calling
            // SetHeaterPowerOffset.
            _Offset += offset;
            _Controller.SetHeaterPowerOffset(_Offset);
        }
    }
}
