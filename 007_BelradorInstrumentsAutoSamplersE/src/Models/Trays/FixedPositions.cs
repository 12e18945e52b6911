/*
 * Defines five fixed positions F1 to F5 in one column at X 0, with Y stepping by 0.83 from 0 to
 * 3.32 and origin (0, 0).
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class FixedPositions : TrayBase
	{
		#region Constructors

		public FixedPositions() : base(TrayOptions.FixedPositions, new Point(0, 0), false)
		{
			Description = "Fixed Positions";

			Add(new Position(Tray, "F1", 0.000, 0.000));
			Add(new Position(Tray, "F2", 0.000, 0.830));
			Add(new Position(Tray, "F3", 0.000, 1.660));
			Add(new Position(Tray, "F4", 0.000, 2.490));
			Add(new Position(Tray, "F5", 0.000, 3.320));
		}

		#endregion
	}
}
