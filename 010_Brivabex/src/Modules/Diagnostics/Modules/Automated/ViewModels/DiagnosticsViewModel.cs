/*
 * Exposes an empty observable string collection for binding.
 */
using Belrador.MVVM.ViewModels.Base;
using System.Collections.ObjectModel;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class DiagnosticsViewModel : BelradorViewModelBase
    {
        private ObservableCollection<string> _Collection;

        /// <summary>
        /// Both constructors create the collection before anything else, so Collection is not null
        /// after either one, including in the designer; no shown code adds items to it.
        /// </summary>
        public DiagnosticsViewModel()
        {
            _Collection = new ObservableCollection<string>();
            if (IsDesignTime)
            {
            }
        }

        internal DiagnosticsViewModel(IEventAggregator eventAggregator)
        {
            _Collection = new ObservableCollection<string>();
            if (IsDesignTime)
            {
            }
        }

        public ObservableCollection<string> Collection
        {
            get
            {
                return _Collection;
            }
        }
    }
}
