/*
 * Exposes the MFC1 analog output as a byte property. Each get and each set looks up the component
 * by the key "MFC1" on the shared component set.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This file holds the analog outputs
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class AnalogOuts : IAnalogOuts
    {
        /// <summary>
        /// This reference is injected and shared with other models built on the same component set.
        /// </summary>
        private readonly IUnicardComponents _UnicardComponents;

        internal AnalogOuts(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        #region analogs

        public byte MFC1
        {
            get { return _UnicardComponents.GetAnalogOut("MFC1").Value; }
            set { _UnicardComponents.GetAnalogOut("MFC1").SetValue(value); }
        }

        #endregion analogs
    }
}
