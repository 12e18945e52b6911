/*
 * Carries the inputs of one processing run. The base class holds the configuration and the status
 * publisher, both fixed at construction. The generic subclass adds per-run values, including a
 * Method of the type chosen by the caller. None of the subclass properties validate their values
 * or raise notifications.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Temperatures.Models;

namespace Brivabex.Infrastructure.Models {
    internal abstract class ParametersBase<TofMethod> : ParametersBase {
        internal ParametersBase(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher) { }

        public double CalibrationStandardPreflushPressure {
            get; set;
        }

        public long HeaderId {
            get; set;
        }

        public double InternalStandardPreflushPressure {
            get; set;
        }

        public bool IsSampleErrored {
            get; set;
        }

        public bool IsSampleInOven {
            get; set;
        }
        public TofMethod Method {
            get; set;
        }

        public double SamplePreflushPressure {
            get; set;
        }

        public SequenceItem SequenceItem {
            get; set;
        }

        public TemperaturesModel Temperatures {
            get; set;
        }

        /// <summary>
        /// Stored as a byte, so the starting and ending DAC values are limited to 0 to 255; nothing
        /// here keeps the two in any order.
        /// </summary>
        public byte M1M2PVStartingDAC {
            get; set;
        }

        public byte M1M2PVEndingDAC {
            get; set;
        }
    }

    internal class ParametersBase {
        internal ParametersBase(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) {
            Configuration = configuration;
            ProcessStatusPublisher = processStatusPublisher;
        }

        /// <summary>
        /// Private setters mean these two cannot change once the constructor has run.
        /// </summary>
        internal ConfigurationModel Configuration {
            get; private set;
        }

        internal IProcessStatusPublisher ProcessStatusPublisher {
            get; private set;
        }
    }
}
