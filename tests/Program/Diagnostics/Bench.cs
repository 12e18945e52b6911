using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.MVVM.Commands;
using Belrador.SL2.Controllers;
using Belrador.SL2.Lib;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Diagnostics.ViewModels;
using Brivabex.Modules.Display.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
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

        /// <summary>
        /// With a configure action, the configuration file is written first, as the user would have
        /// saved it before this start.
        /// </summary>
        public Bench(bool isTestMode = true, Action<ConfigurationViewModel> configure = null)
        {
            if (configure != null)
            {
                Paths.Current.CreateDirectories();
                var configuration = new ConfigurationViewModel(new EventAggregator());
                configuration.LoadDefaultFile();
                configure(configuration);
                Assert.True(configuration.SaveToPath($"{Paths.Current.Configuration}Default.7200.Config"));
            }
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
            LeftNavBarItemBase item = null;
            // Items follow the configuration through hide behaviours, which may settle a moment later.
            SpinWait.SpinUntil(() =>
            {
                var items = Program.LeftNavBarViewModel.Collection.Where(q => q.IsVisible).ToList();
                items.AddRange(items.OfType<LeftNavBarItemContainer>().SelectMany(c => c.Collection).ToList());
                item = items.SingleOrDefault(q => q.HeaderLine1 == line1 && (line2 == null || q.HeaderLine2 == line2));
                return item != null;
            }, Waits.UpperBound);
            return item ?? throw new InvalidOperationException($"{topButton} shows no {line1} {line2}");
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

        /// <summary>Presses a VIEW diagnostics toggle and waits for its panel to show.</summary>
        public T ShowDiagnostics<T>(string toggle, Func<MasterDiagnosticsViewModel, T> panel) where T : LeftNavViewToggleViewModelBase
        {
            var viewModel = panel(Screen<MasterDisplayViewModel>(Brivabex.Infrastructure.Enums.Views.Display).DisplayViewModel.MasterDiagnosticsViewModel);
            Select("VIEW", toggle);
            Assert.True(SpinWait.SpinUntil(() => viewModel.IsVisible, Waits.UpperBound));
            return viewModel;
        }

        public static void Run(BelradorCommand command, object parameter = null)
        {
            command.Execute(parameter);
            Assert.True(SpinWait.SpinUntil(() => !command.IsBusy, Waits.UpperBound));
        }

        ProcessUnicard Board(byte number)
        {
            var towers = Instrument.RotaryAutoSamplers;
            foreach (var tower in new UnicardController[] { towers.Inlet1, towers.Inlet2, towers.Inlet3 })
                if (tower.BoardNumber == number)
                    return (ProcessUnicard)typeof(UnicardController).GetField("_ProcessUnicard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tower);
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
                Assert.True(SpinWait.SpinUntil(() => !Belrador.Common.Modules.Process.ProcessGroupIsBusyEnforcer.GetIsGroupBusy("Default"), Waits.UpperBound));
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
