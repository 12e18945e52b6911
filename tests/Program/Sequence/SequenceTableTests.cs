/*
 * Drives the sequence table through its left bar commands. Select replaces the table's
 * SelectedItems with the given rows, and Press then runs the named command on that selection. Rows
 * are held by reference and compared by position in the collection, so the tests check both the
 * rows that move and the ones that stay in place. A fresh table holds 100 blank rows.
 */
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Sequence.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Sequence
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>The SEQUENCE left bar edits the sequence table, which is saved and loaded back.</summary>
    public class SequenceTableTests
    {
        /// <summary>
        /// This is the default CTD3 method path; giving a row a method name queues that row.
        /// </summary>
        static readonly string Method = $"{Paths.Current.Methods}Default.CTD3";

        /// <summary>
        /// Clearing first matters, because otherwise SelectedItems would keep the rows picked for
        /// the previous command.
        /// </summary>
        static void Select(SequenceViewModel sequence, params SequenceItem[] rows)
        {
            sequence.SelectedItems.Clear();
            foreach (var row in rows)
                sequence.SelectedItems.Add(row);
        }

        [Fact]
        public void CopyFillSaveNewAndLoadTheSequence()
        {
            using (var test = new ProgramUnderTest())
            {
                var sequence = test.Screen<SequenceViewModel>(Views.Sequence);
                var rows = sequence.Collection;
                rows[0].Tray = TrayTypes.T;
                rows[0].Position = "15";
                rows[0].MethodName = Method;

                Select(sequence, rows[0]);
                test.Press("COPY");
                Select(sequence, rows[1], rows[2], rows[3]);
                test.Press("FILL & INC");

                // COPY takes row 0 (tray T, position 15) and FILL & INC writes it into rows 1 to
                // 3, raising the position each time and wrapping after T's last position, 16: T16,
                // T1, T2. Row 4 was not selected.
                Assert.Equal(new[] { "T15", "T16", "T1", "T2", "S" }, rows.Take(5).Select(r => r.PositionName));
                Assert.All(rows.Take(4), r => Assert.Equal(SequenceStatus.Queue, r.Status));
                Assert.Equal("Default.CTD3", rows[3].MethodAlias);

                // "Save Sequence" and "Load Sequence" ask for the file, then save to and load from its path.
                var path = $"{Paths.Current.Sequences}Test.7200.Seq";
                Assert.True(sequence.SaveToPath(path), sequence.FileErrorMessage);
                // New Sequence replaces the table with 100 blank rows.
                test.Press("New Sequence");
                Assert.Equal(100, sequence.Collection.Count);
                Assert.All(sequence.Collection, r => Assert.Equal(SequenceStatus.Blank, r.Status));

                Assert.True(sequence.LoadFromPath(path), sequence.FileErrorMessage);
                Assert.Equal(new[] { "T15", "T16", "T1", "T2", "S" }, sequence.Collection.Take(5).Select(r => r.PositionName));
                // Row 2 came from the fill, so the reloaded row keeps both its copied method and
                // its queued status.
                Assert.Equal(Method, sequence.Collection[2].MethodName);
                Assert.Equal(SequenceStatus.Queue, sequence.Collection[2].Status);
            }
        }

        [Fact]
        public void AdvancedCommandsAndCutPasteKeepRunRowsAndBlanksInPlace()
        {
            using (var test = new ProgramUnderTest())
            {
                var sequence = test.Screen<SequenceViewModel>(Views.Sequence);
                var rows = sequence.Collection;
                rows[0].MethodName = Method;
                rows[1].MethodName = Method;
                rows[1].Status = SequenceStatus.Completed;
                var (queued, completed, blank) = (rows[0], rows[1], rows[2]);

                // Insert puts a blank row above the first selected row, but never above a completed one.
                Select(sequence, completed);
                test.Press("Insert");
                Assert.Same(completed, rows[1]);
                Select(sequence, queued);
                test.Press("Insert");
                // With the queued row selected, the new blank row takes index 0 and the queued row
                // moves to index 1.
                Assert.Equal(SequenceStatus.Blank, rows[0].Status);
                Assert.Same(queued, rows[1]);

                // Delete takes blank and queued rows only.
                Select(sequence, rows[0], completed);
                test.Press("Delete");
                // Delete removes the inserted blank row and leaves the completed row in place, so
                // queued, completed and the original blank are back at indices 0 to 2.
                Assert.Equal(new[] { queued, completed, blank }, rows.Take(3));

                // Repeat marks rows that have run; Blank clears the method of any row; Queue
                // requeues a row with its method.
                Select(sequence, completed, blank);
                test.Press("Repeat");
                Assert.Equal(SequenceStatus.Repeat, completed.Status);
                Assert.Equal(SequenceStatus.Blank, blank.Status);
                Select(sequence, completed);
                test.Press("Queue");
                Assert.Equal(SequenceStatus.Queue, completed.Status);
                Assert.Equal(Method, completed.MethodName);
                test.Press("Blank");
                Assert.Equal(SequenceStatus.Blank, completed.Status);
                // Blank sets the method name to the empty string, not to null.
                Assert.Equal(string.Empty, completed.MethodName);

                // Cut takes the row out; Paste fills blank rows only.
                Select(sequence, queued);
                test.Press("CUT");
                // CUT removes the queued row, so every later row moves up by one.
                Assert.DoesNotContain(queued, rows);
                rows[3].MethodName = Method;
                rows[3].Position = "1";
                Select(sequence, rows[2], rows[3]);
                test.Press("PASTE");
                // rows[2], which was blank, takes the cut row's queued status and method, while
                // rows[3], which already had a method, keeps its position 1.
                Assert.Equal(SequenceStatus.Queue, rows[2].Status);
                Assert.Equal(Method, rows[2].MethodName);
                Assert.Equal("1", rows[3].Position);
            }
        }

        [Fact]
        public void ChoosingAnInletSetsItsTrayAndFillWrapsAtTheTrayLimit()
        {
            using (var test = new ProgramUnderTest(configuration =>
            {
                configuration.InletOneValue = InletTypes.E7016CA2;
                configuration.InletTwoValue = InletTypes.E7650;
                configuration.InletThreeValue = InletTypes.E7410;
                configuration.TrayA = TrayOptions.HS_LT900_006;
                configuration.TrayB = TrayOptions.HS_LT248_024;
            }))
            {
                var sequence = test.Screen<SequenceViewModel>(Views.Sequence);
                var rows = sequence.Collection;
                rows[0].Inlet = InletPositionTypes.One;
                rows[1].Inlet = InletPositionTypes.Two;
                rows[2].Inlet = InletPositionTypes.Three;
                rows[3].Inlet = InletPositionTypes.Four;
                // Inlets one to three take the tray of their configured sampler: T for the rotary,
                // A for the 7650 and P for the 7410. Inlet four, which has no sampler configured
                // here, gets S.
                Assert.Equal(new[] { TrayTypes.T, TrayTypes.A, TrayTypes.P, TrayTypes.S }, rows.Take(4).Select(r => r.Tray));

                // Each tray wraps after its last position: T 16, A and B the configured trays'
                // last (6 and 24), C and D 9, P 10; the oven keeps the copied position.
                foreach (var (tray, last) in new[] { (TrayTypes.T, 16), (TrayTypes.A, 6), (TrayTypes.B, 24), (TrayTypes.C, 9), (TrayTypes.D, 9), (TrayTypes.P, 10), (TrayTypes.O, 0) })
                {
                    // Each tray starts on a fresh table, so fills from earlier trays do not carry
                    // over.
                    test.Press("New Sequence");
                    rows = sequence.Collection;
                    rows[0].Tray = tray;
                    // Row 0 starts one position before the tray's last. For tray A, whose last is
                    // 6, position 5 is copied, row 1 gets 6 and row 2 wraps to 1.
                    rows[0].Position = (last - 1).ToString();
                    Select(sequence, rows[0]);
                    test.Press("COPY");
                    Select(sequence, rows[1], rows[2]);
                    test.Press("FILL & INC");
                    // The oven's last is 0, so it starts at -1 and both filled rows keep -1.
                    var expected = last == 0 ? new[] { "-1", "-1" } : new[] { last.ToString(), "1" };
                    Assert.Equal(expected, new[] { rows[1].Position, rows[2].Position });
                    Assert.All(rows.Skip(1).Take(2), r => Assert.Equal(tray, r.Tray));
                }
            }
        }

        [Fact]
        public void ARowsMethodQueuesItAndAMillionaireMethodSetsItsInletAndVolumes()
        {
            using (var test = new ProgramUnderTest())
            {
                var row = test.Screen<SequenceViewModel>(Views.Sequence).Collection[0];
                row.Inlet = InletPositionTypes.Two;
                row.SampleVolume = 400;

                row.MethodName = $"{Paths.Current.Methods}Default.MIL3";

                Assert.Equal(SequenceStatus.Queue, row.Status);
                Assert.Equal(InletPositionTypes.One, row.Inlet);
                // The 400 set earlier is replaced by 0.1, so the method's volume wins over the
                // row's own.
                Assert.Equal(0.1, row.SampleVolume);
                Assert.Equal("MIL3", row.RunType);

                row.MethodName = string.Empty;

                // Clearing the method name returns the row to Blank.
                Assert.Equal(SequenceStatus.Blank, row.Status);
            }
        }
    }
}
