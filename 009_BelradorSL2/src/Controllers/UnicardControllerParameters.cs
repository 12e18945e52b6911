/*
 * Carries the settings one board controller is built from, as plain settable properties with no
 * checks. The GC configuration may be left null, in which case the controller skips applying it.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Controllers
{
    public class UnicardControllerParameters : IUnicardControllerParameters, IUnicardParameters
    {
        #region Properties

        public byte 
            BoardNumber
        { get; set; }

        /// <summary>
        /// A port number of 0 makes the controller's Start return without opening anything.
        /// </summary>
        public byte
            Comport
        { get; set; }

        public IEventAggregator
            EventAggregator
        { get; set; }

        public MapBase
            Map
        { get; set; }

        public bool
            IsTestMode
        { get; set; }

        public string
            SettingsDirectory
        { get; set; }

        public string
            CalibrationDirectory
        { get; set; }

        public string
            LogDirectory
        { get; set; }

        public IGCConfiguration
            GCConfiguration
        { get; set; }

        #endregion

        #region Constructors

        #endregion

        #region Methods

        #endregion
    }
}
