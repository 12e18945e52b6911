/*
 * Drives the two GC start outputs through keyed Unicard components. StartGC and StopGC always set
 * both lines together, A first and then B. Each write does its own lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This file holds the GC start outputs
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public sealed class GCStart : IGCStart
    {

        #region ConstructionAndInitialization

        /// <summary>
        /// Injected component set shared with the other models. It is resolved by key on every
        /// access.
        /// </summary>
        private readonly IUnicardComponents _UnicardComponents;

        internal GCStart(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        #endregion ConstructionAndInitialization

        #region GCStart

        public bool GCStartA
        {
            get { return _UnicardComponents.GetGCOut("GCStartA").Value; }
            set { _UnicardComponents.GetGCOut("GCStartA").SetValue(value); }
        }

        public bool GCStartB
        {
            get { return _UnicardComponents.GetGCOut("GCStartB").Value; }
            set { _UnicardComponents.GetGCOut("GCStartB").SetValue(value); }
        }

        public void StartGC()
        {
            // Both start lines are raised in order A then B, one after the other, so they are
            // separate writes.
            GCStartA = true;
            GCStartB = true;
        }

        public void StopGC()
        {
            GCStartA = false;
            GCStartB = false;
        }
        #endregion GCStart
    }
}
