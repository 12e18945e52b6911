/*
 * Exposes the GC and auxiliary handshake lines as named digital inputs and outputs on the Unicard
 * controller. Ready flags are inputs read through GetGCIn, and start flags are outputs read and
 * written through GetGCOut. Each access looks the component up again by name. The start and stop
 * methods always drive the A and B lines together, and Refresh re-reads only the four ready
 * inputs.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.MVVM.Models;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Interfaces;

    #region IIsGCReady, IGCStart, IIsAuxReady, IAuxStart, IRefreshable

    internal class GCReady : IIsGCReady, IGCStart, IIsAuxReady, IAuxStart, IRefreshable
    {
        #region Fields

        /// <summary>
        /// Controller that owns every named component; all properties delegate to it.
        /// </summary>
        private IUnicardComponents _UnicardController;
        #endregion

        #region Constructors

        internal GCReady(IUnicardComponents controller)
        {
            this._UnicardController = controller;
        }

        #endregion

        #region Properties

        #region IsGCReady

        /// <summary>
        /// GC is Ready.
        /// </summary>
        public bool IsGCReadyA
        {
            // nameof yields only the member name, here "IsGCReadyA", so the controller component
            // must be registered under exactly that name, and renaming the interface member
            // changes the lookup key.
            get { return this._UnicardController.GetGCIn(nameof(IIsGCReady.IsGCReadyA)).Value; }
        }

        /// <summary>
        /// GC is Ready.
        /// </summary>
        public bool IsGCReadyB
        {
            get { return this._UnicardController.GetGCIn(nameof(IIsGCReady.IsGCReadyB)).Value; }
        }

        #endregion

        #region GCStart

        public bool GCStartA
        {
            get { return this._UnicardController.GetGCOut(nameof(IGCStart.GCStartA)).Value; }
            // Writes go straight to the output component through SetValue, and the getter returns
            // that component's Value.
            set { this._UnicardController.GetGCOut(nameof(IGCStart.GCStartA)).SetValue(value); }
        }

        public bool GCStartB
        {
            get { return this._UnicardController.GetGCOut(nameof(IGCStart.GCStartB)).Value; }
            set { this._UnicardController.GetGCOut(nameof(IGCStart.GCStartB)).SetValue(value); }
        }

        public void StopGC()
        {
            this.GCStartA = false;
            this.GCStartB = false;
        }

        public void StartGC()
        {
            // Raises both start lines, A then B; a caller that wants one line alone uses the
            // GCStartA or GCStartB setter directly.
            this.GCStartA = true;
            this.GCStartB = true;
        }

        #endregion

        #region IsAuxReady

        /// <summary>
        /// Aux is Ready.
        /// </summary>
        public bool IsAuxReadyA
        {
            get { return this._UnicardController.GetGCIn(nameof(IIsAuxReady.IsAuxReadyA)).Value; }
        }

        /// <summary>
        /// Aux is Ready.
        /// </summary>
        public bool IsAuxReadyB
        {
            get { return this._UnicardController.GetGCIn(nameof(IIsAuxReady.IsAuxReadyB)).Value; }
        }

        #endregion

        #region AuxStart

        public bool AuxStartA
        {
            get { return this._UnicardController.GetGCOut(nameof(IAuxStart.AuxStartA)).Value; }
            set { this._UnicardController.GetGCOut(nameof(IAuxStart.AuxStartA)).SetValue(value); }
        }

        public bool AuxStartB
        {
            get { return this._UnicardController.GetGCOut(nameof(IAuxStart.AuxStartB)).Value; }
            set { this._UnicardController.GetGCOut(nameof(IAuxStart.AuxStartB)).SetValue(value); }
        }

        public void StopAux()
        {
            // Clears the aux start lines in the same A-then-B order that StopGC uses.
            this.AuxStartA = false;
            this.AuxStartB = false;
        }

        public void StartAux()
        {
            this.AuxStartA = true;
            this.AuxStartB = true;
        }

        #endregion

        #endregion

        #region Methods

        public void Refresh()
        {
            // Only the four ready inputs are refreshed; the start outputs are left as they are.
            this._UnicardController.RefreshComponent(nameof(IIsGCReady.IsGCReadyA));
            this._UnicardController.RefreshComponent(nameof(IIsGCReady.IsGCReadyB));
            
            this._UnicardController.RefreshComponent(nameof(IIsAuxReady.IsAuxReadyA));
            this._UnicardController.RefreshComponent(nameof(IIsAuxReady.IsAuxReadyB));
        }

        #endregion
    }

    #endregion
}
