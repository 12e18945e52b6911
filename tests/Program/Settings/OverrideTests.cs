/*
 * Checks the override settings that pin a board's COM port. An override port saved for board 4
 * takes effect only at the next start, and only when the master override is on. Unicard4Port reads
 * the port of board 4 from the running 7200. With no hub attached every port found is 0, so a
 * nonzero port can only come from the override.
 */
using System.Linq;
using Brivabex.Modules.Override.ViewModels;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    using AppSettings = Brivabex.Properties.Settings;

    public class OverrideTests
    {
        static byte Unicard4Port(InstrumentViewModel program) =>
            Boards(InstrumentOf(program).Instrument7200).Single(b => b.BoardNumber == 4).Comport;

        [Fact]
        public void SavedOverridePortIsTheBoardsPortAtTheNextStart()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                var program = new InstrumentViewModel();
                try
                {
                    var screen = Open<TabOverrideViewModel>(program, "SETTINGS", "OVERRIDE").OverrideViewModel;
                    // Both the master switch and the 7200 switch are set; the second test shows
                    // the 7200 switch alone is ignored.
                    screen.IsMasterOverride = true;
                    screen.IsOverride7200 = true;
                    screen.Unicard4Comport = 41;
                    // Saving does not move a board that is already built.
                    Press(program, "Save Override");
                    // No hub: every port found is 0.
                    Assert.Equal(0, Unicard4Port(program));
                }
                finally
                {
                    program.OnClosing();
                }

                // A board on a port counts as communicating for its first polls, so the start
                // runs Idle; test mode spares it the moves of valves no drive answers for.
                AppSettings.Default.IsTestMode = true;
                var next = new InstrumentViewModel();
                try
                {
                    // 41 is the port saved above, applied as the board is built.
                    Assert.Equal(41, Unicard4Port(next));
                }
                finally
                {
                    // Test mode is switched off before anything else in the finally, so it does
                    // not carry into other tests through the shared AppSettings.Default.
                    AppSettings.Default.IsTestMode = false;
                    StopPolling(InstrumentOf(next).Instrument7200);
                    next.OnClosing();
                }
            }
        }

        [Fact]
        public void OverridePortsOfThe7200NeedTheMasterOverride()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                // The override file is written directly, with the master override left as loaded.
                var settings = new OverrideViewModel();
                settings.LoadDefaultFile();
                settings.IsOverride7200 = true;
                settings.Unicard4Comport = 41;
                Assert.True(settings.SaveToDefaultFile());

                var program = new InstrumentViewModel();
                try
                {
                    // Without the master override the port stays at the 0 that the hub search
                    // gives.
                    Assert.Equal(0, Unicard4Port(program));
                }
                finally
                {
                    program.OnClosing();
                }
            }
        }
    }
}
