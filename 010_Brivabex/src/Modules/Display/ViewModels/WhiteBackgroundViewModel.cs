/*
 * Gives the white-background display a tab item built from the Display entry of the shared tab
 * map.
 */
using Belrador.Common.Modules.Navigation.TabControl.Item;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Maps;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Brivabex.Modules.Display.ViewModels
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public sealed class WhiteBackgroundViewModel : BelradorViewModelBase
    {
        #region Constructors

        internal WhiteBackgroundViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // The tab item receives this view model as its owner, together with the map entry
            // found under Views.Display.
            ViewTab = new TabItem<Views>(eventAggregator, TabControlMap.Instance[Views.Display], this);
        }

        #endregion

        #region Properties

        public ITabItem ViewTab { get; private set; }

        #endregion
    }
}
