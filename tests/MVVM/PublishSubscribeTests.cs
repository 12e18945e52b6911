/*
 * Exercises the event path between models. A publisher watches a model and raises
 * SampleChangedEvent through a Prism event aggregator, and a subscriber on the same aggregator
 * exposes the new value and raises PropertyChanged. A second test shows that unsubscribing a
 * delegate stops delivery.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.MVVM
{
    public class SampleChangedEvent : PubSubEvent<SampleChangedEventArgs> { }

    public class SampleChangedEventArgs : GenericChangedEventArgs<object>
    {
        public SampleChangedEventArgs() { }
        /// <summary>
        /// When no propertyName is given, CallerMemberName fills it with the calling member's name.
        /// </summary>
        public SampleChangedEventArgs(object value, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender) { }
    }

    public class SamplePub : DataModelPublisher<SampleModel, SampleChangedEvent, SampleChangedEventArgs, object>
    {
        public SamplePub(IEventAggregator eventAggregator, SampleModel model) : base(eventAggregator, model) { }
    }

    public class SampleSub : DataModelSubscriber<SampleModel, SampleChangedEvent, SampleChangedEventArgs, object>
    {
        public SampleSub(IEventAggregator eventAggregator) : base(eventAggregator, true) { }

        /// <summary>
        /// Reads the subscriber's DataModel, which holds 180 once the event from the test below has
        /// arrived.
        /// </summary>
        public int Setpoint => DataModel.Setpoint;
    }

    public class PublishSubscribeTests
    {
        [Fact]
        public void ModelChangeReachesSubscriberThroughTheEvent()
        {
            var ea = new EventAggregator();
            var model = new SampleModel();
            using (var pub = new SamplePub(ea, model))
            using (var sub = new SampleSub(ea))
            using (var changed = new ManualResetEventSlim())
            {
                // Only a Setpoint change sets the signal.
                sub.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(SampleModel.Setpoint)) changed.Set(); };

                model.Setpoint = 180;

                // The wait lets delivery happen on any thread, and once it returns the
                // subscriber's value matches the model's.
                Assert.True(changed.Wait(Waits.UpperBound));
                Assert.Equal(180, sub.Setpoint);
            }
        }

        [Fact]
        public void UnsubscribedActionNoLongerReceives()
        {
            var ea = new EventAggregator();
            int received = 0;
            Action<SampleChangedEventArgs> action = e => received++;
            var token = ea.GetEvent<SampleChangedEvent>().Subscribe(action);
            ea.GetEvent<SampleChangedEvent>().Publish(new SampleChangedEventArgs(1, "Setpoint"));

            // Unsubscribing with the same delegate removes the subscription, so the second Publish
            // is not counted. Unsubscribing the token afterwards finds nothing to remove and does
            // not throw.
            ea.GetEvent<SampleChangedEvent>().Unsubscribe(action);
            ea.GetEvent<SampleChangedEvent>().Publish(new SampleChangedEventArgs(2, "Setpoint"));
            ea.GetEvent<SampleChangedEvent>().Unsubscribe(token);

            Assert.Equal(1, received);
        }
    }
}
