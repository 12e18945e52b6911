namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    /// <summary>
    /// A tray position's coordinates in inches, saved as its X and Y. It keeps the tray models free
    /// of WPF, so that positions can be taught, saved and loaded where no WPF runtime is installed.
    /// </summary>
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public void Offset(double offsetX, double offsetY)
        {
            X += offsetX;
            Y += offsetY;
        }
    }
}
