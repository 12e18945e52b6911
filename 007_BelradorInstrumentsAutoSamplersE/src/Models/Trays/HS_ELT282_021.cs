/*
 * Lays out a 21-position tray with origin (0, 8.751) as seven groups of three: two positions at
 * the group's base X with Y 0.517 and 5.717, and one between them at base X + 1.49 with Y 3.117.
 * Groups step 2.98 in X, from 2.590 to 20.470, before the offsets below are applied.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class HS_ELT282_021 : TrayBase
	{
		#region Constructors

		public HS_ELT282_021() : base(TrayOptions.HS_ELT282_021, new Point(0.000, 8.751), false)
		{
			Description = "";

			// Both offsets shift every nominal coordinate by the same amount, so position 1 ends
			// at (2.640, 0.417) and position 21 at (20.520, 5.617); changing either value moves
			// the whole tray.
			double OFFSETX = 0.05;
			double OFFSETY = -0.1;

			// -------------1
			Add(new Position(Tray, "1", 2.590 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "2", 4.080 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "3", 2.590 + OFFSETX, 5.717 + OFFSETY));
			// -------------2
			Add(new Position(Tray, "4", 5.570 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "5", 7.060 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "6", 5.570 + OFFSETX, 5.717 + OFFSETY));
			// -------------3
			Add(new Position(Tray, "7", 8.550 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "8", 10.040 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "9", 8.550 + OFFSETX, 5.717 + OFFSETY));
			// -------------4
			Add(new Position(Tray, "10", 11.530 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "11", 13.020 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "12", 11.530 + OFFSETX, 5.717 + OFFSETY));
			// -------------5
			Add(new Position(Tray, "13", 14.510 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "14", 16.000 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "15", 14.510 + OFFSETX, 5.717 + OFFSETY));
			// -------------6
			Add(new Position(Tray, "16", 17.490 + OFFSETX, 0.517 + OFFSETY));
			Add(new Position(Tray, "17", 18.980 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "18", 17.490 + OFFSETX, 5.717 + OFFSETY));
			// -------------7
			Add(new Position(Tray, "19", 20.470 + OFFSETX, 0.517 + OFFSETY));
			// After the offsets the last group's middle position lands at (22.010, 3.017).
			Add(new Position(Tray, "20", 21.960 + OFFSETX, 3.117 + OFFSETY));
			Add(new Position(Tray, "21", 20.470 + OFFSETX, 5.717 + OFFSETY));
		}

		#endregion
	}
}
