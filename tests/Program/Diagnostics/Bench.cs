using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.MVVM.Commands;
using Belrador.SL2.Controllers;
using Belrador.SL2.Lib;
using Brivabex.Models.Instruments;
using Brivabex.ViewModels.Instruments;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    /// <summary>
    /// The program started in its own directory, with no instrument attached (every port 0) and,
    /// by default, the program's own test mode on. It presses the bars as a user does, and stands
    /// in for the boards: it hands a board the 32-byte frame the board would send and reads back
    /// the 16-byte frame the program would write to it.
    /// </summary>
    internal sealed class Bench : IDisposable
    {
        readonly TestDirectory _Directory = new TestDirectory();

        public Bench(bool isTestMode = true)
        {
            Brivabex.Properties.Settings.Default.IsTestMode = isTestMode;
            Program = new InstrumentViewModel();
        }

        public InstrumentViewModel Program { get; }

        public Instrument Instrument => (Instrument)typeof(InstrumentViewModel).GetField("_Instrument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program);

        public T Screen<T>(Brivabex.Infrastructure.Enums.Views view) => (T)Program.TabControlViewModel.GetTabItem(view).ViewModel;

        /// <summary>
        /// Selects the top button, then finds the left bar item by its header lines, inside a
        /// container when it is one of its children.
        /// </summary>
        public LeftNavBarItemBase Item(string topButton, string line1, string line2 = null)
        {
            Program.TopNavBarViewModel.Collection.Single(b => b.HeaderLine1 == topButton).IsSelected = true;
            var items = Program.LeftNavBarViewModel.Collection.Where(q => q.IsVisible).ToList();
            items.AddRange(items.OfType<LeftNavBarItemContainer>().SelectMany(c => c.Collection).ToList());
            return items.Single(q => q.HeaderLine1 == line1 && (line2 == null || q.HeaderLine2 == line2));
        }

        /// <summary>Presses a command item; a process's start command stays busy while it runs.</summary>
        public BelradorCommand Press(string topButton, string line1, string line2 = null)
        {
            var item = (LeftNavCommandBase)Item(topButton, line1, line2);
            item.Command.Execute(item.CommandParameter);
            return (BelradorCommand)item.Command;
        }

        /// <summary>Selects (or clears) a view toggle or navigation button.</summary>
        public void Select(string topButton, string line1, bool isSelected = true)
        {
            ((LeftNavButtonBase<Brivabex.Infrastructure.Enums.Views>)Item(topButton, line1)).IsSelected = isSelected;
        }

        public static void Run(BelradorCommand command, object parameter = null)
        {
            command.Execute(parameter);
            Assert.True(SpinWait.SpinUntil(() => !command.IsBusy, 5000));
        }

        ProcessUnicard Board(byte number)
        {
            foreach (var controller in new MultiUnicardController[] { Instrument.Instrument7200, Instrument.Instrument7650 })
            {
                var boards = (IDictionary)typeof(MultiUnicardController).GetField("_Unicards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
                if (boards.Contains(number))
                    return (ProcessUnicard)typeof(UnicardController).GetField("_ProcessUnicard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boards[number]);
            }
            throw new ArgumentException($"No board {number}");
        }

        /// <summary>
        /// Board input: byte pairs (low, high) at their offsets, e.g. 28 for pressure sensor 1.
        /// Gives back the output frame the program builds in answer.
        /// </summary>
        public byte[] Feed(byte board, params (int Offset, int Raw)[] words)
        {
            var frame = new byte[32];
            frame[0] = board;
            foreach (var (offset, raw) in words)
            {
                frame[offset] = (byte)(raw & 0xFF);
                frame[offset + 1] = (byte)(raw >> 8);
            }
            Board(board).Process(frame, true);
            return (byte[])Board(board).GetOutput().Clone();
        }

        public void Dispose()
        {
            try
            {
                // The program's processes share one busy group across programs: none may outlive its test.
                Assert.True(SpinWait.SpinUntil(() => !Belrador.Common.Modules.Process.ProcessGroupIsBusyEnforcer.GetIsGroupBusy("Default"), 5000));
                Program.OnClosing();
            }
            finally
            {
                Brivabex.Properties.Settings.Default.IsTestMode = false;
                _Directory.Dispose();
            }
        }
    }
}
