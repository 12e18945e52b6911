/*
 * Defines a 50-position staggered layout with a true flag to TrayBase. Its coordinates equal those
 * of HS_ST115_050 line for line, and the two are set apart by their tray option and flag. Its
 * Description text is the same as that of HS_LT119_086.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST119_050 : TrayBase
    {
        public HS_ST119_050() : base(TrayOptions.HS_ST119_050, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray 20/40/60 mL Vials";

            // Labels run up each column in Y, five slots from -0.629 to 5.803 at a 1.608 pitch,
            // before the X value advances.
            Add(new Position(Tray, "1", 2.315, -0.629));
            Add(new Position(Tray, "2", 2.315, 0.979));
            Add(new Position(Tray, "3", 2.315, 2.587));
            Add(new Position(Tray, "4", 2.315, 4.195));
            Add(new Position(Tray, "5", 2.315, 5.803));
            // Positions 6 to 9 start at 0.175 = -0.629 + 0.804, half a pitch along Y. This gives
            // the staggered pattern of alternating five- and four-slot columns.
            Add(new Position(Tray, "6", 3.384, 0.175));
            Add(new Position(Tray, "7", 3.384, 1.783));
            Add(new Position(Tray, "8", 3.384, 3.391));
            Add(new Position(Tray, "9", 3.384, 4.999));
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
            Add(new Position(Tray, "24", 7.88, 0.175));
            Add(new Position(Tray, "25", 7.88, 1.783));
            Add(new Position(Tray, "26", 7.88, 3.391));
            Add(new Position(Tray, "27", 7.88, 4.999));
            // Columns mostly step 1.124 in X, so 7.88 + 1.124 = 9.004 here.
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
            // X 13.5 is the last column, giving 6 × 5 + 5 × 4 = 50 positions. Adding or removing a
            // line changes that count.
            Add(new Position(Tray, "46", 13.5, -0.629));
            Add(new Position(Tray, "47", 13.5, 0.979));
            Add(new Position(Tray, "48", 13.5, 2.587));
            Add(new Position(Tray, "49", 13.5, 4.195));
            Add(new Position(Tray, "50", 13.5, 5.803));
        }
    }
}
