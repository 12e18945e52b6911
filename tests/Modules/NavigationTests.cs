/*
 * Exercises the left navigation bar against two linked top bar buttons. A test map puts a RUN
 * command, and optionally a view toggle, under one top button. Under the other it puts two grouped
 * navigation buttons and a FILE container. The left bar view model builds its items from the map,
 * and the tests select top and left buttons, then read which items are visible or selected. Each
 * test links its two top buttons to each other first, because selecting one clears the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Map;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Navigation.Utils;
using Belrador.MVVM.Commands;
using Prism.Events;
using Prism.Mvvm;
using Xunit;

namespace Brivabex.Tests.Modules
{
    public enum NavTestView { None, Sequence, MethodTemperatures, MethodEvents }

    /// <summary>
    /// Stands in for a top bar button: the program's top bar buttons carry WPF images, which cannot
    /// be made where WPF is not installed. Selecting one deselects the other, as the top bar does.
    /// </summary>
    public class NavTestTopButton : BindableBase, INavButton
    {
        bool _IsSelected;

        /// <summary>
        /// Set this before IsSelected is set to true, since selecting reaches through it.
        /// </summary>
        public NavTestTopButton Other { get; set; }
        public Guid UniqueId { get; } = Guid.NewGuid();
        public bool IsVisible => true;

        public bool IsSelected
        {
            get => _IsSelected;
            // SetProperty returns true only when the value changes, and only a change to true
            // clears the other button. Clearing it sets false, which does not reach back.
            set { if (SetProperty(ref _IsSelected, value) && value) Other.IsSelected = false; }
        }

        public void Dispose() { }
    }

    public class NavTestTopNavBarMap : TopNavBarMapBase<NavTestView> { }

    public class NavTestProcessMap : ProcessMapBase<int> { }

    public class NavTestViewModelMap : ViewModelMapBase<NavTestView> { }

    /// <summary>
    /// Mapped as the program maps its bars: commands under one top button, a group of navigation
    /// buttons under the other, and a sub-level command under the default navigation button.
    /// </summary>
    public class NavTestLeftNavBarMap : LeftNavBarMapBase<int, NavTestView>
    {
        public NavTestLeftNavBarMap(Guid sequenceButton, Guid methodButton, NavTestDiagnosticsViewModel diagnostics = null) : base(new NavTestProcessMap(), new NavTestViewModelMap(), new NavTestTopNavBarMap())
        {
            // Items from this factory belong to the first top button and show only while it is
            // selected.
            var sequence = GetNewLeftNavChildSectionFactory(sequenceButton, 0);
            AddMapItem(sequence.CreateSingleLineCommand(new BelradorCommand(o => { }), "RUN"));
            if (diagnostics != null)
                AddMapItem(sequence.CreateViewToggleCommand(NavTestView.None, "7200", diagnostics.ViewToggleCommand, GlobalGuidPool.Instance.GetNextUniqueGuid()));

            var method = GetNewLeftNavChildSectionFactory(methodButton, 0);
            // Sharing one group Guid makes TEMPERATURES and EVENTS exclusive, so selecting EVENTS
            // deselects TEMPERATURES.
            Guid group = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // The trailing true makes TEMPERATURES the button selected when the method top button
            // is chosen, as the first test checks.
            var temperatures = method.CreateNavigation(NavTestView.MethodTemperatures, group, "TEMPERATURES", false, null, true);
            AddMapItem(temperatures);
            AddMapItem(method.CreateNavigation(NavTestView.MethodEvents, group, "EVENTS"));

            LeftNavItemContainerParameters file = method.CreateItemContainer("FILE");
            // This factory is keyed on the TEMPERATURES button's id, so the "Save Temperatures"
            // sub-command inside FILE is visible only while TEMPERATURES is selected.
            var subLevel = GetNewLeftNavChildSectionFactory(temperatures.UniqueId, 0);
            file.AddChildren(new List<ILeftNavBarItemParameters> { subLevel.CreateSubCommand(new BelradorCommand(o => { }), "Save Temperatures") });
            AddMapItem(file);
        }
    }

    public class NavTestDiagnosticsViewModel : LeftNavViewToggleViewModelBase { }

    public class NavTestLeftNavBarViewModel : LeftNavBarViewModelBase<NavTestView>
    {
        public NavTestLeftNavBarViewModel(IEventAggregator eventAggregator, NavTestLeftNavBarMap map, IEnumerable<INavButton> topNavButtons)
            : base(eventAggregator, map, topNavButtons) { }
    }

    public class NavigationTests
    {
        [Fact]
        public void SelectedTopButtonShowsItsLeftBarAndHidesTheOthers()
        {
            var sequence = new NavTestTopButton();
            var method = new NavTestTopButton { Other = sequence };
            sequence.Other = method;
            // The map gets the two buttons' ids, and the same buttons are passed as the top bar
            // the view model follows.
            var left = new NavTestLeftNavBarViewModel(new EventAggregator(), new NavTestLeftNavBarMap(sequence.UniqueId, method.UniqueId), new[] { sequence, method });
            left.Refresh();
            // Looks an item up by its first header line, and Single throws if a header is missing
            // or repeated.
            Func<string, LeftNavBarItemBase> item = header => left.Collection.Single(q => q.HeaderLine1 == header);
            var save = ((LeftNavBarItemContainer)item("FILE")).Collection.Single();
            var temperatures = (LeftNavButtonBase<NavTestView>)item("TEMPERATURES");
            var events = (LeftNavButtonBase<NavTestView>)item("EVENTS");

            // With sequence selected, only its items show, and the FILE container and the
            // sub-command inside it stay hidden.
            sequence.IsSelected = true;

            Assert.True(item("RUN").IsVisible);
            Assert.False(temperatures.IsVisible);
            Assert.False(item("FILE").IsVisible);
            Assert.False(save.IsVisible);

            // Switching to method hides RUN, shows its items and selects TEMPERATURES by default,
            // which in turn shows Save Temperatures.
            method.IsSelected = true;

            Assert.False(item("RUN").IsVisible);
            Assert.True(item("FILE").IsVisible);
            Assert.True(events.IsVisible);
            Assert.True(temperatures.IsSelected);
            Assert.True(save.IsVisible);

            // Selecting EVENTS clears TEMPERATURES through the shared group, and the sub-command
            // keyed on TEMPERATURES hides with it.
            events.IsSelected = true;

            Assert.False(temperatures.IsSelected);
            Assert.False(save.IsVisible);
        }

        [Fact]
        public void ViewToggleShowsItsViewWhileSelected()
        {
            var sequence = new NavTestTopButton();
            var method = new NavTestTopButton { Other = sequence };
            sequence.Other = method;
            var diagnostics = new NavTestDiagnosticsViewModel();
            var left = new NavTestLeftNavBarViewModel(new EventAggregator(), new NavTestLeftNavBarMap(sequence.UniqueId, method.UniqueId, diagnostics), new[] { sequence, method });
            left.Refresh();
            var toggle = (LeftNavButtonBase<NavTestView>)left.Collection.Single(q => q.HeaderLine1 == "7200");
            sequence.IsSelected = true;

            // Selecting the toggle runs ViewToggleCommand, which may finish later, so the test
            // waits for the view to be visible and the command to be idle.
            toggle.IsSelected = true;
            Assert.True(SpinWait.SpinUntil(() => diagnostics.IsVisible && !diagnostics.ViewToggleCommand.IsBusy, Waits.UpperBound));

            // Changing the top button hides the toggle and also turns its view off.
            method.IsSelected = true;
            Assert.False(toggle.IsVisible);
            Assert.True(SpinWait.SpinUntil(() => !diagnostics.IsVisible, Waits.UpperBound));
        }
    }
}
