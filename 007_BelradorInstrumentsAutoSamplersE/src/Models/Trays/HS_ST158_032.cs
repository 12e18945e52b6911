/*
 * Builds a 32-position staggered tray with eight X columns 1.315 apart. The columns alternate
 * between four Y positions and three Y positions set half a pitch between them. Positions.GetTray
 * creates one of these when this option is chosen and clones each point under an A or B prefix.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST158_032 : TrayBase
    {
        /// <summary>
        /// The false flag leaves IsGlassTray off, and the (0, 8.751) offset is added only to slot B
        /// copies.
        /// </summary>
        public HS_ST158_032()
            : base(TrayOptions.HS_ST158_032, new Point(0, 8.751), false)
        {
            Description = "Short Tray for 100/200mL Canisters";
            // Example: in slot B this becomes B1 at (2.720, 8.123); in slot A it stays at (2.720,
            // -0.628) as A1.
            Add(new Position(Tray, "1", 2.720, -0.628));
            Add(new Position(Tray, "2", 2.720, 1.507));
            Add(new Position(Tray, "3", 2.720, 3.642));
            Add(new Position(Tray, "4", 2.720, 5.777));
            // 0.439 sits 1.067 above -0.628, half of the 2.135 pitch, so this column interleaves
            // with its neighbours.
            Add(new Position(Tray, "5", 4.035, 0.439));
            Add(new Position(Tray, "6", 4.035, 2.574));
            Add(new Position(Tray, "7", 4.035, 4.709));
            Add(new Position(Tray, "8", 5.350, -0.628));
            Add(new Position(Tray, "9", 5.350, 1.507));
            Add(new Position(Tray, "10", 5.350, 3.642));
            Add(new Position(Tray, "11", 5.350, 5.777));
            Add(new Position(Tray, "12", 6.665, 0.439));
            Add(new Position(Tray, "13", 6.665, 2.574));
            Add(new Position(Tray, "14", 6.665, 4.709));
            Add(new Position(Tray, "15", 7.980, -0.628));
            Add(new Position(Tray, "16", 7.980, 1.507));
            Add(new Position(Tray, "17", 7.980, 3.642));
            Add(new Position(Tray, "18", 7.980, 5.777));
            Add(new Position(Tray, "19", 9.295, 0.439));
            Add(new Position(Tray, "20", 9.295, 2.574));
            Add(new Position(Tray, "21", 9.295, 4.709));
            Add(new Position(Tray, "22", 10.610, -0.628));
            Add(new Position(Tray, "23", 10.610, 1.507));
            Add(new Position(Tray, "24", 10.610, 3.642));
            Add(new Position(Tray, "25", 10.610, 5.777));
            Add(new Position(Tray, "26", 11.925, 0.439));
            Add(new Position(Tray, "27", 11.925, 2.574));
            Add(new Position(Tray, "28", 11.925, 4.709));
            Add(new Position(Tray, "29", 13.240, -0.628));
            Add(new Position(Tray, "30", 13.240, 1.507));
            Add(new Position(Tray, "31", 13.240, 3.642));
            Add(new Position(Tray, "32", 13.240, 5.777));
        }
    }
}
