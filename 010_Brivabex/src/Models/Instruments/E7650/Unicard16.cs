/*
 * Configures board 16. It uses inverted solenoids and normally-open GC ready contacts, and each of
 * its four zones gets a safety configuration. The Oven zone is set once here with auto-clear off.
 * ConfigureOven then immediately sets it again from OvenType, and the same change is applied each
 * time OvenType changes later. After construction, the Oven's configuration always comes from
 * ConfigureOven.
 */
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;

namespace Brivabex.Models.Instruments.E7650
{
    internal sealed class Unicard16 : UnicardController<Map16>
	{
		private readonly ConfigurationSub _Configuration;

		public Unicard16(IEventAggregator eventAggregator, byte comport, ConfigurationSub configuration)
			: base(eventAggregator, new Map16(), 16, comport)
		{
			SetIsSolenoidsInversed(true);
			SetGCReadyContactType(ContactType.NormallyOpen);
			// No multi-position valve on this board: byte 8 carries the GC start bits.
			SetIsMPOSBitsEnabled(true);

			var autoClear = false;
			var errorLogPath = Paths.Current.Logs;

			ConfigureTemperatureZone("Gripper")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 1, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("TransferLine")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 5, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("Oven")
				.SetSafetyConfig(new SafetyConfig(true, -20, 75, new TimeSpan(0, 1, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			ConfigureTemperatureZone("Aux1")
				.SetSafetyConfig(new SafetyConfig(true, -20, 165, new TimeSpan(0, 1, 0), 2, 5, 3.75, autoClear, true, errorLogPath, 30));

			_Configuration = configuration;
			_Configuration.PropertyChanged += _Configuration_PropertyChanged;

			ConfigureOven();

		}

		/// <summary>
		/// Reconfigures only for OvenType changes; other configuration changes are ignored.
		/// </summary>
		private void _Configuration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(_Configuration.OvenType))
				ConfigureOven();
		}

		private void ConfigureOven()
		{
			if (_Configuration.OvenType == OvenTypes.Mixing)
				ChangeOvenTypeToMixingOven();
			else
				ChangeOvenTypeToOven();
		}

		private void ChangeOvenTypeToMixingOven()
		{
			// Same arguments as the Oven setting in the constructor, except that auto-clear is on.
			ConfigureTemperatureZone("Oven")
				.SetSafetyConfig(new SafetyConfig(true, -20, 75, new TimeSpan(0, 1, 0), 2, 5, 3.75, true, true, Paths.Current.Logs, 30));
		}

		private void ChangeOvenTypeToOven()
		{
			// Differs from the mixing-oven setting only in its third argument, 190 instead of 75.
			ConfigureTemperatureZone("Oven")
				.SetSafetyConfig(new SafetyConfig(true, -20, 190, new TimeSpan(0, 1, 0), 2, 5, 3.75, true, true, Paths.Current.Logs, 30));
		}
	}
}
