using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.MVVM.Commands;
using Belrador.SL2.Controllers;
using Belrador.SL2.Lib;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Temperatures.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    /// <summary>
    /// The program started in its own directory, after a configuration and temperatures file were
    /// saved as the settings screens save them; in test mode unless asked otherwise (no instrument
    /// is attached). Statuses the processes publish are recorded by process name; a board's output
    /// frame is read after the frame the board would send has been processed.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        readonly TestDirectory _Directory = new TestDirectory();

        public RunningProgram(E7200Types type, Action<ConfigurationViewModel> configure = null, Action<TemperaturesViewModel> temperatures = null, bool isTestMode = true)
        {
            try
            {
                Start(type, configure, temperatures, isTestMode);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        void Start(E7200Types type, Action<ConfigurationViewModel> configure, Action<TemperaturesViewModel> temperatures, bool isTestMode)
        {
            Brivabex.Properties.Settings.Default.IsTestMode = isTestMode;
            Paths.Current.CreateDirectories();
            var configuration = new ConfigurationViewModel();
            configuration.SetDefaultValues(type);
            configure?.Invoke(configuration);
            Assert.True(configuration.SaveToPath($"{configuration.DefaultFolder}Default.{configuration.DefaultExtension}"));
            var temperaturesViewModel = new TemperaturesViewModel();
            temperaturesViewModel.LoadDefaultFile();
            temperatures?.Invoke(temperaturesViewModel);
            Assert.True(temperaturesViewModel.SaveToPath($"{temperaturesViewModel.DefaultFolder}Default.{temperaturesViewModel.DefaultExtension}"));

            Program = new InstrumentViewModel();
            var eventAggregator = (IEventAggregator)Member(Program, "EventAggregator");
            eventAggregator.GetEvent<StatusChangedEvent>().Subscribe(e =>
            {
                Statuses.Enqueue(e.Filter + ": " + e.Value);
                StatusPublished?.Invoke(e.Filter + ": " + e.Value);
            });
            Instrument = (Instrument)Member(Program, "_Instrument");
        }

        public InstrumentViewModel Program { get; private set; }
        internal Instrument Instrument { get; private set; }
        public ConcurrentQueue<string> Statuses { get; } = new ConcurrentQueue<string>();

        /// <summary>
        /// Raised on the publishing process's thread, before the process goes on.
        /// </summary>
        public event Action<string> StatusPublished;

        /// <summary>
        /// The left bar item with these header lines, at the top level or inside a container.
        /// </summary>
        public LeftNavCommandBase Item(string line1, string line2 = "")
        {
            return Program.LeftNavBarViewModel.Collection
                .SelectMany(i => new[] { i }.Concat((i as LeftNavBarItemContainer)?.Collection ?? Enumerable.Empty<LeftNavBarItemBase>()))
                .OfType<LeftNavCommandBase>()
                .Single(i => i.HeaderLine1 == line1 && (i.HeaderLine2 ?? "") == line2);
        }

        /// <summary>
        /// Presses the item once it is enabled: its command runs with the item's parameter on its
        /// worker thread.
        /// </summary>
        public BelradorCommand Press(string line1, string line2 = "")
        {
            var item = Item(line1, line2);
            var command = (BelradorCommand)item.Command;
            Assert.True(SpinWait.SpinUntil(() => command.CanExecute(item.CommandParameter), Waits.UpperBound));
            command.Execute(item.CommandParameter);
            return command;
        }

        /// <summary>
        /// The process or view model behind a left bar item: its command's action is a method of
        /// that object.
        /// </summary>
        internal object OwnerOf(string line1, string line2 = "")
        {
            var closure = ((Delegate)Member(Item(line1, line2).Command, "_executeMethod")).Target;
            return ((Delegate)Member(closure, "executeMethod")).Target;
        }

        /// <summary>
        /// Waits until a status that starts with the text has been published.
        /// </summary>
        public bool WaitForStatus(string status)
        {
            return SpinWait.SpinUntil(() => Statuses.Any(s => s.StartsWith(status)), Waits.UpperBound);
        }

        /// <summary>
        /// One poll of a board that does not answer: a board counts as communicating until it has
        /// missed more polls than its threshold.
        /// </summary>
        internal void Poll(params int[] boardNumbers)
        {
            foreach (var boardNumber in boardNumbers)
                Board(boardNumber).Read();
        }

        /// <summary>
        /// Processes the frame the board would send (five times, so its averaged readings settle)
        /// and gives the output frame the board is sent next.
        /// </summary>
        internal byte[] Send(int boardNumber, byte[] frame)
        {
            var process = (ProcessUnicard)Member(Board(boardNumber), "_ProcessUnicard");
            for (int i = 0; i < 5; i++)
                process.Process(frame, true);
            return process.GetOutput().ToArray();
        }

        UnicardController Board(int boardNumber)
        {
            var boards = (IDictionary)Member(boardNumber < 16 ? Instrument.Instrument7200 : (object)Instrument.Instrument7650, "_Unicards");
            return (UnicardController)boards[(byte)boardNumber];
        }

        /// <summary>
        /// A frame from a board whose four zones read the given temperatures (°C, above zero, as
        /// the installed calibration gain 1200 and zero 180 reads them); byte 1 holds the GC-ready
        /// inputs, bytes 28 and 29 the count of pressure sensor 1.
        /// </summary>
        public static byte[] Frame(int boardNumber, double zone1, double zone2, double zone3, double zone4, byte gcInputs = 0, int pressure1 = 0)
        {
            var frame = new byte[32];
            frame[0] = (byte)boardNumber;
            frame[1] = gcInputs;
            frame[28] = (byte)(pressure1 & 0xFF);
            frame[29] = (byte)(pressure1 >> 8);
            var zones = new[] { zone4, zone3, zone2, zone1 };
            for (int i = 0; i < 4; i++)
            {
                var raw = (int)Math.Round((1543 + (zones[i] * 10 + 180) / 1.2) * 65535 / 5000);
                frame[2 + 2 * i] = (byte)(raw & 0xFF);
                frame[3 + 2 * i] = (byte)(raw >> 8);
            }
            return frame;
        }

        static object Member(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var field = type.GetField(name, flags);
                if (field != null) return field.GetValue(target);
                var property = type.GetProperty(name, flags);
                if (property != null) return property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public void Dispose()
        {
            try
            {
                Program?.OnClosing();
            }
            finally
            {
                Brivabex.Properties.Settings.Default.IsTestMode = false;
                _Directory.Dispose();
            }
        }
    }
}
