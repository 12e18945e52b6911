/*
 * Runs the program with isTestMode false, so the 7200 is not communicating. It checks that Idle,
 * Morning System Condition and CTS Safety Mode each finish without doing their work.
 */
using System.Linq;
using System.Threading;
using Belrador.Common.Globalization.Dictionaries;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class CommunicationGuardTests
    {
        [Fact]
        public void IdleMorningConditionAndSafetyModeDoNothingWhileThe7200IsNotCommunicating()
        {
            using (var program = new RunningProgram(E7200Types.Is7200Cts, isTestMode: false))
            {
                var idle = program.Press("Idle");
                Assert.True(SpinWait.SpinUntil(() => !idle.IsBusy, Waits.UpperBound));

                var morning = program.Press("Morning System Condition");
                // Of the three processes, only the morning one is expected to publish a refusal,
                // error message 2, before it stops.
                Assert.True(program.WaitForStatus("MorningSystemProcess: " + ErrorDictionary.GetErrorMessage(2)));
                Assert.True(SpinWait.SpinUntil(() => !morning.IsBusy, Waits.UpperBound));

                var safety = program.Press("CTS Safety Mode");
                Assert.True(SpinWait.SpinUntil(() => !safety.IsBusy, Waits.UpperBound));

                // These prefixes belong to the statuses each process publishes once it starts its
                // real steps, so their absence shows that none of the three ran.
                Assert.DoesNotContain(program.Statuses, s => s.StartsWith("IdleSetpointsProcess: I"));
                Assert.DoesNotContain(program.Statuses, s => s.StartsWith("MorningSystemProcess: Morning"));
                Assert.DoesNotContain(program.Statuses, s => s.StartsWith("SafetyProcess: Setting"));
            }
        }
    }
}
