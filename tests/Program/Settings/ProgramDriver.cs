using System;
using System.Collections.Generic;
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
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.Program.Settings
{
    /// <summary>
    /// Works the started program as its user does: the top and left bars' buttons by their text,
    /// the screen a page opens, and the instrument's boards behind them.
    /// </summary>
    static class ProgramDriver
    {
        internal const int Wait = Waits.UpperBound;

        /// <summary>
        /// Saves the configuration a start then reads, as the configuration screen saves it.
        /// </summary>
        internal static void Configure(Action<ConfigurationViewModel> set)
        {
            Paths.Current.CreateDirectories();
            var configuration = new ConfigurationViewModel(new EventAggregator());
            configuration.LoadDefaultFile();
            set(configuration);
            Assert.True(configuration.SaveToDefaultFile());
        }

        static IEnumerable<LeftNavBarItemBase> WithChildren(IEnumerable<LeftNavBarItemBase> items) =>
            items.SelectMany(i => new[] { i }.Concat(WithChildren((i as LeftNavBarItemContainer)?.Collection ?? new List<LeftNavBarItemBase>())));

        /// <summary>
        /// The visible left-bar item with this text. What shows follows the configuration the
        /// bars hear of on the thread pool.
        /// </summary>
        internal static LeftNavBarItemBase Item(InstrumentViewModel program, string header)
        {
            Func<IEnumerable<LeftNavBarItemBase>> shown = () => WithChildren(program.LeftNavBarViewModel.Collection).Where(i => i.IsVisible && i.HeaderLine1 == header);
            Assert.True(SpinWait.SpinUntil(() => shown().Any(), Wait), header);
            return shown().Single();
        }

        /// <summary>
        /// Presses a top button, then the left-bar page under it, and gives the screen it shows.
        /// </summary>
        internal static T Open<T>(InstrumentViewModel program, string topButton, string page)
        {
            program.TopNavBarViewModel.Collection.Single(b => b.HeaderLine1 == topButton).IsSelected = true;
            ((LeftNavButtonBase<Infrastructure.Enums.Views>)Item(program, page)).IsSelected = true;
            return Assert.IsType<T>(program.TabControlViewModel.Collection.Single(t => t.IsSelected).ViewModel);
        }

        /// <summary>
        /// Presses a left-bar command that the user can press and waits for it to end.
        /// </summary>
        internal static void Press(InstrumentViewModel program, string header)
        {
            var item = (LeftNavCommandBase)Item(program, header);
            Assert.True(item.Command.CanExecute(item.CommandParameter));
            item.Command.Execute(item.CommandParameter);
            if (item.Command is BelradorCommand command)
                Assert.True(SpinWait.SpinUntil(() => !command.IsBusy, Wait));
        }

        internal static void Run(BelradorCommand command)
        {
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => !command.IsBusy, Wait));
        }

        internal static Instrument InstrumentOf(InstrumentViewModel program) =>
            (Instrument)typeof(InstrumentViewModel).GetField("_Instrument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);

        internal static IEnumerable<UnicardController> Boards(MultiUnicardController instrument) =>
            ((Dictionary<byte, UnicardController>)typeof(MultiUnicardController).GetField("_Unicards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instrument)).Values;

        /// <summary>
        /// Hands a board the 32-byte frame it would have sent.
        /// </summary>
        internal static void Receive(UnicardController board, byte[] frame) =>
            ((ProcessUnicard)typeof(UnicardController).GetField("_ProcessUnicard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board)).Process(frame, true);

        /// <summary>
        /// Stops the poll that a board on a port starts, and waits for the last one to end.
        /// </summary>
        internal static void StopPolling(MultiUnicardController instrument)
        {
            var timer = (Timer)typeof(MultiUnicardController).GetField("_Tmr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instrument);
            using (var ended = new ManualResetEvent(false))
                if (timer != null && timer.Dispose(ended))
                    ended.WaitOne(Wait);
        }

        /// <summary>
        /// One poll of every board: until more reads than its threshold go unanswered a board
        /// counts as communicating.
        /// </summary>
        internal static void Poll(MultiUnicardController instrument)
        {
            foreach (var board in Boards(instrument))
                board.Read();
        }
    }
}
