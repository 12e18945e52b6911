/*
 * Holds one header id together with one instance of each parameter section. Every section is
 * created in the constructor and exposed through a getter only, so callers change a section's
 * contents but cannot replace it.
 */
using System;

namespace Belrador.Common.Data.E7200.Models.Parameters
{
    [Serializable]
    public class QAQCModel
    {
        #region Fields

        private AS7650 _AS7650;
        private ASRotary _ASRotary;
        private Event _Event;
        private Flow _Flow;
        /// <summary>
        /// Readonly, so the header id is fixed when the model is built.
        /// </summary>
        private readonly long _HeaderId;
        private RotaryValvePosition _RotaryValvePosition;
        private ZoneTemperature _ZoneTemperature;
        #endregion Fields

        #region Public Constructors

        public QAQCModel(long headerId)
        {
            _HeaderId = headerId;

            _AS7650 = new AS7650();
            _ASRotary = new ASRotary();
            _Flow = new Flow();
            _ZoneTemperature = new ZoneTemperature();
            _Event = new Event();
            _RotaryValvePosition = new RotaryValvePosition();
        }

        #endregion Public Constructors

        #region Public Properties

        public AS7650 AS7650
        {
            get { return _AS7650; }
        }

        public ASRotary ASRotary
        {
            get { return _ASRotary; }
        }

        public Event Event
        {
            get { return _Event; }
        }

        public Flow Flow
        {
            get { return _Flow; }
        }

        public long HeaderId
        {
            get { return _HeaderId; }
        }

        public RotaryValvePosition RotaryValvePosition
        {
            get { return _RotaryValvePosition; }
        }

        public ZoneTemperature ZoneTemperature
        {
            get { return _ZoneTemperature; }
        }
        #endregion Public Properties
        #region Public Methods

        /// <summary>
        /// MemberwiseClone copies the field references, so the clone shares the same section
        /// objects; a change made through either model shows in both.
        /// </summary>
        public QAQCModel ShallowClone()
        {
            return (QAQCModel)this.MemberwiseClone();
        }

        #endregion Public Methods
    }
}
