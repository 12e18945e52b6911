/*
 * Lays out 27 positions with origin (0, 8.751) as nine columns of three at Y -0.161, 2.467 and
 * 5.094, with X stepping 2.34 from 2.728 to 21.448. Unlike the other layouts it passes
 * TrayOptions.None to the base constructor.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class HS_LT230_027 : TrayBase
	{
		#region Constructors

		public HS_LT230_027() : base(TrayOptions.None, new Point(0.000, 8.751), false)
		{
			Description = "";

			// The Y pitch is 2.628 and then 2.627, so the rows are not spaced exactly evenly.
			Add(new Position(Tray, "1", 2.728, -0.161));
			Add(new Position(Tray, "2", 2.728, 2.467));
			Add(new Position(Tray, "3", 2.728, 5.094));

			Add(new Position(Tray, "4", 5.068, -0.161));
			Add(new Position(Tray, "5", 5.068, 2.467));
			Add(new Position(Tray, "6", 5.068, 5.094));

			Add(new Position(Tray, "7", 7.408, -0.161));
			Add(new Position(Tray, "8", 7.408, 2.467));
			Add(new Position(Tray, "9", 7.408, 5.094));

			Add(new Position(Tray, "10", 9.748, -0.161));
			Add(new Position(Tray, "11", 9.748, 2.467));
			Add(new Position(Tray, "12", 9.748, 5.094));

			Add(new Position(Tray, "13", 12.088, -0.161));
			Add(new Position(Tray, "14", 12.088, 2.467));
			Add(new Position(Tray, "15", 12.088, 5.094));

			Add(new Position(Tray, "16", 14.428, -0.161));
			Add(new Position(Tray, "17", 14.428, 2.467));
			Add(new Position(Tray, "18", 14.428, 5.094));

			Add(new Position(Tray, "19", 16.768, -0.161));
			Add(new Position(Tray, "20", 16.768, 2.467));
			Add(new Position(Tray, "21", 16.768, 5.094));

			Add(new Position(Tray, "22", 19.108, -0.161));
			Add(new Position(Tray, "23", 19.108, 2.467));
			Add(new Position(Tray, "24", 19.108, 5.094));

			// Ninth column, at 2.728 + 8 × 2.34 = 21.448.
			Add(new Position(Tray, "25", 21.448, -0.161));
			Add(new Position(Tray, "26", 21.448, 2.467));
			Add(new Position(Tray, "27", 21.448, 5.094));
		}

		#endregion
	}
}
