/*
 * Defines the fixed C rack as nine positions C1 to C9 in one column at X 22.795, with Y rising by
 * 0.8 from -0.135 to 6.265 and the tray origin at (0, 0).
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class FixedCPositions : TrayBase
	{
		#region Constructors

		public FixedCPositions() : base(TrayOptions.FixedCPositions, new Point(0, 0), false)
		{
			Description = "Fixed C Positions";

			Add(new Position(Tray, "C1", 22.795, -0.135));
			Add(new Position(Tray, "C2", 22.795, 0.665));
			Add(new Position(Tray, "C3", 22.795, 1.465));
			Add(new Position(Tray, "C4", 22.795, 2.265));
			Add(new Position(Tray, "C5", 22.795, 3.065));
			Add(new Position(Tray, "C6", 22.795, 3.865));
			Add(new Position(Tray, "C7", 22.795, 4.665));
			Add(new Position(Tray, "C8", 22.795, 5.465));
			Add(new Position(Tray, "C9", 22.795, 6.265));
		}

		#endregion
	}
}
