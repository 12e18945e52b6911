/*
 * Holds the application up time as display text, refreshed from each up-time args passed to the
 * callback. The design-time constructor starts it at a zero span.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    public class ApplicationUpTimeViewModel : SubViewModelBase<ApplicationUpTimeChangedEvent, ApplicationUpTimeChangedEventArgs>
    {
        #region Fields
        private string _UpTime;
        #endregion Fields

        #region Constructors         
        public ApplicationUpTimeViewModel() : base(null, true)
        {
            TimeSpan zero = TimeSpan.Zero;
            // The format pads days to at least two digits, so zero reads "00.00:00:00" and 1 day 2
            // h 3 m 4 s reads "01.02:03:04".
            UpTime = zero.ToString("dd\\.hh\\:mm\\:ss");
        }

        public ApplicationUpTimeViewModel(IEventAggregator eventAggregator) : base(eventAggregator, true) {}
        #endregion Constructors

        #region Properties   
             
        public string UpTime
        {
            get { return _UpTime; }
            private set { SetProperty(ref _UpTime, value); }
        }
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(ApplicationUpTimeChangedEventArgs e)
        {
            UpTime = e.Value.ToString("dd\\.hh\\:mm\\:ss");
        }        
        #endregion Methods
    }
}
