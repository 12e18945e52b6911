/*
 * Defines a 40-position rectangular layout in the constructor. A tray option, a point and a true
 * flag go to TrayBase, and then one labelled Position is added per slot.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT197_040 : TrayBase
    {
        public HS_LT197_040() : base(TrayOptions.HS_LT197_040, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray for 125mL Vial/Bottles";

            // Slots form 10 columns of 4. Label n sits in column (n - 1) / 4 and row (n - 1) % 4,
            // with X = 2.6 + 2.1 × column. For example, n = 23 gives column 5 (X 13.1) and row 2
            // (Y 3.512).
            Add(new Position(Tray, "1", 2.6, -0.669));
            // The row Y values -0.669, 1.422, 3.512 and 5.602 are typed directly, giving gaps of
            // 2.091 and then 2.090 rather than one computed pitch.
            Add(new Position(Tray, "2", 2.6, 1.422));
            Add(new Position(Tray, "3", 2.6, 3.512));
            Add(new Position(Tray, "4", 2.6, 5.602));
            Add(new Position(Tray, "5", 4.7, -0.669));
            Add(new Position(Tray, "6", 4.7, 1.422));
            Add(new Position(Tray, "7", 4.7, 3.512));
            Add(new Position(Tray, "8", 4.7, 5.602));
            Add(new Position(Tray, "9", 6.8, -0.669));
            Add(new Position(Tray, "10", 6.8, 1.422));
            Add(new Position(Tray, "11", 6.8, 3.512));
            Add(new Position(Tray, "12", 6.8, 5.602));
            Add(new Position(Tray, "13", 8.9, -0.669));
            Add(new Position(Tray, "14", 8.9, 1.422));
            Add(new Position(Tray, "15", 8.9, 3.512));
            Add(new Position(Tray, "16", 8.9, 5.602));
            Add(new Position(Tray, "17", 11, -0.669));
            Add(new Position(Tray, "18", 11, 1.422));
            Add(new Position(Tray, "19", 11, 3.512));
            Add(new Position(Tray, "20", 11, 5.602));
            Add(new Position(Tray, "21", 13.1, -0.669));
            Add(new Position(Tray, "22", 13.1, 1.422));
            Add(new Position(Tray, "23", 13.1, 3.512));
            Add(new Position(Tray, "24", 13.1, 5.602));
            Add(new Position(Tray, "25", 15.2, -0.669));
            Add(new Position(Tray, "26", 15.2, 1.422));
            Add(new Position(Tray, "27", 15.2, 3.512));
            Add(new Position(Tray, "28", 15.2, 5.602));
            Add(new Position(Tray, "29", 17.3, -0.669));
            Add(new Position(Tray, "30", 17.3, 1.422));
            Add(new Position(Tray, "31", 17.3, 3.512));
            Add(new Position(Tray, "32", 17.3, 5.602));
            Add(new Position(Tray, "33", 19.4, -0.669));
            Add(new Position(Tray, "34", 19.4, 1.422));
            Add(new Position(Tray, "35", 19.4, 3.512));
            Add(new Position(Tray, "36", 19.4, 5.602));
            // The last column, at X 21.5 = 2.6 + 2.1 × 9, holds positions 37 to 40.
            Add(new Position(Tray, "37", 21.5, -0.669));
            Add(new Position(Tray, "38", 21.5, 1.422));
            Add(new Position(Tray, "39", 21.5, 3.512));
            Add(new Position(Tray, "40", 21.5, 5.602));
        }
    }
}
