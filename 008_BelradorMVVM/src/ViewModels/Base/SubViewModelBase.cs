/*
 * Two abstract view model bases over SubBindableBase: one plain, and one tied to a Prism
 * PubSubEvent type and its argument type. Each records in the read-only IsDesignTime whether its
 * constructor ran in design mode, as reported by DesignModeHelper.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Windows;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Base class for SubViewModels
    /// Not Required
    /// </summary>
    public abstract class SubViewModelBase : SubBindableBase
    {
        public SubViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            if (DesignModeHelper.IsInDesignMode())
            {
                IsDesignTime = true;
            }
        }

        public bool IsDesignTime { get; }
    }

    public abstract class SubViewModelBase<TEvent, TEventArgs> : SubBindableBase<TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, new()
    {
        /// <summary>
        /// This constructor forwards ThreadOption.BackgroundThread to the base, so callers that
        /// pick no thread option get Prism's background-thread delivery.
        /// </summary>
        public SubViewModelBase(IEventAggregator eventAggregator, bool isAutoSubscribe = true) : this(eventAggregator, ThreadOption.BackgroundThread, isAutoSubscribe)
        {
        }

        public SubViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool isAutoSubscribe = true) : base(eventAggregator, threadOption, isAutoSubscribe)
        {
            if (DesignModeHelper.IsInDesignMode())
            {
                IsDesignTime = true;
            }
        }

        public bool IsDesignTime { get; }
    }
}
