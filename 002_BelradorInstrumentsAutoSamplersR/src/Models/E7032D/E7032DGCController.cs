/*
 * Maps the E7032D GC handshake onto named Unicard components: two ready inputs and two start
 * outputs. Each property access looks the component up again by its string key. Refresh re-reads
 * only the two ready inputs and leaves the start outputs alone.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using System;
using Belrador.SL2.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Belrador.MVVM.Models;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// This file holds the GC controller for the E7032D
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DGCController : I7032DGCController
    {

        private readonly IUnicardComponents _UnicardController;

        internal E7032DGCController(IUnicardComponents unicardController)
        {
            _UnicardController = unicardController;
        }

        #region E7032DGCController

        /// <summary>
        /// The key string must match the component name in the component set. The same holds for
        /// every key below.
        /// </summary>
        public bool IsGCReadyA => _UnicardController.GetGCIn("IsGCReadyA").Value;

        public bool IsGCReadyB => _UnicardController.GetGCIn("IsGCReadyB").Value;

        public bool GCStartA
        {
            get { return _UnicardController.GetGCOut("GCStartA").Value; }
            set { _UnicardController.GetGCOut("GCStartA").SetValue(value); }
        }

        public bool GCStartB
        {
            get { return _UnicardController.GetGCOut("GCStartB").Value; }
            set { _UnicardController.GetGCOut("GCStartB").SetValue(value); }
        }

        public void StartGC()
        {
            // Only the B start line is driven. GCStartA is left as it was.
            GCStartB = true;
        }

        public void StopGC()
        {
            // Clears only GCStartB, which mirrors StartGC.
            GCStartB = false;

        }

        /// <summary>
        /// Refresh reads back the ready inputs, so call it before reading IsGCReadyA or IsGCReadyB
        /// if current values are needed.
        /// </summary>
        public void Refresh()
        {
            _UnicardController.RefreshComponent("IsGCReadyA");
            _UnicardController.RefreshComponent("IsGCReadyB");
        }

        #endregion E7032DGCController
    }
}
