/*
 * Base view model for a top navigation bar. It builds one TopNavButton per supplied parameter set,
 * keeps the buttons in Collection sorted by Index, and gives every button the full button list as
 * its group. Refresh forwards to each button, and SelectDefaultSelectedButton marks one of them
 * selected. The constructor rejects a null or empty parameter sequence before any button exists.
 */
using Prism.Events;

using System.Collections.Generic;
using System.Linq;

using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;

namespace Belrador.Common.Modules.Navigation.TopNavBar.ViewModels
{
    /// <summary> 
    /// The view model that is used to manage the top nav bar collection of buttons and notes . 
    /// </summary>
    public abstract class TopNavBarViewModelBase<TView> : EventAggregatorBindableBase, IRefreshable
    {
        public List<TopNavButton<TView>> Collection { get; } = new List<TopNavButton<TView>>();

        public TopNavBarViewModelBase(IEventAggregator eventAggregator, IEnumerable<ITopNavButtonParameters<TView>> buttonParameters) : base(eventAggregator)
        {
            AddTopNavBarButtons(buttonParameters);
        }

        public void Refresh()
        {
            Collection.ForEach(q => q.Refresh());
        }

        public void SelectDefaultSelectedButton()
        {
            // Picks the first button flagged IsSelectedByDefault, otherwise the first button in
            // Index order. An empty Collection leaves nothing selected.
            var pairedButton = Collection.FirstOrDefault(q => q.IsSelectedByDefault);

            if (pairedButton == null)
                pairedButton = Collection.FirstOrDefault();

            if (pairedButton == null)
                return;

            pairedButton.IsSelected = true;
        }

        private void AddTopNavBarButtons(IEnumerable<ITopNavButtonParameters<TView>> buttonParameters)
        {
            if (buttonParameters == null)
                throw new System.ArgumentNullException("buttons", "Top nav bar map button parameters cannot be null");

            if (buttonParameters.Any() == false)
                throw new System.ArgumentException("Top nav bar map button parameters cannot be empty", "buttons");

            var buttonList = new List<TopNavButton<TView>>();

            // Each button shares this view model's EventAggregator.
            buttonParameters.ToList().ForEach(q => buttonList.Add(new TopNavButton<TView>(EventAggregator, q)));

            // Collection order follows Index, not input order. OrderBy is stable, so buttons with
            // equal Index keep their input order.
            buttonList.OrderBy(q => q.Index).ToList().ForEach(q => Collection.Add(q));

            // Every button gets buttonList, the unsorted list of all buttons including itself.
            Collection.ForEach(q => q.SetButtonGroup(buttonList));
        }
    }
}
