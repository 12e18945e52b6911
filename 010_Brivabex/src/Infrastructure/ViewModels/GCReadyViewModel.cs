/*
 * Exposes two GC-ready flags, A and B, as boolean components held by name in the base class, which
 * is fed by GCInEvent and keyed on the IIsGCReady interface type.
 */
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class GCReadyViewModel : ComponentsViewModelBase<GCInEvent, GCInEventArgs, bool>, IIsGCReady
    {
        #region Constructors

        public GCReadyViewModel()
        {
            if (IsDesignTime)
            {
            }
        }

        internal GCReadyViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IIsGCReady), false, 0)
        {
            if (IsDesignTime)
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The component is looked up on every read, and the name string must match a component
        /// name known to the base class.
        /// </summary>
        public bool IsGCReadyA => GetComponent("IsGCReadyA").Value;

        public bool IsGCReadyB => GetComponent("IsGCReadyB").Value;

        #endregion Properties
    }
}
