/*
 * Times code while debugging: Start makes one shared stopwatch and logs its ticks, and WriteTicks
 * or WriteMS log the elapsed time, doing nothing before Start is called.
 */
using System.Diagnostics;

namespace Belrador.SL2
{
    public static class MyStopWatch
    {
        private static Stopwatch _Stp;

        public static void Start()
        {
            _Stp = Stopwatch.StartNew();
            Debug.WriteLine(_Stp.ElapsedTicks.ToString());

        }

        public static void WriteTicks()
        {
            if(_Stp != null)
                Debug.WriteLine(_Stp.ElapsedTicks.ToString());            
        }

        public static void WriteMS()
        {
            if (_Stp != null)
                Debug.WriteLine(_Stp.ElapsedMilliseconds.ToString());
        }

    }
}
