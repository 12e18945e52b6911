/*
 * Adds a Gain and a Zero calibration pair to a board component, each built with the same
 * aggregator, board, key and name. GetCalibrationItem copies their current values into a
 * serializable CalibrationItem under this component's Key and BoardNumber.
 */
using Belrador.MVVM.Events;
using Belrador.SL2.Models.Serializable;
using Prism.Events;
using System;

namespace Belrador.SL2.Models.Base
{
    internal abstract class ComponentCalibration<TEvent, TEventArgs, TValue> : UnicardComponent<TEvent, TEventArgs, TValue>, IEquatable<ComponentCalibration<TEvent, TEventArgs, TValue>>, ICalibrationItems, ICalibrationSetValue<TValue>, ICalibration<TValue> where TEvent : PubSubEvent<TEventArgs>, new() where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        readonly Zero _Zero;
        readonly Gain _Gain;

        public ComponentCalibration(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
            _Gain = new Gain(eventAggregator, boardNumber, key, name);
            _Zero = new Zero(eventAggregator, boardNumber, key, name);
        }

        public virtual bool Equals(ComponentCalibration<TEvent, TEventArgs, TValue> other)
        {
            // Stricter than the base comparison: Value must match as well as Name and BoardNumber.
            if (Name == other.Name && this.BoardNumber == other.BoardNumber && Value.Equals(other.Value))
                return true;
            return false;
        }

        internal CalibrationItem GetCalibrationItem()
        {
            // A snapshot taken at call time; later changes to Gain or Zero do not reach the
            // returned item.
            return new CalibrationItem { Key = Key, BoardNumber = BoardNumber, Gain = this.Gain.Value, Zero = this.Zero.Value };
        }


        public ICalibrationItem<int> Gain => _Gain;

        public ICalibrationItem<int> Zero => _Zero;
    }
}
