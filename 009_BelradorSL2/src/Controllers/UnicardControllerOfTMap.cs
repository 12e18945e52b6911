/*
 * Gives UnicardController a typed map: the generic subclass reads the base's MapBase back as TMap,
 * and both constructors hand their arguments straight to the base.
 */
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events.Handlers;
using Prism.Events;
using System.Runtime.CompilerServices;
using System.Timers;

namespace Belrador.SL2.Controllers
{
    public abstract class UnicardController<TMap> : UnicardController where TMap : MapBase
    {
        #region Properties

        /// <summary>
        /// The cast runs on each read, so a map of another MapBase type, which the second
        /// constructor accepts, fails here with an InvalidCastException.
        /// </summary>
        public TMap Map { get { return (TMap)MapBase; } }

        #endregion

        #region Constructors

        public UnicardController(IUnicardControllerParameters parameters)
            : base(parameters)
        { }

        public UnicardController(IEventAggregator eventAggregator,
                                    MapBase map,
                                     byte boardNumber,
                                       byte comport)
            : base(eventAggregator, map, boardNumber, comport)
        { }

        #endregion
    }
}
