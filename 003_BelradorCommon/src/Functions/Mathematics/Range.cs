/*
 * Double-valued Range, forwarding both constructors to Range<T>.
 */
namespace Belrador.Common.Functions.Mathematics
{
    public class Range : Range<double>
    {
        public Range()
        {
        }

        public Range(double min, double max) : base(min, max)
        {
        }
    }
}
