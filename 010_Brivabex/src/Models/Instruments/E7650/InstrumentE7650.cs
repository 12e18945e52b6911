/*
 * Builds the E7650 controller with two boards, addresses 16 and 17, on their own COM ports. The X
 * and Y ports go to the base controller. Once both boards are added, the valve, temperature, GC
 * and mixing-oven wrappers are created. Each takes this controller as its source of components.
 * Every heater, valve and the mixing-oven output is switched off before Start begins
 * communication. After the base poll, each communication cycle also runs the temperature safety
 * check.
 */
using Belrador.Instruments.AutoSamplers.E7650.Controllers;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.SL2.Controllers;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;

namespace Brivabex.Models.Instruments.E7650
{
	internal sealed class InstrumentE7650 : E7650Controller, IDisposable
	{
		private bool _Disposed = false;


		public InstrumentE7650(IEventAggregator eventAggregator, byte com16, byte com17, byte comX, byte comY, ConfigurationSub configuration, FixedPositionsViewModel fixedPositionsViewModel) 
			: base(eventAggregator, comX, comY, configuration, fixedPositionsViewModel)
		{
			// Both boards must be added before the wrappers below switch everything off, since
			// they look components up by name across the added boards.
			AddUnicard(new Unicard16(eventAggregator, com16, configuration));
			AddUnicard(new Unicard17(eventAggregator, com17));

			Valves = new Valves(this);
			TemperatureZones = new TemperatureZones(this);
			GCReady = new GCReady(this);
			MixingOven = new MixingOvenController(new MixingOven(this));

			// turn off all zones and valves, etc
			TemperatureZones.TurnOffAllZones();
			Valves.TurnOffAllValves();
			MixingOven.Stop();

			// Called before Start, so communication begins with broadcasts already disabled.
			DisableDataEventBroadcasts();

			Start();
		}

		internal GCReady GCReady { get; private set; }

		internal MixingOvenController MixingOven { get; private set; }

		internal TemperatureZones TemperatureZones { get; private set; }

		internal Valves Valves { get; private set; }

		public override void Refresh()
		{
			base.Refresh();

			Valves.Refresh();
			TemperatureZones.Refresh();
		}

		/// <summary>
		/// After each base cycle, any zone whose safety is tripped gets its heater shut down.
		/// </summary>
		protected override void Communicate()
		{
			base.Communicate();
			TemperatureZones.Safety();
		}

		/// <summary>
		/// Only marks the instance disposed; all real cleanup is left to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_Disposed)
            {
				if (disposing)
				{
				}

				_Disposed = true;
			}

			base.Dispose(disposing);
		}
	}
}
