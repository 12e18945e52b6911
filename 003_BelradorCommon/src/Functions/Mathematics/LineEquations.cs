using System.Windows.Media.Media3D;
using System;

namespace Belrador.Common.Functions.Mathematics
{
    public static class LineEquations
    {
        private const float APPROX_ZERO = 0.00001f;

        /// <summary>
        /// Indicates whether the line is vertical.
        /// </summary>
        public static bool IsVertical(Point3D start, Point3D end)
        {
            // Compares only X against a tolerance, so a segment counts as vertical when its X
            // change is under 0.00001, whatever Y and Z do.
            return Math.Abs(end.X - start.X) < APPROX_ZERO;
        }

        /// <summary>
        /// Indicates whether the line is vertical.
        /// </summary>
        public static bool IsVertical(Line3D line)
        {
            return IsVertical(line.Start, line.End);
        }
    }
}
