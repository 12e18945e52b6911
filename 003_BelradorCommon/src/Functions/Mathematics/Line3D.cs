/*
 * Immutable pair of 3D points marking a line's start and end.
 */
namespace Belrador.Common.Functions.Mathematics
{
    public struct Line3D
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct so the property setters below may run.
        /// </summary>
        public Line3D(System.Windows.Media.Media3D.Point3D start, System.Windows.Media.Media3D.Point3D end)
            : this()
        {
            Start = start;
            End = end;
        }

        public System.Windows.Media.Media3D.Point3D Start { get; private set; }

        public System.Windows.Media.Media3D.Point3D End { get; private set; }
    }
}
