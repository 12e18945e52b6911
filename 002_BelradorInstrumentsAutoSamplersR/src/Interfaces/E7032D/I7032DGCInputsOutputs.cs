using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    #region GCController

    /// <summary>
    /// This interface defines the method and properties needed for the GC controller
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DGCController : I7032DGCInputs, I7032DGCOutputs, IRefreshable
    {
    }

    #endregion GCController

    #region GCInputs

    /// <summary>
    /// This interface defines the method and properties needed for the GC inputs
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DGCInputs
    {
        /// <summary>
        /// True when chromatograph A reports ready. The value is as of the last Refresh of the
        /// controller.
        /// </summary>
        bool IsGCReadyA { get; }
        bool IsGCReadyB { get; }
    }

    #endregion GCInputs

    #region GCOutputs

    /// <summary>
    /// This interface defines the method and properties needed for the GC outputs
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DGCOutputs
    {
        /// <summary>
        /// Start signal for chromatograph A. Setting it drives the output on the board directly.
        /// </summary>
        bool GCStartA { get; set; }
        bool GCStartB { get; set; }

        /// <summary>
        /// Raises the start signal. Implementations decide which channels are driven.
        /// </summary>
        void StartGC();

        /// <summary>
        /// Drops the start signal that StartGC raised.
        /// </summary>
        void StopGC();
    }

    #endregion GCOutputs
}
