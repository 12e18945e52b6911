/*
 * Base wizard view model holding a page index with lower and upper bounds, a ShowWizard flag and
 * four navigation commands. Index, MinIndex and MaxIndex can only be changed from inside this
 * class, and Index and MinIndex start at 0.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.Wizard
{
    public abstract class WizardViewModelBase : BelradorViewModelBase
    {
        public WizardViewModelBase()
        {
            this.NextCommand = new BelradorCommand(NextCommandExecute);
        }

        private void NextCommandExecute(object obj)
        {
		}

		public int Index { get; private set; } = 0;

        public int MaxIndex { get; private set; }

        public bool ShowWizard
        {
            get;
            set;
        }

        public int MinIndex { get; private set; } = 0;

		public BelradorCommand NextCommand { get; }

		public BelradorCommand BackCommand { get; }

		public BelradorCommand CancelCommand { get; }

		public BelradorCommand FinishCommand { get; }
	}
}
