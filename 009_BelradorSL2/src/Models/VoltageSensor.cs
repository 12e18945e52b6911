/*
 * Calibrated voltage reading whose incoming values are scaled by ValueMultiple before they are
 * stored and published.
 */
using System.Diagnostics;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class VoltageSensor : ComponentCalibration<VoltageSensorEvent, VoltageSensorEventArgs, double>, IVoltageSensorConfig
    {
        public VoltageSensor( IEventAggregator eventAggregator,
                                      byte boardNumber,
                                      string key,
                                      string name )
            : base( eventAggregator, boardNumber, key, name )
        {
            // A multiple of 1.0 leaves readings unscaled until SetValueMultiple changes it.
            ValueMultiple = 1.0;
        }

        public double ValueMultiple { get; private set; }

        public override bool SetValue( double value )
        {
            // For example, multiple 2.0 and input 1.5 store 3.0; change detection compares the
            // scaled value.
            return base.SetValue( value*ValueMultiple );
        }
        public void SetValueMultiple( double value )
        {
            // Affects only later SetValue calls; the stored Value is not rescaled.
            ValueMultiple = value;
        }
    }
}
