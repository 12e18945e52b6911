using System.ComponentModel;
using Prism.Events;
using System.Windows;

using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Utils.DesignMode;



namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Base for screens that use decoupled messaging through the Prism event aggregator. It also
    /// records whether the code is running inside a visual designer.
    /// </summary>
    public abstract class BelradorViewModelBase : EventAggregatorBindableBase
    {
        #region Constructors

        /// <summary>
        /// Default constructor that sets the <see cref="IsDesignTime" /> property.
        /// </summary>
        public BelradorViewModelBase()
        {
            if (DesignModeHelper.IsInDesignMode())
            {
                IsDesignTime = true;
            }
        }

        /// <summary>
        /// Constructor that supplies the <see cref="IEventAggregator" />
        /// and sets the <see cref="IsDesignTime" /> property.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public BelradorViewModelBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            if (DesignModeHelper.IsInDesignMode())
            {
                IsDesignTime = true;
            }

         }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is in design mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is design time; otherwise, <c>false</c>.
        /// </value>
        public bool IsDesignTime
        {
            // Set only in the constructors, so the value is fixed for the lifetime of the
            // instance.
            get;
        }

        #endregion Properties
    }
}
