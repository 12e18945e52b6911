/*
 * Drives a whole InstrumentViewModel with no instrument attached and checks what its status view
 * reports. It covers the communicating flag as polls go unanswered, the system pressure taken from
 * a frame that board 4 receives, and the process time that Idle restarts. Values the program sets
 * off the test thread are awaited with SpinWait.SpinUntil, bounded by the shared Wait limit. The
 * finally block closes the program even when an assertion fails.
 */
using System;
using System.Linq;
using System.Threading;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    public class ApplicationStatusTests
    {
        [Fact]
        public void StatusShowsTheBoardsLinkTheSystemPressureAndTheProcessTime()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                var program = new InstrumentViewModel();
                try
                {
                    var status = program.ApplicationStatusViewModel;
                    var instrument = InstrumentOf(program).Instrument7200;
                    // No poll has run yet, so the flag starts false.
                    Assert.False(status.IsCommunicating);

                    // A board counts as communicating until more polls than its threshold (2)
                    // go unanswered.
                    Poll(instrument);
                    Assert.True(status.IsCommunicating);
                    Poll(instrument);
                    Poll(instrument);
                    Assert.False(status.IsCommunicating);

                    // Board 4's pressure sensor 1 (the system sensor, 50 psia range) reads 16000.
                    var frame = new byte[32];
                    frame[0] = 4;
                    frame[28] = 0x80;
                    frame[29] = 0x3E;
                    // The frame goes to the 7200 board whose BoardNumber is 4, the board that
                    // holds the system sensor.
                    Receive(Boards(instrument).Single(b => b.BoardNumber == 4), frame);
                    Assert.True(SpinWait.SpinUntil(() => status.PressureSensors.System.Value == 12.4512, Wait));

                    // The Idle run at the start began the process time; running Idle again
                    // restarts it.
                    Assert.True(SpinWait.SpinUntil(() => status.ProcessTime != null && TimeSpan.Parse(status.ProcessTime) >= TimeSpan.FromSeconds(1), Wait));
                    // VIEW is selected before Idle is pressed, as in the temperatures test.
                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "VIEW").IsSelected = true;
                    var restarted = false;
                    // The handler is attached before Idle is pressed, so a reset to zero is seen
                    // even if the time has moved on by the next check; the |= keeps the flag set
                    // once it is seen.
                    status.PropertyChanged += (s, e) => restarted |= e.PropertyName == nameof(status.ProcessTime) && status.ProcessTime == TimeSpan.Zero.ToString();
                    Press(program, "Idle");
                    Assert.True(SpinWait.SpinUntil(() => restarted, Wait));
                    // After the restart the step time has to come back in line with the elapsed
                    // time.
                    Assert.True(SpinWait.SpinUntil(() => status.StepTime == status.Elapsed, Wait));
                }
                finally
                {
                    program.OnClosing();
                }
            }
        }
    }
}
