/*
 * Lays out twelve positions with origin (0, 8.751) as six columns of two at Y 0.382 and 4.551, X
 * stepping 4.075 from 2.433 to 22.808; the coordinates equal HS_ELT403_012's and only the
 * TrayOptions value differs.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class HS_ELT384_012 : TrayBase
	{
		#region Constructors

		public HS_ELT384_012() : base(TrayOptions.HS_ELT384_012, new Point(0.000, 8.751), false)
		{
			Description = "";

			Add(new Position(Tray, "1", 2.433, 0.382));
			Add(new Position(Tray, "2", 2.433, 4.551));

			Add(new Position(Tray, "3", 6.508, 0.382));
			Add(new Position(Tray, "4", 6.508, 4.551));

			Add(new Position(Tray, "5", 10.583, 0.382));
			Add(new Position(Tray, "6", 10.583, 4.551));

			Add(new Position(Tray, "7", 14.658, 0.382));
			Add(new Position(Tray, "8", 14.658, 4.551));

			Add(new Position(Tray, "9", 18.733, 0.382));
			Add(new Position(Tray, "10", 18.733, 4.551));

			Add(new Position(Tray, "11", 22.808, 0.382));
			Add(new Position(Tray, "12", 22.808, 4.551));
		}

		#endregion
	}
}
