/*
 * Holds the application start time for binding. The design-time constructor stamps the current
 * clock, while the event constructor leaves it at the default until args passed to the callback
 * copy their value in.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    public class ApplicationStartViewModel : SubViewModelBase<ApplicationStartChangedEvent, ApplicationStartChangedEventArgs>
    {
        #region Fields              
        private DateTime _StartTime;
        #endregion Fields

        #region Constructors               
        public ApplicationStartViewModel() : base(null, true)
        {            
            StartTime = DateTime.Now;
        }

        public ApplicationStartViewModel(IEventAggregator eventAggregator) : base(eventAggregator, true) {}
        #endregion Constructors

        #region Properties   
             
        public DateTime StartTime
        {
            // In design mode the getter returns the default DateTime (year 1, midnight) instead of
            // the stored value.
            get { if (IsDesignTime) return new DateTime(); return _StartTime; }
            private set { SetProperty(ref _StartTime, value); }
        }
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(ApplicationStartChangedEventArgs e)
        {
            StartTime = e.Value;
        }        
        #endregion Methods
    }
}
