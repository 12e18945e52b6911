/*
 * Defines six oven positions O1 to O6 at individual coordinates rather than a grid; they are added
 * in name order, which is not X order, since O2 sits at 18.55 and O3 at 12.5.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class FixedOvenPositions : TrayBase
	{
		#region Constructors

		public FixedOvenPositions() : base(TrayOptions.FixedOvenPositions, new Point(0, 0), false)
		{
			Description = "Fixed Oven Positions";

			Add(new Position(Tray, "O1", 9.000, 2.275));
			Add(new Position(Tray, "O2", 18.550, 2.275));
			Add(new Position(Tray, "O3", 12.500, 2.275));
			Add(new Position(Tray, "O4", 6.410, 5.087));
			Add(new Position(Tray, "O5", 2.540, 8.100));
			Add(new Position(Tray, "O6", 2.540, 10.100));
		}

		#endregion
	}
}
