/*
 * Builds the concrete rotary instrument that matches the runtime type of a parameters object, and
 * falls back to a disabled instrument when nothing matches. Create runs a chain of type tests in a
 * fixed order and returns on the first hit. The convenience methods skip the type tests and always
 * build the disabled instrument from freshly made disabled parameters. Every disabled instrument
 * built here gets false for isTestMode.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments
{
    public static class RotaryInstrumentFactory
    {
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public static RotaryInstrumentBase Create(RotaryInstrumentParametersBase parameters, bool isTestMode)
        {
            // The first matching type test wins, so if one parameters type ever derives from
            // another, the more specific test must come before it.
            if (parameters is Instrument7016CA2Parameters) return new Instrument7016CA2(parameters as Instrument7016CA2Parameters, isTestMode);
            if (parameters is Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D.Instrument7016DParameters) return new Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D.Instrument7016D(parameters as Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D.Instrument7016DParameters, isTestMode);
            if (parameters is Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032.Instrument7032Parameters) return new Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032.Instrument7032(parameters as Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032.Instrument7032Parameters, isTestMode);
            if (parameters is Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032DParameters) return new Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D(parameters as Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032DParameters, isTestMode);
            // The caller's isTestMode is ignored here and false is passed.
            if (parameters is DisabledRotaryParameters) return new Instruments.DisabledRotary.InstrumentDisabledRotary(parameters as DisabledRotaryParameters, false);
            // This also handles null, since `is` is false for null. The instrument gets empty
            // calibration and settings paths and board 0.
            return new Instruments.DisabledRotary.InstrumentDisabledRotary(RotaryInstrumentParametersFactory.CreateDisabledRotaryParameters("", "", 0), false);
        }

        #region Convenience Methods

        /// <summary>
        /// Convenience method for blank instrument creation
        /// </summary>
        /// <param name="calibrationPath"></param>
        /// <param name="settingsPath"></param>
        /// <param name="boardNumber"></param>
        /// <returns></returns>
        public static InstrumentDisabledRotary CreateDisabledRotaryInstrument(
            string calibrationPath = "", string settingsPath = "", byte boardNumber = 0, string logDirectory = @"C:\SmartLabs\Data\RotaryAutoSamplers\Logs\")
        {
           // Forwards all four arguments, so the default log directory applies only when the
           // caller omits it.
           return new InstrumentDisabledRotary(RotaryInstrumentParametersFactory.CreateDisabledRotaryParameters(calibrationPath, settingsPath, boardNumber, logDirectory), false);
        }

        public static InstrumentDisabledRotary CreateDisabled7032Instrument(string calibrationPath, string settingsPath, byte boardNumber = 0,
            string logDirectory = @"C:\SmartLabs\Data\RotaryAutoSamplers\Logs\")
        {
            // Builds exactly what CreateDisabledRotaryInstrument builds. The only difference is
            // that the two paths must be supplied here.
            return new InstrumentDisabledRotary(RotaryInstrumentParametersFactory.CreateDisabledRotaryParameters(calibrationPath, settingsPath, boardNumber, logDirectory), false);
        }
        #endregion Convenience Methods
    }
}
