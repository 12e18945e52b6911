using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    #region LEDs

    /// <summary>
    /// This interface defines the method and properties needed for the LEDs
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DLEDs
    {
        /// <summary>
        /// Each LED property reads and writes the LED of the same name through the board
        /// components.
        /// </summary>
        bool IsSequenceRunning { get; set; }
        /// <summary>
        /// Lit while a canister is being pressurized.
        /// </summary>
        bool IsPressurizingCanister { get; set; }
    }

    #endregion LEDs
}
