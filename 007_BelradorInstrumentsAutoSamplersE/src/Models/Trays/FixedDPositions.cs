/*
 * Defines the fixed D rack as nine positions D1 to D9 in one column at X 22.795, built from
 * nominal Y values 0.8 apart, with origin (0, 0).
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class FixedDPositions : TrayBase
	{
		#region Constructors

		public FixedDPositions() : base(TrayOptions.FixedDPositions, new Point(0, 0), false)
		{
			Description = "Fixed D Positions";

			// Subtracted from every nominal Y, so D1 lands at 7.200 - 0.15 = 7.05 and D9 at 13.45;
			// the 0.8 spacing is unchanged.
			const double offsetY = 0.15;

			Add(new Position(Tray, "D1", 22.795, 7.200 - offsetY));
			Add(new Position(Tray, "D2", 22.795, 8.000 - offsetY));
			Add(new Position(Tray, "D3", 22.795, 8.800 - offsetY));
			Add(new Position(Tray, "D4", 22.795, 9.600 - offsetY));
			Add(new Position(Tray, "D5", 22.795, 10.400 - offsetY));
			Add(new Position(Tray, "D6", 22.795, 11.200 - offsetY));
			Add(new Position(Tray, "D7", 22.795, 12.000 - offsetY));
			Add(new Position(Tray, "D8", 22.795, 12.800 - offsetY));
			Add(new Position(Tray, "D9", 22.795, 13.600 - offsetY));
		}

		#endregion
	}
}
