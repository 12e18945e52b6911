/*
 * Builds the registry that links each ProcessType value to the process object that runs it. The
 * constructor creates all fourteen processes up front and hands each to AddMapItem from
 * ProcessMapBase. Every process receives the same event aggregator and the same Core instance, so
 * they exist as soon as the map does and all work on that one Core.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.BakeOut.Process;
using Brivabex.Modules.Cts.Process;
using Brivabex.Modules.Cts.SafetyProcess;
using Brivabex.Modules.Diagnostics.Process;
using Brivabex.Modules.FlowRate.Process;
using Brivabex.Modules.IdleSetpoints.Process;
using Brivabex.Modules.Inj.Process;
using Brivabex.Modules.LeakCheck.Process;
using Brivabex.Modules.MorningSystem.Process;
using Brivabex.Modules.Sequence.Process;
using Brivabex.Modules.SixLTray.Process;
using Brivabex.Modules.ValveCalibration.Process;
using Brivabex.Models.Core;
using Prism.Events;

namespace Brivabex.Infrastructure.Maps
{
    #region Process Map

    internal sealed class ProcessMap : ProcessMapBase<ProcessType>
    {
        internal ProcessMap( IEventAggregator eventAggregator, Core core )
        {
            // Each key gets a fresh instance; no process object is registered under two keys.
            AddMapItem( ProcessType.BakeOut,                new BakeOutProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.CtsLeakCheck,           new CtsLeakCheckProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.Diagnostics,            new DiagnosticsProcess( eventAggregator, core ) );
            // The three flow-rate keys each get their own class and instance:
            // FlowRateExtendedVolumeProcess, FlowRateProcess and FlowRateProcessByDAC.
            AddMapItem( ProcessType.FlowRateExtendedVolume, new FlowRateExtendedVolumeProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.FlowRate,               new FlowRateProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.FlowRateByDAC,          new FlowRateProcessByDAC( eventAggregator, core ) );
            AddMapItem( ProcessType.IdleSetpoints,          new IdleSetpointsProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.Inj,                    new InjProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.LeakCheck,              new LeakCheckProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.MorningSystem,          new MorningSystemProcess( eventAggregator, core ) );
            // The Safety key is served by SafetyProcess from the Cts module's SafetyProcess
            // namespace, next to CtsLeakCheck from the same module.
            AddMapItem( ProcessType.Safety,                 new SafetyProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.Sequence,               new SequenceProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.SixLTray,               new SixLTrayProcess( eventAggregator, core ) );
            AddMapItem( ProcessType.ValveCalibration,       new ValveCalibrationProcess( eventAggregator, core ) );
        }
    }

    #endregion
}
