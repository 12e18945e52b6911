/*
 * Reports whether each attached instrument module and each of the three rotary sampler towers is
 * communicating. It reads the live flags from the shared Instrument object on every property
 * access. When constructed in test mode, every property answers true without touching the
 * instrument.
 */
namespace Brivabex.Infrastructure.Models
{
    using Brivabex.Models.Instruments;

    internal class Communication
    {
        #region Fields

        /// <summary>
        /// Shared instrument model, read afresh on every property access and never cached here.
        /// </summary>
        private readonly Instrument _Instrument;
        private readonly bool _IsTestMode;

        #endregion

        #region Constructors

        internal Communication(Instrument instrument, bool isTestMode)
        {
            this._Instrument = instrument;
            this._IsTestMode = isTestMode;
        }

        #endregion

        #region Properties

        public bool Is7200Communicating
        {
            get
            {
                // Test mode short-circuits before any null check, so a missing or offline module
                // still reads as communicating.
                if (this._IsTestMode) { return true; }

                // An absent module (null) reports false rather than throwing.
                return this._Instrument.Instrument7200 != null && this._Instrument.Instrument7200.IsCommunicating;
            }
        }

        public bool Is7410Communicating
        {
            get
            {
                if (this._IsTestMode) { return true; }

                return this._Instrument.Instrument7410 != null && this._Instrument.Instrument7410.IsCommunicating;
            }
        }

        public bool Is7650Communicating
        {
            get
            {
                if (this._IsTestMode) { return true; }
                return this._Instrument.Instrument7650 != null && this._Instrument.Instrument7650.IsCommunicating;
            }
        }

        public bool IsTower1Communicating
        {
            get
            {
                if (this._IsTestMode) { return true; }
                // Unlike the module properties there is no null check, so RotaryAutoSamplers and
                // Inlet1 must exist whenever test mode is off; the same holds for towers 2 and 3.
                return this._Instrument.RotaryAutoSamplers.Inlet1.IsCommunicating;
            }
        }

        public bool IsTower2Communicating
        {
            get
            {
                if (this._IsTestMode) { return true; }
                return this._Instrument.RotaryAutoSamplers.Inlet2.IsCommunicating;
            }
        }

        public bool IsTower3Communicating
        {
            get
            {
                if (this._IsTestMode) { return true; }
                return this._Instrument.RotaryAutoSamplers.Inlet3.IsCommunicating;
            }
        }

        #endregion
    }
}
