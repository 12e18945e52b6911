/*
 * Abstract base for the rotary position view models of each inlet type. Subclasses set Position
 * and Voltage as text through SetPosition and SetVoltage, and supply their own conversion of the
 * position to a number.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base
{
    public abstract class PositionViewModelBase : EventAggregatorBindableBase
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Creates the base without an event aggregator and sets board 0.
        /// </summary>
        public PositionViewModelBase() : base(null)
        {
            BoardNumber = 0;
        }

        public PositionViewModelBase(IEventAggregator eventAggregator, byte boardNumber) : base(eventAggregator)
        {            
            BoardNumber = boardNumber;
        }

        #endregion // CONSTRUCTORS

        #region PROPERTIES

        public string Position
        {
            get { return _Position; }
            private set { this.SetProperty(ref _Position, value); }
        }

        /// <summary>
        /// Parses Voltage on every read. Null or non-numeric text, such as before the first update,
        /// gives 0.
        /// </summary>
        public double VoltageAsDouble
        {
            get
            {
                double value;
                if (double.TryParse(Voltage, out value)) return value;
                return 0;
            }
        }

        /// <summary>
        /// Delegates to the subclass, which may ignore the Position string and read its own source
        /// instead.
        /// </summary>
        public double PositionAsDouble => ConvertPositionToDouble(Position);

        public string Voltage
        {
            get { return _Voltage; }
            private set { this.SetProperty(ref _Voltage, value); }
        }

        /// <summary>
        /// Set only by a constructor. Subclasses use it to create their sensor or valve view models
        /// on the same board.
        /// </summary>
        protected byte BoardNumber { get; private set; }

        #endregion // PROPERTIES

        #region METHODS

        public abstract void UpdatePosition();

        public abstract void UpdateVoltage();

        protected void SetPosition(string value)
        {
            Position = value;
        }

        protected void SetVoltage(string value)
        {
            Voltage = value;
        }

        #endregion // METHODS

        #region HELPERS

        protected abstract double ConvertPositionToDouble(string position);

        #endregion // HELPERS

        #region FIELDS
        
        private string _Position;
        private string _Voltage;
        
        #endregion // FIELDS
    }
}
