/*
 * Keeps the selection of four tabs in line with the tower and 7032 visibility flags of an
 * E7016ViewModel DataContext. On the first Loaded event that finds such a DataContext, it
 * subscribes to the view model's PropertyChanged and fixes the initial selection. Afterwards, a
 * change that hides the selected tab deselects it. If no tab is then selected, the first visible
 * tab in order Tab1 to Tab4 is chosen.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsASView.xaml
    /// </summary>
    public partial class DiagnosticsASView : UserControl
    {
        public DiagnosticsASView()
        {
            InitializeComponent();
            this.Loaded += DiagnosticsASView_Loaded;
        }

        /// <summary>
        /// Evaluated on every access, so it follows the current DataContext. It is null when the
        /// DataContext is missing or is of another type.
        /// </summary>
        E7016ViewModel _E7016ViewModel => this.DataContext as E7016ViewModel;
        bool GetIsAnySelected() => Tab1.IsSelected || Tab2.IsSelected || Tab3.IsSelected || Tab4.IsSelected;

        void DiagnosticsASView_Loaded(object sender, RoutedEventArgs e)
        {
            // Returning before the unsubscribe keeps this handler attached, so a later Loaded
            // retries once an E7016ViewModel DataContext exists.
            if (_E7016ViewModel == null) return;

            _E7016ViewModel.PropertyChanged += E7016ViewModel_PropertyChanged;
            SetInitialSelectedTab();
            this.Loaded -= DiagnosticsASView_Loaded;
        }

        /// <summary>
        /// At most one branch runs per notification because each tests a different property name. A
        /// flag turning true never changes the selection here.
        /// </summary>
        void E7016ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(E7016ViewModel.IsTower1Visible) && !_E7016ViewModel.IsTower1Visible && Tab1.IsSelected) Tab1.IsSelected = false;
            else if (e.PropertyName == nameof(E7016ViewModel.IsTower2Visible) && !_E7016ViewModel.IsTower2Visible && Tab2.IsSelected) Tab2.IsSelected = false;
            else if (e.PropertyName == nameof(E7016ViewModel.IsTower3Visible) && !_E7016ViewModel.IsTower3Visible && Tab3.IsSelected) Tab3.IsSelected = false;
            else if (e.PropertyName == nameof(E7016ViewModel.Is7032Visible) && !_E7016ViewModel.Is7032Visible && Tab4.IsSelected) Tab4.IsSelected = false;

            // Dispatcher.Invoke reads the tabs on the UI thread, so the notification may come from
            // another thread. If a tab is still selected, nothing more is done.
            if (this.Dispatcher.Invoke(() => GetIsAnySelected())) return;

            this.Dispatcher.Invoke(() => SelectFirstVisibleTab());
        }

        /// <summary>
        /// Picks a tab by priority; a later tab is considered only while none is selected. Example:
        /// Tower1 hidden, Tower2 and Tower3 visible selects Tab2 and skips Tab3. If all four are
        /// hidden, no tab is selected.
        /// </summary>
        void SelectFirstVisibleTab()
        {
            if (_E7016ViewModel.IsTower1Visible) Tab1.IsSelected = true;
            if (!GetIsAnySelected() && _E7016ViewModel.IsTower2Visible) Tab2.IsSelected = true;
            if (!GetIsAnySelected() && _E7016ViewModel.IsTower3Visible) Tab3.IsSelected = true;
            if (!GetIsAnySelected() && _E7016ViewModel.Is7032Visible) Tab4.IsSelected = true;
        }

        /// <summary>
        /// Tests all four flags against the current state, but the else-if chain clears at most one
        /// selected hidden tab before the fallback.
        /// </summary>
        void SetInitialSelectedTab()
        {
            if (!_E7016ViewModel.IsTower1Visible && Tab1.IsSelected) Tab1.IsSelected = false;
            else if (!_E7016ViewModel.IsTower2Visible && Tab2.IsSelected) Tab2.IsSelected = false;
            else if (!_E7016ViewModel.IsTower3Visible && Tab3.IsSelected) Tab3.IsSelected = false;
            else if (!_E7016ViewModel.Is7032Visible && Tab4.IsSelected) Tab4.IsSelected = false;

            if (GetIsAnySelected()) return;

            this.Dispatcher.Invoke(() => SelectFirstVisibleTab());
        }
    }
}
