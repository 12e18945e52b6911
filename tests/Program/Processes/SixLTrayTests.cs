/*
 * Runs Verify 6L Tray with inlet one set to a 7650 and tray A set to the six-litre tray. In test
 * mode the check completes; without communicating instruments it is refused for each missing
 * precondition in turn and never moves the trap valve.
 */
using System.Threading;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class SixLTrayTests
    {
        /// <summary>
        /// Passed to RunningProgram as its configuration step, this sets inlet one and tray A
        /// before the test presses anything.
        /// </summary>
        static void SixLTray(Brivabex.Modules.Configuration.ViewModels.ConfigurationViewModel configuration)
        {
            configuration.InletOneValue = InletTypes.E7650;
            configuration.TrayA = TrayOptions.HS_LT900_006;
        }

        [Fact]
        public void VerifySixLTraySetsTheValvesForTheTray()
        {
            using (var program = new RunningProgram(E7200Types.Is7200WithLoop, SixLTray))
            {
                var verify = program.Press("Verify 6L Tray");

                Assert.True(program.WaitForStatus("SixLTrayProcess: Moving Trap Valve to M1-M2 Position"));
                Assert.True(program.WaitForStatus("SixLTrayProcess: Starting 6L Test"));
                Assert.True(SpinWait.SpinUntil(() => !verify.IsBusy, Waits.UpperBound));
                // One of the published statuses must be exactly the bare prefix, with nothing
                // after it.
                Assert.Contains("SixLTrayProcess: ", program.Statuses);
            }
        }

        [Fact]
        public void VerifySixLTrayIsRefusedWithoutTheInstrumentsOrTheTray()
        {
            using (var program = new RunningProgram(E7200Types.Is7200WithLoop, SixLTray, isTestMode: false))
            {
                Verify(program, ErrorDictionary.GetErrorMessage(4));

                // After one poll the 7200's boards count as communicating; the 7650's were never
                // polled. Once the refusal is shown the 7200's boards miss two more polls, so the
                // Idle that follows does not drive the absent rotary valves.
                program.Poll(4, 5, 6);
                // The handler stays subscribed, so any later status that ends in message 5 repeats
                // these polls as well.
                program.StatusPublished += s => { if (s.EndsWith(ErrorDictionary.GetErrorMessage(5))) program.Poll(4, 5, 6, 4, 5, 6); };
                Verify(program, ErrorDictionary.GetErrorMessage(5));

                var configuration = (Brivabex.Modules.Configuration.ViewModels.ConfigurationViewModel)program.OwnerOf("Save Configuration");
                configuration.TrayA = TrayOptions.HS_LT115_086;
                // A tray other than the six-litre one gives the Invalid Trays refusal.
                Verify(program, "Invalid Trays");
                // None of the three refusals gets as far as the step that moves the trap valve.
                Assert.DoesNotContain(program.Statuses, s => s.StartsWith("SixLTrayProcess: Moving Trap Valve"));
            }
        }

        static void Verify(RunningProgram program, string refusal)
        {
            var verify = program.Press("Verify 6L Tray");
            Assert.True(program.WaitForStatus("SixLTrayProcess: " + refusal));
            Assert.True(SpinWait.SpinUntil(() => !verify.IsBusy, Waits.UpperBound));
        }
    }
}
