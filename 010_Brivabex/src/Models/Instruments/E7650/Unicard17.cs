/*
 * Configures board 17 with inverted solenoids and safety settings for its four zones, with
 * auto-clear on for all of them. The zones differ only in their TimeSpan: three minutes for Loop
 * and Junction, five for TransferLineTo7200 and one for Aux2. Unlike board 16, it sets no GC
 * contact type or multi-position bits.
 */
using Belrador.SL2.Controllers;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Directories;
using Prism.Events;
using System;

namespace Brivabex.Models.Instruments.E7650
{
    internal sealed class Unicard17 : UnicardController<Map17>
	{
		public Unicard17(IEventAggregator eventAggregator, byte comport)
			: base(eventAggregator, new Map17(), 17, comport)
		{
			SetIsSolenoidsInversed(true);

			var autoClear = true;
			var errorLogPath = Paths.Current.Logs;

			ConfigureTemperatureZone("Loop")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 3, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("Junction")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 3, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("TransferLineTo7200")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 5, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("Aux2")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 1, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));
		}
	}
}
