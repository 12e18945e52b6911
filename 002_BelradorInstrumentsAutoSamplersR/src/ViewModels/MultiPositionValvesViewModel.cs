/*
 * View model for the multi-position valves of one board, built on the generic component base with
 * MultiPositionValveEvent and int values. The position view models read it and listen to its
 * PropertyChanged.
 */
using System.Collections.Concurrent;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels
{
    public class MultiPositionValvesViewModel 
        : ComponentsViewModelBase<MultiPositionValveEvent, MultiPositionValveEventArgs, int>, IMultiPositionValves
    {
        #region CONSTRUCTORS

        public MultiPositionValvesViewModel() { }

        internal MultiPositionValvesViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator, typeof(IMultiPositionValves), true, boardNumber) { }

        #endregion // CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Looks up the component named MultiPositionValve1 on each read and returns its Value.
        /// </summary>
        public int MultiPositionValve1 => GetComponent("MultiPositionValve1").Value;

        #endregion // PROPERTIES        
    }
}
