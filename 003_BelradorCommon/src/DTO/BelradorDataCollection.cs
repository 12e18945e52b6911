using System;

namespace Belrador.Common.DTO
{
    /// <summary>
    /// Base Belrador data collection free of any UI specific code.
    /// </summary>
    [Serializable]
    public sealed class BelradorDataCollection : Belrador.MVVM.Collections.SyncBindingObservableCollection<IBelradorDataObject>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Belrador.Common.DTO.BelradorDataCollection"/> class.
        /// </summary>
        public BelradorDataCollection()
        {
        }
    }
}
