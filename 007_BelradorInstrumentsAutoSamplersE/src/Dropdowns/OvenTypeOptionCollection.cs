/*
 * Supplies the oven type choices for a dropdown, one option for each listed OvenTypes value,
 * labelled with its enum name.
 */
using System.Collections.ObjectModel;
using Belrador.Instruments.AutoSamplers.E7650.Enums;

namespace Belrador.Instruments.AutoSamplers.E7650.Dropdowns
{
	public static class OvenTypeOptionCollection
	{
		/// <summary>
		/// Built once, on first use of the class. GetOvenTypeOptions returns a new collection on
		/// every call, so changes made to one collection do not reach the other.
		/// </summary>
		public static ObservableCollection<OvenTypeOption> OvenTypeOptions = GetOvenTypeOptions();

		public static ObservableCollection<OvenTypeOption> GetOvenTypeOptions()
		{
			return new ObservableCollection<OvenTypeOption>
			{
				GetOvenTypeOption(OvenTypes.Disabled),
				GetOvenTypeOption(OvenTypes.Mixing),
				GetOvenTypeOption(OvenTypes.Standard)
			};
		}

		private static OvenTypeOption GetOvenTypeOption(OvenTypes ovenType)
		{
			return new OvenTypeOption(ovenType.ToString(), ovenType);
		}
	}
}
