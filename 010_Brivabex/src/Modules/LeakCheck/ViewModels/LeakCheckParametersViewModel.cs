/*
 * Backs the leak-check parameters screen with the voltage sensor readings, the LeakCheckViewModel
 * and view models for the three inlet positions. The internal constructor takes the item view
 * model from the LeakCheckProcess registered in the core's process map, so this screen and the
 * process share items and selections. That constructor also builds the inlet views from the
 * configuration. The parameterless constructor creates its own LeakCheckViewModel and leaves the
 * inlet views unset. Which constructor ran decides what Dispose releases.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Belrador.Logging;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Models.Core;
using Brivabex.Modules.LeakCheck.Process;
using Brivabex.ViewModels.LeakCheck;
using Prism.Events;
using System;

namespace Brivabex.Modules.LeakCheck.ViewModels
{
    public sealed class LeakCheckParametersViewModel : BelradorViewModelBase, IDisposable
    {
        #region Constructor

        public LeakCheckParametersViewModel() : base()
        {
            Voltages = new VoltageSensorsViewModel();
            LeakCheckViewModel = new Brivabex.ViewModels.LeakCheck.LeakCheckViewModel();
            // Marks the self-created view model as owned so that Dispose releases it.
            _OwnsLeakCheckViewModel = true;
        }

        internal LeakCheckParametersViewModel(IEventAggregator eventAggregator, Core core) : base(eventAggregator)
        {
            Voltages = new VoltageSensorsViewModel(eventAggregator);
            // Requires a LeakCheckProcess to be registered under ProcessType.LeakCheck before this
            // constructor runs.
            LeakCheckViewModel = core.ProcessMap.GetProcess<LeakCheckProcess>(ProcessType.LeakCheck).LeakCheckViewModel;
            BuildInletPositionViewModels(eventAggregator, core);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Inlet1 to Inlet3 stay null when the parameterless constructor is used.
        /// </summary>
        public PositionViewModelBase Inlet1 { get; private set; }

        public PositionViewModelBase Inlet2 { get; private set; }

        public PositionViewModelBase Inlet3 { get; private set; }

        public LeakCheckViewModel LeakCheckViewModel { get; private set; }
        public VoltageSensorsViewModel Voltages { get; private set; }

        #endregion Properties

        #region Methods

        private void BuildInletPositionViewModels(IEventAggregator eventAggregator, Core core)
        {
            // Each inlet's configured value is converted with ConvertToRotaryInletTypes before the
            // factory builds the matching position view model.
            var inlet1Type = core.ConfigurationViewModel.InletOneValue.ConvertToRotaryInletTypes();
            var inlet2Type = core.ConfigurationViewModel.InletTwoValue.ConvertToRotaryInletTypes();
            var inlet3Type = core.ConfigurationViewModel.InletThreeValue.ConvertToRotaryInletTypes();
            Inlet1 = PositionViewModelFactory.Create(eventAggregator, inlet1Type, 7);
            Inlet2 = PositionViewModelFactory.Create(eventAggregator, inlet2Type, 8);
            Inlet3 = PositionViewModelFactory.Create(eventAggregator, inlet3Type, 9);
        }

        #endregion Methods

        #region IDisposable

        /// <summary>
        /// Disposing this disposes LeakCheckViewModel only when it was created here; the one the
        /// internal constructor takes from the process stays with the process.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool _Disposed;

        /// <summary>
        /// Readonly, and false unless the parameterless constructor set it, so the view model
        /// shared with the process is never disposed from here.
        /// </summary>
        private readonly bool _OwnsLeakCheckViewModel;

        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    if (_OwnsLeakCheckViewModel)
                    {
                        LeakCheckViewModel?.Dispose();
                    }
                    // Voltages is disposed with either constructor, because each one creates its
                    // own instance.
                    Voltages?.Dispose();
                }

                _Disposed = true;
            }
        }

        #endregion IDisposable
    }
}
