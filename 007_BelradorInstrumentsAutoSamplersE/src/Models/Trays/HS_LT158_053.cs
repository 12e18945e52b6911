/*
 * Defines a 53-position staggered layout by passing a tray option, a point and a false flag to
 * TrayBase. Each labelled slot is then added in the constructor with fixed X/Y values.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT158_053 : TrayBase
    {
        /// <summary>
        /// The third argument is false here; its effect is decided in TrayBase.
        /// </summary>
        public HS_LT158_053() : base(TrayOptions.HS_LT158_053, new Point(0.0, 8.751), false)
        {
            Description = "Long Tray for 100/200mL Canisters";

            // Four-position columns use Y -0.628, 1.507, 3.642 and 5.777, a pitch of 2.135. Labels
            // run through each column in rising Y before moving to the next X.
            Add(new Position(Tray, "1", 2.72, -0.628));
            Add(new Position(Tray, "2", 2.72, 1.507));
            Add(new Position(Tray, "3", 2.72, 3.642));
            Add(new Position(Tray, "4", 2.72, 5.777));
            // Three-position columns start at 0.439, about half a pitch (1.0675) past -0.628, so
            // they nest between the neighbouring columns' rows. X advances 1.315 per column, here
            // from 2.72 to 4.035.
            Add(new Position(Tray, "5", 4.035, 0.439));
            Add(new Position(Tray, "6", 4.035, 2.574));
            Add(new Position(Tray, "7", 4.035, 4.709));
            Add(new Position(Tray, "8", 5.35, -0.628));
            Add(new Position(Tray, "9", 5.35, 1.507));
            Add(new Position(Tray, "10", 5.35, 3.642));
            Add(new Position(Tray, "11", 5.35, 5.777));
            Add(new Position(Tray, "12", 6.665, 0.439));
            Add(new Position(Tray, "13", 6.665, 2.574));
            Add(new Position(Tray, "14", 6.665, 4.709));
            Add(new Position(Tray, "15", 7.98, -0.628));
            Add(new Position(Tray, "16", 7.98, 1.507));
            Add(new Position(Tray, "17", 7.98, 3.642));
            Add(new Position(Tray, "18", 7.98, 5.777));
            Add(new Position(Tray, "19", 9.295, 0.439));
            Add(new Position(Tray, "20", 9.295, 2.574));
            Add(new Position(Tray, "21", 9.295, 4.709));
            Add(new Position(Tray, "22", 10.61, -0.628));
            Add(new Position(Tray, "23", 10.61, 1.507));
            Add(new Position(Tray, "24", 10.61, 3.642));
            Add(new Position(Tray, "25", 10.61, 5.777));
            Add(new Position(Tray, "26", 11.925, 0.439));
            Add(new Position(Tray, "27", 11.925, 2.574));
            Add(new Position(Tray, "28", 11.925, 4.709));
            // Column X values follow 2.72 + 1.315 × k. For example, k = 8 gives 13.24 for
            // positions 29 to 32.
            Add(new Position(Tray, "29", 13.24, -0.628));
            Add(new Position(Tray, "30", 13.24, 1.507));
            Add(new Position(Tray, "31", 13.24, 3.642));
            Add(new Position(Tray, "32", 13.24, 5.777));
            Add(new Position(Tray, "33", 14.555, 0.439));
            Add(new Position(Tray, "34", 14.555, 2.574));
            Add(new Position(Tray, "35", 14.555, 4.709));
            Add(new Position(Tray, "36", 15.87, -0.628));
            Add(new Position(Tray, "37", 15.87, 1.507));
            Add(new Position(Tray, "38", 15.87, 3.642));
            Add(new Position(Tray, "39", 15.87, 5.777));
            Add(new Position(Tray, "40", 17.185, 0.439));
            Add(new Position(Tray, "41", 17.185, 2.574));
            Add(new Position(Tray, "42", 17.185, 4.709));
            Add(new Position(Tray, "43", 18.5, -0.628));
            Add(new Position(Tray, "44", 18.5, 1.507));
            Add(new Position(Tray, "45", 18.5, 3.642));
            Add(new Position(Tray, "46", 18.5, 5.777));
            Add(new Position(Tray, "47", 19.815, 0.439));
            Add(new Position(Tray, "48", 19.815, 2.574));
            Add(new Position(Tray, "49", 19.815, 4.709));
            // The fifteenth column closes the tray. Eight four-position and seven three-position
            // columns give 32 + 21 = 53 positions.
            Add(new Position(Tray, "50", 21.13, -0.628));
            Add(new Position(Tray, "51", 21.13, 1.507));
            Add(new Position(Tray, "52", 21.13, 3.642));
            Add(new Position(Tray, "53", 21.13, 5.777));
        }
    }
}
