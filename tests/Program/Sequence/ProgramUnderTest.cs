using System;
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.MVVM.Commands;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.Program.Sequence
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>
    /// Starts the program in a test directory, optionally with a configuration saved beforehand,
    /// and presses its left bar items as the user does.
    /// </summary>
    public sealed class ProgramUnderTest : IDisposable
    {
        readonly TestDirectory _Directory = new TestDirectory();

        public ProgramUnderTest(Action<ConfigurationViewModel> configure = null)
        {
            if (configure != null)
            {
                Paths.Current.CreateDirectories();
                using (var configuration = new ConfigurationViewModel(new EventAggregator()))
                {
                    configuration.LoadDefaultFile();
                    configure(configuration);
                    Assert.True(configuration.SaveToDefaultFile());
                }
            }

            Program = new InstrumentViewModel();
        }

        public InstrumentViewModel Program { get; }

        public T Screen<T>(Views view) => (T)Program.TabControlViewModel.GetTabItem(view).ViewModel;

        /// <summary>
        /// Presses the visible left bar item (or an item in a visible container) by its header, once
        /// shown: the bars hear of the configuration on a background thread.
        /// </summary>
        public void Press(string header)
        {
            LeftNavCommandBase item = null;
            Assert.True(SpinWait.SpinUntil(() => (item = Program.LeftNavBarViewModel.Collection
                .SelectMany(q => q is LeftNavBarItemContainer c ? c.Collection.Where(s => q.IsVisible) : new[] { q })
                .OfType<LeftNavCommandBase>().SingleOrDefault(q => q.IsVisible && q.HeaderLine1 == header)) != null, Waits.UpperBound), header);
            var command = (BelradorCommand)item.Command;
            Assert.True(command.CanExecute(item.CommandParameter), header);
            command.Execute(item.CommandParameter);
            Assert.True(SpinWait.SpinUntil(() => !command.IsBusy, Waits.UpperBound));
        }

        public void Dispose()
        {
            try { Program.OnClosing(); }
            finally { _Directory.Dispose(); }
        }
    }
}
