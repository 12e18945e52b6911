/*
 * Applies StepChangedEvent notices to the items shown in the two columns. For each event that
 * passes the process filter, it walks every top-level item of Column1, and of Column2 while that
 * column is shown. It recurses into sub-steps to set status and colours.
 */
using System.Linq;
using System.Windows.Media;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Prism.Events;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.Common.Modules.StepStatus.ViewModels
{
    public class StepStatusViewModel : StepStatusViewModelBase
    {
        public StepStatusViewModel() : base(null)
        {
        }

        public StepStatusViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }    
		
		public StepStatusViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
            : base(eventAggregator, processName: processName, useProcessName: useProcessName, processGroup: processGroup, useProcessGroup: useProcessGroup)
        {
        }

        /// <summary>
        /// The new modifier republishes the protected base toggles as public methods.
        /// </summary>
        new public void EnableColumn2()
        {
            base.EnableColumn2();
        }

        new public void DisableColumn2()
        {
            base.DisableColumn2();
        }

        protected override void OnChangeCallBack(StepChangedEventArgs e)
        {
            if (!GetDoesFilterMatch(e.Filter, e.ProcessGroup))
                return;
            Column1.ToList().ForEach(q => FindItem(q, e));
            if (ShowColumn2)
                Column2.ToList().ForEach(q => FindItem(q, e));
        }

        /// <summary>
        /// Status changes only on an exact UniqueID match, but colours change when the item itself
        /// or one of its direct children matches. With parent "2" holding child "2a", an event
        /// ("2a", Running) turns the parent to green text on light grey without changing its
        /// status. The recursion then sets the child's status and colours. Any status other than
        /// Running resets both to black on transparent.
        /// </summary>
        private void FindItem(StepItem stepItem, StepChangedEventArgs e)
        {
            if (stepItem.UniqueID == e.Id)
                stepItem.SetStatus(e.Status);
            if (stepItem.UniqueID == e.Id || stepItem.SubStepItems.Any(q => q.UniqueID == e.Id))
            {
                DesignModeHelper.RunWpf(() =>
                {
                    if (e.Status == Enums.StepStatusTypes.Running)
                    {
                        stepItem.SetBackground(Brushes.LightGray);
                        stepItem.SetForeGround(Brushes.Green);
                    }
                    else
                    {
                        stepItem.SetBackground(Brushes.Transparent);
                        stepItem.SetForeGround(Brushes.Black);
                    }
                });
            }
            if (stepItem.SubStepItems.Any() == false)
                return;
            stepItem.SubStepItems.ToList().ForEach(q => FindItem(q, e));
        }
    }
}
