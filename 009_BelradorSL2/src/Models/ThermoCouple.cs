/*
 * Tracks a thermocouple reading and keeps a rolling window of recent readings, from which it
 * derives a slope once the window is full. Each SetValue adds to the window and recomputes the
 * slope before the base stores the value. A change to Value raises ThermoCoupleChanged with the
 * new value.
 */
namespace Belrador.SL2.Models
{
    using Belrador.SL2.Handlers;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
    using System.Linq;
    using Point = (double X, double Y);


    internal class ThermoCouple : ComponentCalibration<ThermoCoupleEvent,ThermoCoupleEventArgs,double>
    {
        private readonly Queue<double> _Readings;
        private bool _Disposed;
        internal event ThermoCoupleChangedEventHandler ThermoCoupleChanged;
        private readonly int _DefaultReadingsSize = 20;

        public ThermoCouple(IEventAggregator eventAggregator,
                            byte boardNumber,
                            string key,
                            string name)
            : base(eventAggregator,
                        boardNumber,
                        key,
                        name)
        {
            // The capacity of 20 only presizes the queue; the window length actually enforced is
            // TemperatureReadingsSize.
            _Readings = new Queue<double>(_DefaultReadingsSize);
            TemperatureReadingsSize = _DefaultReadingsSize;

            PropertyChanged += ThermoCouple_PropertyChanged;
        }

        public double? Rise { get; private set; }

        public double? Run { get; private set; }

        public double? Slope { get; private set; }

        public int TemperatureReadingsSize { get; private set; }

        /// <summary>
        /// A new size is not applied right away; the next AddValue trims the queue down to it.
        /// </summary>
        public void SetTemperatureReadingsSize(int value) => TemperatureReadingsSize = value;

        public override bool SetValue(double value)
        {
            // The window and slope update even when base.SetValue returns false.
            AddValue(value);
            GetSlope();

            return base.SetValue(value);
        }

        /// <summary>
        /// Setup to be of read only
        /// </summary>
        /// <returns></returns>
        internal Queue<double> TemperatureReadings()
        {
            // Returns a copy, so callers cannot change the window.
            return new Queue<double>(_Readings.ToArray());
        }

        private void AddValue(double value)
        {
            // With size 20 and 20 readings, one is dequeued before the enqueue, which keeps the
            // count at 20. A size of zero or below still leaves the newest reading, because the
            // loop stops at an empty queue.
            while (_Readings.Count > 0 && _Readings.Count >= TemperatureReadingsSize)
                _Readings.Dequeue();
            _Readings.Enqueue(value);            
        }

        private double CalcSlope(Point p1, Point p2)
        {
            Rise = p2.Y - p1.Y;
            Run = p2.X - p1.X;
            // Run is the reading count, so it is nonzero here. For example, 20 readings with a
            // first of 100 and a last of 119 give Rise 19, Run 20 and Slope 0.95.
            return Rise == 0 ? 0 : (double)Rise / (double)Run;

        }

        private void GetSlope()
        {
            // Slope stays null until the window first holds TemperatureReadingsSize readings.
            if (_Readings.Count < TemperatureReadingsSize) return;
            var p1 = new Point(0, _Readings.First());
            var p2 = new Point(_Readings.Count, _Readings.Last());

            Slope = CalcSlope(p1, p2);
        }

        private void RaiseThermocoupleChanged() => ThermoCoupleChanged?.Invoke(this, Value);

        private void ThermoCouple_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
                RaiseThermocoupleChanged();
        }
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    PropertyChanged -= ThermoCouple_PropertyChanged;
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
