using System.ComponentModel;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.E7650.Interfaces
{
    /// <summary>
    /// Interface for the AutoSampler configuration
    /// </summary>
    public interface IConfiguration : IGCConfiguration, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets whether or not the 4-Way and 2-way should be turned off
        /// </summary>
        bool DontTurnOff4way2wayValves { get; }

        /// <summary>
        /// Gets whether or not FixedC Enabled
        /// </summary>
        bool IsFixedCEnabled { get; }

        /// <summary>
        /// Gets whether or not FixedD Enabled
        /// </summary>
        bool IsFixedDEnabled { get; }

        /// <summary>
        /// Gets whether normal or alternate oven positions are used
        /// </summary>
        Enums.OvenTypes OvenType { get; }

        /// <summary>
        /// Gets the Run Current for the X Stepper
        /// </summary>
        int RunCurrentX { get; }

        /// <summary>
        /// Gets the Run Current for the Y stepper
        /// </summary>
        int RunCurrentY { get; }

        /// <summary>
        /// Gets the option for Tray A
        /// </summary>
        TrayOptions TrayA { get; }

        /// <summary>
        /// Gets the option for Tray B
        /// </summary>
        TrayOptions TrayB { get; }

        /// <summary>
        /// Gets the Z Axis to use for 125ml TOV
        /// </summary>
        int ZAxis125ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 1400ml Jar
        /// </summary>
        int ZAxis1400ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 1400ml TOV
        /// </summary>
        int ZAxis1400mlTov { get; }

        /// <summary>
        /// Gets the Z Axis to use for 1400ml TOV Oven
        /// </summary>
        int ZAxis1400mlTovOven { get; }

        /// <summary>
        /// Gets the Z Axis to use for 20ml TOV
        /// </summary>
        int ZAxis20ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 250ml TOV
        /// </summary>
        int ZAxis250ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 40ml TOV
        /// </summary>
        int ZAxis40ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 500ml TOV
        /// </summary>
        int ZAxis500ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for 50ml HDS TOV
        /// </summary>
        int ZAxis50mlHDS { get; }

        /// <summary>
        /// Gets the Z Axis to use for 60ml TOV
        /// </summary>
        int ZAxis60ml { get; }

        /// <summary>
        /// Gets the Z Axis to use for F1
        /// </summary>
        int ZAxisF1 { get; }

        /// <summary>
        /// Gets the Z Axis to use for Fixed C/D
        /// </summary>
        int ZAxisFixedCD { get; }

        /// <summary>
        /// Gets the Z Axis to use for No Sample, values in 1/200 inch
        /// </summary>
        int ZAxisNoSample { get; }

        /// <summary>
        /// Gets the Z Axis to use for Oven Trays, values in 1/200 inch
        /// </summary>
        int ZAxisOven { get; }
    }
}
