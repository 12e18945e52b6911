/*
 * Lays out 86 positions with origin (0, 8.751) in nineteen columns ordered by increasing X, each
 * numbered by increasing Y. Columns alternate between five and four rows, and the four-row ones
 * sit half a pitch offset, which staggers neighbouring columns. Ten five-row and nine four-row
 * columns give 50 + 36 = 86 positions, and the numbering runs on without gaps from one column into
 * the next.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
	public class HS_LT115_086 : TrayBase
	{
		#region Constructors

		public HS_LT115_086() : base(TrayOptions.HS_LT115_086, new Point(0.000, 8.751), false)
		{
			Description = "Long Tray for HDS";
			
			// Five-row columns use Y -0.629, 0.979, 2.587, 4.195 and 5.803, a pitch of 1.608.
			Add(new Position(Tray, "1", 2.315, -0.629));
			Add(new Position(Tray, "2", 2.315, 0.979));
			Add(new Position(Tray, "3", 2.315, 2.587));
			Add(new Position(Tray, "4", 2.315, 4.195));
			Add(new Position(Tray, "5", 2.315, 5.803));

			// Four-row columns start half a pitch higher, -0.629 + 0.804 = 0.175, and end at
			// 4.999, so each row falls between the rows of its neighbours.
			Add(new Position(Tray, "6", 3.384, 0.175));
			Add(new Position(Tray, "7", 3.384, 1.783));
			Add(new Position(Tray, "8", 3.384, 3.391));
			Add(new Position(Tray, "9", 3.384, 4.999));

			// From here columns advance 1.124 in X; the first step, 2.315 to 3.384, is only 1.069.
			Add(new Position(Tray, "10", 4.508, -0.629));
			Add(new Position(Tray, "11", 4.508, 0.979));
			Add(new Position(Tray, "12", 4.508, 2.587));
			Add(new Position(Tray, "13", 4.508, 4.195));
			Add(new Position(Tray, "14", 4.508, 5.803));

			Add(new Position(Tray, "15", 5.632, 0.175));
			Add(new Position(Tray, "16", 5.632, 1.783));
			Add(new Position(Tray, "17", 5.632, 3.391));
			Add(new Position(Tray, "18", 5.632, 4.999));

			Add(new Position(Tray, "19", 6.756, -0.629));
			Add(new Position(Tray, "20", 6.756, 0.979));
			Add(new Position(Tray, "21", 6.756, 2.587));
			Add(new Position(Tray, "22", 6.756, 4.195));
			Add(new Position(Tray, "23", 6.756, 5.803));

			Add(new Position(Tray, "24", 7.880, 0.175));
			Add(new Position(Tray, "25", 7.880, 1.783));
			Add(new Position(Tray, "26", 7.880, 3.391));
			Add(new Position(Tray, "27", 7.880, 4.999));

			// Fourth five-row column, at 4.508 + 4 × 1.124 = 9.004.
			Add(new Position(Tray, "28", 9.004, -0.629));
			Add(new Position(Tray, "29", 9.004, 0.979));
			Add(new Position(Tray, "30", 9.004, 2.587));
			Add(new Position(Tray, "31", 9.004, 4.195));
			Add(new Position(Tray, "32", 9.004, 5.803));

			Add(new Position(Tray, "33", 10.128, 0.175));
			Add(new Position(Tray, "34", 10.128, 1.783));
			Add(new Position(Tray, "35", 10.128, 3.391));
			Add(new Position(Tray, "36", 10.128, 4.999));

			Add(new Position(Tray, "37", 11.252, -0.629));
			Add(new Position(Tray, "38", 11.225, 0.979));
			Add(new Position(Tray, "39", 11.252, 2.587));
			Add(new Position(Tray, "40", 11.252, 4.195));
			Add(new Position(Tray, "41", 11.252, 5.803));

			Add(new Position(Tray, "42", 12.376, 0.175));
			Add(new Position(Tray, "43", 12.376, 1.783));
			Add(new Position(Tray, "44", 12.376, 3.391));
			Add(new Position(Tray, "45", 12.376, 4.999));

			Add(new Position(Tray, "46", 13.500, -0.629));
			Add(new Position(Tray, "47", 13.500, 0.979));
			Add(new Position(Tray, "48", 13.500, 2.587));
			Add(new Position(Tray, "49", 13.500, 4.195));
			Add(new Position(Tray, "50", 13.500, 5.803));

			// This column is 1.189 past the previous one (13.500 to 14.689); the 1.124 spacing
			// resumes after it.
			Add(new Position(Tray, "51", 14.689, 0.175));
			Add(new Position(Tray, "52", 14.689, 1.783));
			Add(new Position(Tray, "53", 14.689, 3.391));
			Add(new Position(Tray, "54", 14.689, 4.999));

			Add(new Position(Tray, "55", 15.813, -0.629));
			Add(new Position(Tray, "56", 15.813, 0.979));
			Add(new Position(Tray, "57", 15.813, 2.587));
			Add(new Position(Tray, "58", 15.813, 4.195));
			Add(new Position(Tray, "59", 15.813, 5.803));

			Add(new Position(Tray, "60", 16.937, 0.175));
			Add(new Position(Tray, "61", 16.937, 1.783));
			Add(new Position(Tray, "62", 16.937, 3.391));
			Add(new Position(Tray, "63", 16.937, 4.999));

			// 14.689 + 3 × 1.124 = 18.061.
			Add(new Position(Tray, "64", 18.061, -0.629));
			Add(new Position(Tray, "65", 18.061, 0.979));
			Add(new Position(Tray, "66", 18.061, 2.587));
			Add(new Position(Tray, "67", 18.061, 4.195));
			Add(new Position(Tray, "68", 18.061, 5.803));

			Add(new Position(Tray, "69", 19.185, 0.175));
			Add(new Position(Tray, "70", 19.185, 1.783));
			Add(new Position(Tray, "71", 19.185, 3.391));
			Add(new Position(Tray, "72", 19.185, 4.999));

			// 18.061 + 2 × 1.124 = 20.309.
			Add(new Position(Tray, "73", 20.309, -0.629));
			Add(new Position(Tray, "74", 20.309, 0.979));
			Add(new Position(Tray, "75", 20.309, 2.587));
			Add(new Position(Tray, "76", 20.309, 4.195));
			Add(new Position(Tray, "77", 20.309, 5.803));

			Add(new Position(Tray, "78", 21.433, 0.175));
			Add(new Position(Tray, "79", 21.433, 1.783));
			Add(new Position(Tray, "80", 21.433, 3.391));
			Add(new Position(Tray, "81", 21.433, 4.999));

			// Last column, a five-row one at X 22.557, ending with position 86 at (22.557, 5.803).
			Add(new Position(Tray, "82", 22.557, -0.629));
			Add(new Position(Tray, "83", 22.557, 0.979));
			Add(new Position(Tray, "84", 22.557, 2.587));
			Add(new Position(Tray, "85", 22.557, 4.195));
			Add(new Position(Tray, "86", 22.557, 5.803));
	
		}

		#endregion
	}
}
