/*
 * Gives named access to the eight temperature zones of both boards and applies bulk operations to
 * every zone the components report. Safety runs on every communication cycle of the E7650
 * controller: any zone whose safety is tripped has its heater shut down. ResetSafety resets only
 * zones that are currently tripped.
 */
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Brivabex.Models.Instruments.E7650
{
    internal class TemperatureZones : ITemperatureZones7650, ITemperatureZones16, ITemperatureZones17, IRefreshable
	{
		private readonly IUnicardComponents _UnicardComponents;

		internal TemperatureZones(IUnicardComponents components)
		{
			_UnicardComponents = components;
		}

		#region ITemperatureZones16 Members

		public ITemperatureZone<double> Gripper => _UnicardComponents.GetTemperatureZone("Gripper");

		public ITemperatureZone<double> TransferLine => _UnicardComponents.GetTemperatureZone("TransferLine");

		public ITemperatureZone<double> Oven => _UnicardComponents.GetTemperatureZone("Oven");

		public ITemperatureZone<double> Aux1 => _UnicardComponents.GetTemperatureZone("Aux1");

		#endregion ITemperatureZones16 Members

		#region ITemperatureZones17 Members

		public ITemperatureZone<double> Loop => _UnicardComponents.GetTemperatureZone("Loop");

		public ITemperatureZone<double> Junction => _UnicardComponents.GetTemperatureZone("Junction");

		public ITemperatureZone<double> TransferLineTo7200 => _UnicardComponents.GetTemperatureZone("TransferLineTo7200");

		public ITemperatureZone<double> Aux2 => _UnicardComponents.GetTemperatureZone("Aux2");

		#endregion ITemperatureZones17 Members

		/// <summary>
		/// Calls TurnOffHeater(0d) on every zone of both boards; the controller calls it once at
		/// construction.
		/// </summary>
		internal void TurnOffAllZones()
		{
			var zones = _UnicardComponents.GetTemperatureZones();

			foreach (var zone in zones)
				zone.Controller.TurnOffHeater(0d);
		}

		public void Refresh()
		{
			var zones = _UnicardComponents.GetTemperatureZones();

			foreach (var zone in zones)
				zone.Controller.Refresh();
		}

		public void ResetSafety()
		{
			var zones = _UnicardComponents.GetTemperatureZones();

			foreach (var zone in zones)
			{
				if(zone.IsSafetyTripped)
					zone.Controller.ResetSafety();
			}
		}

		/// <summary>
		/// Only shuts heaters down. It never resets the trip, so tripped zones stay off until
		/// ResetSafety, or the board's own auto-clear, takes effect.
		/// </summary>
		public void Safety()
		{
			var zones = _UnicardComponents.GetTemperatureZones();

			foreach (var zone in zones)
			{
				if (zone.IsSafetyTripped)
				{
					zone.Controller.ShutDownHeater();
				}
			}
		}
	}
}
