using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Brivabex.Modules.LeakCheck.Models;
using Brivabex.ViewModels.LeakCheck;

namespace Brivabex.Views.Tabs.LeakCheck
{
    /// <summary>
    /// LeakCheck the Sequence View
    /// </summary>
    public partial class LeakCheckView : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup; the grid's selection is handed to the view model.
        /// </summary>
        public LeakCheckView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model's commands (fill, cut, delete...) act on its SelectedItems, which the
        /// grid's selection keeps in step.
        /// </summary>
        private void LeakCheckGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is not LeakCheckViewModel viewModel) return;
            foreach (var item in e.RemovedItems.OfType<LeakCheckItem>()) viewModel.SelectedItems.Remove(item);
            foreach (var item in e.AddedItems.OfType<LeakCheckItem>()) viewModel.SelectedItems.Add(item);
        }
    }
}
