/*
 * Builds a 24-position rectangular tray of six X columns 2.1 apart, each with four Y positions
 * about 2.09 apart. Numbering runs down each column before moving to the next X. The tray is
 * flagged as glass, and Positions adds the (0, 8.751) offset only when cloning it into slot B.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST197_024 : TrayBase
    {
        public HS_ST197_024()
            : base(TrayOptions.HS_ST197_024, new Point(0, 8.751), true)
        {
            Description = "Short Tray for 125mL Vial/Bottles";
            // Position n lies in zero-based column (n-1)/4 and row (n-1)%4. Example: position 10
            // gives column 2 at X 6.800 and row 1 at Y 1.422.
            Add(new Position(Tray, "1", 2.600, -0.669));
            Add(new Position(Tray, "2", 2.600, 1.422));
            Add(new Position(Tray, "3", 2.600, 3.512));
            Add(new Position(Tray, "4", 2.600, 5.602));
            Add(new Position(Tray, "5", 4.700, -0.669));
            Add(new Position(Tray, "6", 4.700, 1.422));
            Add(new Position(Tray, "7", 4.700, 3.512));
            Add(new Position(Tray, "8", 4.700, 5.602));
            Add(new Position(Tray, "9", 6.800, -0.669));
            Add(new Position(Tray, "10", 6.800, 1.422));
            Add(new Position(Tray, "11", 6.800, 3.512));
            Add(new Position(Tray, "12", 6.800, 5.602));
            Add(new Position(Tray, "13", 8.900, -0.669));
            Add(new Position(Tray, "14", 8.900, 1.422));
            Add(new Position(Tray, "15", 8.900, 3.512));
            Add(new Position(Tray, "16", 8.900, 5.602));
            Add(new Position(Tray, "17", 11.000, -0.669));
            Add(new Position(Tray, "18", 11.000, 1.422));
            Add(new Position(Tray, "19", 11.000, 3.512));
            Add(new Position(Tray, "20", 11.000, 5.602));
            Add(new Position(Tray, "21", 13.100, -0.669));
            Add(new Position(Tray, "22", 13.100, 1.422));
            Add(new Position(Tray, "23", 13.100, 3.512));
            Add(new Position(Tray, "24", 13.100, 5.602));
        }
    }
}
