/*
 * Exercises how a process runs its steps and reports progress on the event aggregator. A counting
 * step marks itself running, then ticks until a set count or errors on its first tick, and finally
 * marks itself complete. A two-step process runs two such steps in order. The tests record step
 * changes, start times and status text from the aggregator. They check a full run, a stop during
 * the first step, and an error that stays shown until it is cleared.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.Timers;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.Modules
{
    /// <summary>
    /// A step as the program's steps are made: it marks itself running, ticks until its work is
    /// done (or until it errors), then marks itself complete.
    /// </summary>
    public class CountingStep : TimerBase
    {
        readonly int _Ticks;
        readonly string _Error;
        int _Count;

        /// <summary>
        /// The 10 goes to TimerBase unchanged, and the id is what this step's step and status
        /// events carry.
        /// </summary>
        public CountingStep(IProcessStatusPublisher publisher, string id, int ticks, string error = null) : base(publisher, 10)
        {
            UniqueId = id;
            _Ticks = ticks;
            _Error = error;
        }

        /// <summary>
        /// Exposes the protected ClearError so a test can clear the error from outside.
        /// </summary>
        public void ClearStepError() => ClearError();

        protected override bool Start()
        {
            SetStepState(StepStatusTypes.Running);
            SetStatus(UniqueId + " running");
            return true;
        }

        /// <summary>
        /// With an error set, the first tick reports it and marks the step errored without
        /// counting. Otherwise the timer stops once the count reaches _Ticks, so a count of 2 stops
        /// on the second tick.
        /// </summary>
        protected override void Tick()
        {
            if (_Error != null)
            {
                SetError(_Error);
                IsErrored = true;
            }
            else if (++_Count >= _Ticks)
                StopTimer();
        }

        protected override bool Finish()
        {
            SetStepState(StepStatusTypes.Complete);
            return true;
        }
    }

    public class TwoStepProcess : ProcessBase
    {
        public TwoStepProcess(IEventAggregator eventAggregator, string group, int ticks, string error = null) : base(eventAggregator, "TwoStepProcess", group)
        {
            Step1 = new CountingStep(ProcessStatusPublisher, "S1", ticks, error);
            Step2 = new CountingStep(ProcessStatusPublisher, "S2", ticks);
        }

        public CountingStep Step1 { get; }
        public CountingStep Step2 { get; }
        public bool? Result { get; private set; }

        protected override bool PerformProcess(object arg)
        {
            // && stops at the first failed step, so Step2 never starts when Step1 fails or is
            // stopped. Result stays null until the process has finished, which the tests poll for.
            Result = PerformWork(Step1) && PerformWork(Step2);
            return Result.Value;
        }
    }

    public class ProcessTests
    {
        static ConcurrentQueue<string> RecordSteps(IEventAggregator ea)
        {
            var steps = new ConcurrentQueue<string>();
            // Each change is recorded as id and status, for example "S1 Running".
            ea.GetEvent<StepChangedEvent>().Subscribe(e => steps.Enqueue(e.Id + " " + e.Status));
            return steps;
        }

        static ConcurrentQueue<DateTime?> RecordStartTimes(IEventAggregator ea)
        {
            var times = new ConcurrentQueue<DateTime?>();
            ea.GetEvent<ProcessStartTimeChangedEvent>().Subscribe(e => times.Enqueue(e.Value));
            return times;
        }

        [Fact]
        public void StartedProcessRunsBothStepsAndEnds()
        {
            var ea = new EventAggregator();
            var steps = RecordSteps(ea);
            var times = RecordStartTimes(ea);
            var statuses = new ConcurrentQueue<string>();
            // Only status text filtered to this process's name is kept.
            ea.GetEvent<StatusChangedEvent>().Subscribe(e => { if (e.Filter == "TwoStepProcess") statuses.Enqueue(e.Value); });
            var process = new TwoStepProcess(ea, "RunGroup", 2);

            process.StartCommand.Execute(null);

            // The test waits for two start time events: a time when the process starts and null
            // when it ends.
            Assert.True(SpinWait.SpinUntil(() => process.Result.HasValue && times.Count == 2, Waits.UpperBound));
            Assert.True(process.Result);
            Assert.Equal(new[] { "S1 Running", "S1 Complete", "S2 Running", "S2 Complete" }, steps.ToArray());
            Assert.Equal(new[] { "S1 running", "S2 running" }, statuses.ToArray());
            Assert.NotNull(times.First());
            Assert.Null(times.Last());
            Assert.True(SpinWait.SpinUntil(() => !process.IsBusy, Waits.UpperBound));
        }

        [Fact]
        public void StopDuringAStepEndsTheProcess()
        {
            var ea = new EventAggregator();
            var steps = RecordSteps(ea);
            var times = RecordStartTimes(ea);
            // int.MaxValue ticks keeps S1 running until it is stopped.
            var process = new TwoStepProcess(ea, "StopGroup", int.MaxValue);

            process.StartCommand.Execute(null);
            // Stop is sent only once S1 is running and StopCommand can execute, so the stop lands
            // inside the first step.
            Assert.True(SpinWait.SpinUntil(() => steps.Contains("S1 Running") && process.StopCommand.CanExecute(null), Waits.UpperBound));
            process.StopCommand.Execute(null);

            Assert.True(SpinWait.SpinUntil(() => process.Result.HasValue && times.Count == 2, Waits.UpperBound));
            Assert.False(process.Result);
            Assert.True(process.IsStopped);
            Assert.True(process.Step1.IsStopped);
            // Stopping S1 fails the process, so S2 never starts.
            Assert.DoesNotContain("S2 Running", steps);
            Assert.Null(times.Last());
        }

        [Fact]
        public void ErrorInAStepIsShownUntilCleared()
        {
            var ea = new EventAggregator();
            // The error view model follows errors filtered to "TwoStepProcess".
            var errorViewModel = new ErrorViewModel(ea, "TwoStepProcess", true);
            var process = new TwoStepProcess(ea, "ErrorGroup", 2, "S1 failed");

            process.StartCommand.Execute(null);

            Assert.True(SpinWait.SpinUntil(() => process.Result.HasValue && errorViewModel.IsErrorVisible, Waits.UpperBound));
            Assert.False(process.Result);
            Assert.Equal("S1 failed", process.Error);
            Assert.Equal("S1 failed", errorViewModel.Error);
            // The failed first step ends the process early, so the second step's timer never
            // starts.
            Assert.False(process.Step2.IsTimerRunning);

            // Clearing the step's error clears the process error and hides the error view.
            process.Step1.ClearStepError();

            Assert.True(SpinWait.SpinUntil(() => !errorViewModel.IsErrorVisible, Waits.UpperBound));
            Assert.Null(process.Error);
        }
    }
}
