using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belrador.Common.Data.E7200;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.IMS.Models;
using Belrador.MVVM.Commands;
using Belrador.SL2.Controllers;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Instruments;
using Brivabex.Models.Instruments.E7200.Multi;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Sequence.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.Program.Runs
{
    /// <summary>
    /// The program started in its own directory over a saved configuration of the given 7200,
    /// in the program's test mode unless asked otherwise. It records the step events, statuses and
    /// errors the processes publish, queues sequence rows as the grid does (choosing a method queues the
    /// row), presses left bar items, and hands the program's boards the frames they would send.
    /// Disposing it stops a run still going and closes the program.
    /// </summary>
    public sealed class SequenceBench : IDisposable
    {
        const string Database = "BrivabexSQL2015Entities";
        readonly TestDirectory _Directory = new TestDirectory();

        public SequenceBench(E7200Types type, Action<ConfigurationViewModel> configure = null, bool isTestMode = true)
        {
            try
            {
                Brivabex.Properties.Settings.Default.IsTestMode = isTestMode;
                Paths.Current.CreateDirectories();
                var configuration = new ConfigurationViewModel();
                configuration.SetDefaultValues(type);
                configure?.Invoke(configuration);
                Assert.True(configuration.SaveToPath($"{configuration.DefaultFolder}Default.{configuration.DefaultExtension}"));

                Program = new InstrumentViewModel();
                var eventAggregator = (IEventAggregator)Member(Program, "EventAggregator");
                eventAggregator.GetEvent<StepChangedEvent>().Subscribe(e => Steps.Enqueue($"{e.Id} {e.Status}"));
                eventAggregator.GetEvent<StatusChangedEvent>().Subscribe(e => Statuses.Enqueue(e.Value ?? ""));
                eventAggregator.GetEvent<ErrorChangedEvent>().Subscribe(e => { if (!string.IsNullOrEmpty(e.Value)) Errors.Enqueue(e.Value); });
                Instrument = (Instrument)Member(Program, "_Instrument");
                Sequence = (SequenceViewModel)Program.TabControlViewModel.GetTabItem(Infrastructure.Enums.Views.Sequence).ViewModel;
                Run = (BelradorCommand)Item(TopNavButtonType.Sequence, "RUN").Command;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public InstrumentViewModel Program { get; private set; }
        internal Instrument Instrument { get; }
        public SequenceViewModel Sequence { get; }
        public BelradorCommand Run { get; }
        public ConcurrentQueue<string> Steps { get; } = new ConcurrentQueue<string>();
        public ConcurrentQueue<string> Errors { get; } = new ConcurrentQueue<string>();
        public ConcurrentQueue<string> Statuses { get; } = new ConcurrentQueue<string>();

        /// <summary>
        /// Fills the next blank row and chooses its method, the default method file of the type.
        /// </summary>
        public SequenceItem Queue(string methodExtension, Action<SequenceItem> fill = null)
        {
            var row = Sequence.Collection.First(r => r.Status == SequenceStatus.Blank);
            fill?.Invoke(row);
            row.MethodName = $"{Paths.Current.Methods}Default.{methodExtension}";
            return row;
        }

        /// <summary>
        /// The left bar item with these header lines under the top bar button, once it shows (a
        /// command item may hide while its command is disabled).
        /// </summary>
        public LeftNavCommandBase Item(TopNavButtonType top, string line1, string line2 = "")
        {
            Program.TopNavBarViewModel.Collection.Single(b => b.TopNavButtonType == top).IsSelected = true;
            var items = Program.LeftNavBarViewModel.Collection
                .SelectMany(i => (i as LeftNavBarItemContainer)?.Collection.Prepend(i) ?? new[] { i })
                .OfType<LeftNavCommandBase>()
                .Where(i => i.HeaderLine1 == line1 && (i.HeaderLine2 ?? "") == line2);
            SpinWait.SpinUntil(() => items.Any(i => i.IsVisible && i.Command.CanExecute(i.CommandParameter)), Waits.UpperBound);
            return items.Single(i => i.IsVisible);
        }

        public void Press(TopNavButtonType top, string line1, string line2 = "")
        {
            var item = Item(top, line1, line2);
            Assert.True(item.Command.CanExecute(item.CommandParameter), line1 + " is disabled");
            item.Command.Execute(item.CommandParameter);
        }

        /// <summary>
        /// Presses RUN and waits until the run has ended.
        /// </summary>
        public void RunToEnd()
        {
            Press(TopNavButtonType.Sequence, "RUN");
            Assert.True(SpinWait.SpinUntil(() => !Run.IsBusy, Waits.UpperBound), "the run goes on");
        }

        public bool WaitForStep(string step) => SpinWait.SpinUntil(() => Steps.Contains(step), Waits.UpperBound);

        public bool WaitForStatus(string start) => SpinWait.SpinUntil(() => Statuses.Any(s => s.StartsWith(start)), Waits.UpperBound);

        /// <summary>
        /// The run's header, once its method parameters are stored under it.
        /// </summary>
        internal Header WaitForHeader()
        {
            Header header = null;
            SpinWait.SpinUntil(() =>
            {
                using (var db = new BrivabexSQL2015Entities(Database))
                {
                    header = db.Headers.Include("Methods.MethodParameter").Include("OtherDataPoints").FirstOrDefault();
                    return header != null && header.Methods.Any();
                }
            }, Waits.UpperBound);
            Assert.NotNull(header);
            return header;
        }

        internal static T Read<T>(Func<BrivabexSQL2015Entities, T> query)
        {
            using (var db = new BrivabexSQL2015Entities(Database))
                return query(db);
        }

        /// <summary>
        /// Processes the frame the board would send (five times, so the averaged zone readings
        /// settle on it) and gives the output frame the board is sent next.
        /// </summary>
        internal byte[] Send(byte boardNumber, byte[] frame)
        {
            var process = (ProcessUnicard)Member(Board(boardNumber), "_ProcessUnicard");
            for (int i = 0; i < 5; i++)
                process.Process(frame, true);
            return process.GetOutput().ToArray();
        }

        /// <summary>
        /// Sends the frame of a board whose zones have reached their setpoints.
        /// </summary>
        internal byte[] SendAtSetpoints(byte boardNumber)
        {
            var board = (Unicard)Member(Board(boardNumber), "_Unicard");
            return Send(boardNumber, Frame(boardNumber, board.TemperatureZone1.Setpoint, board.TemperatureZone2.Setpoint,
                board.TemperatureZone3.Setpoint, board.TemperatureZone4.Setpoint));
        }

        /// <summary>
        /// Sends board 6's frame with its zones at 25 °C and the encoders of the stream, trap and
        /// loop valves (analog ins 1 to 3, gain 1220 and zero 1 as the board sets them) at the given
        /// voltages.
        /// </summary>
        internal byte[] SendValveVoltages(double stream, double trap, double loop)
        {
            var frame = Frame(6, 25, 25, 25, 25);
            var voltages = new[] { stream, trap, loop };
            for (int i = 0; i < 3; i++)
            {
                var count = (int)Math.Ceiling((voltages[i] * 1000 + 1) / 1.22) * 16;
                frame[10 + 2 * i] = (byte)count;
                frame[11 + 2 * i] = (byte)(count >> 8);
            }
            return Send(6, frame);
        }

        /// <summary>
        /// Has the 7200's rotary valve controller check the valves as it does out of test mode: a
        /// valve counts as at the position asked for only while board 6's encoder voltage reads it
        /// there; one that does not is commanded to move, to a drive that is not connected. False
        /// goes back to test mode, where every valve counts as moved at once.
        /// </summary>
        internal void CheckValvesOnEncoders(bool isChecked = true) =>
            typeof(RVController).GetField("_IsTestMode", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Instrument.Instrument7200.RotaryValveController, !isChecked);

        /// <summary>
        /// Processes the status replies of the 7650's X and Y drives (NAME=value pairs: P the
        /// position in counts, 4000 an inch; on Y, I2 the gripper raised and I11 a vial detected).
        /// </summary>
        internal void SendRobotStatus(string x, string y)
        {
            ((IMSModel)Member(Member(Instrument.Instrument7650, "_IMSControllerX"), "_Model")).Process(x, true);
            ((IMSModel)Member(Member(Instrument.Instrument7650, "_IMSControllerY"), "_Model")).Process(y, true);
        }

        /// <summary>
        /// A board's frame with its four zones at the given temperatures (above 0 °C, as the
        /// installed calibration, gain 1200 and zero 180, reads them).
        /// </summary>
        public static byte[] Frame(byte boardNumber, double zone1, double zone2, double zone3, double zone4)
        {
            var frame = new byte[32];
            frame[0] = boardNumber;
            var zones = new[] { zone4, zone3, zone2, zone1 };
            for (int i = 0; i < 4; i++)
            {
                var count = (int)Math.Round((1543 + (zones[i] * 10 + 180) / 1.2) * 65535 / 5000);
                frame[2 + 2 * i] = (byte)count;
                frame[3 + 2 * i] = (byte)(count >> 8);
            }
            return frame;
        }

        UnicardController Board(byte boardNumber)
        {
            object instrument = boardNumber < 16 ? Instrument.Instrument7200 : Instrument.Instrument7650;
            return (UnicardController)((IDictionary)Member(instrument, "_Unicards"))[boardNumber];
        }

        static object Member(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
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
                if (Run != null && Run.IsBusy)
                {
                    Item(TopNavButtonType.View, "STOP").Command.Execute(null);
                    SpinWait.SpinUntil(() => !Run.IsBusy, Waits.UpperBound);
                }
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
