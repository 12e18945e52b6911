/*
 * Exposes one multi-position valve as an int position, read and written by key. Refresh asks the
 * component set to re-read that same component.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Prism.Mvvm;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This file holds the multi position valves
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class MultiPositionValves : IMultiPositionValves, IRefreshable
    {
        private readonly IUnicardComponents _UnicardComponents;

        internal MultiPositionValves(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        #region multiPositionValves

        ///<summary>
        /// Value for the MultiPositionValve whose IO is defined in DataSettings.json
        ///</summary>
        public int MultiPositionValve1
        {
            // The key here is a literal string, while Refresh derives its key from the property
            // name.
            get { return _UnicardComponents.GetMultiPositionValve("MultiPositionValve1").Value; }
            set { _UnicardComponents.GetMultiPositionValve("MultiPositionValve1").SetValue(value); }
        }

        public void Refresh()
        {
            // ExtractPropertyName yields "MultiPositionValve1". Renaming the property changes this
            // refresh key but not the literal used in the getter and setter.
            _UnicardComponents.RefreshComponent(PropertySupport.ExtractPropertyName(() => MultiPositionValve1));
        }

        #endregion multiPositionValves
    }
}
