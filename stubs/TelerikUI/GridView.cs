// Stand-in for Telerik UI for WPF's grid (not served by the registry): the grid, its columns and
// cells as the program's XAML and code use them, drawn by a plain WPF DataGrid inside the grid. A
// data column shows its bound member as text; any other column's cells are the elements its
// CreateCellElement makes. The grid keeps its items and selected items in step with the bound
// lists, and its rows are GridViewRow containers, so the styles the XAML gives GridViewRow apply.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Data
{
    public class DataItemCollection : ObservableCollection<object>
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : ContentControl
    {
    }

    public class GridViewHeaderCell : ContentControl
    {
    }

    public class GridViewLeftColumnHeaderFooterCell : ContentControl
    {
    }

    public class GridViewRow : DataGridRow
    {
    }

    /// <summary>
    /// Holds the items of its items source, following the source's changes, and shows them in its
    /// DataGrid.
    /// </summary>
    public class GridViewDataControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewDataControl),
                new PropertyMetadata(null, (d, e) => ((GridViewDataControl)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public GridViewDataControl()
        {
            Content = Grid;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Telerik's Items is the grid's data view and follows its sorting and filtering; this
        /// stub's Items copies the source in source order and ignores any sort the user applies to
        /// the DataGrid.
        /// </summary>
        public DataItemCollection Items { get; } = new DataItemCollection();

        internal GridViewDataGrid Grid { get; } = new GridViewDataGrid();

        void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldSource)
                oldSource.CollectionChanged -= ItemsSource_CollectionChanged;
            if (newValue is INotifyCollectionChanged newSource)
                newSource.CollectionChanged += ItemsSource_CollectionChanged;

            Grid.ItemsSource = newValue;
            Reload();
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems.Count == 1 && e.NewStartingIndex >= 0)
                Items.Insert(e.NewStartingIndex, e.NewItems[0]);
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems.Count == 1 && e.OldStartingIndex >= 0)
                Items.RemoveAt(e.OldStartingIndex);
            else
                Reload();
        }

        void Reload()
        {
            var items = ItemsSource?.Cast<object>().ToList();
            Items.Clear();
            if (items != null)
                foreach (var item in items)
                    Items.Add(item);
        }
    }

    /// <summary>
    /// The DataGrid that draws a grid: its rows are GridViewRow, and a copy asks the grid first.
    /// </summary>
    internal sealed class GridViewDataGrid : DataGrid
    {
        internal event EventHandler<GridViewClipboardEventArgs> Copying;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is GridViewRow;
        }

        protected override void OnExecutedCopy(ExecutedRoutedEventArgs args)
        {
            var e = new GridViewClipboardEventArgs();
            Copying?.Invoke(this, e);
            if (!e.Cancel) base.OnExecutedCopy(args);
        }
    }

    /// <summary>
    /// A DataGrid column whose cells are the elements a grid column makes for each item.
    /// </summary>
    internal sealed class CellElementColumn : DataGridColumn
    {
        readonly Telerik.Windows.Controls.GridViewColumn _Column;

        internal CellElementColumn(Telerik.Windows.Controls.GridViewColumn column)
        {
            _Column = column;
        }

        /// <summary>Makes the cells again, as the grid column asks.</summary>
        internal void Refresh()
        {
            NotifyPropertyChanged(nameof(Refresh));
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // Unlike Telerik, which passes the cell that will host the element, this stub passes a
            // new GridViewCell that is never shown, so settings made on it have no effect.
            return _Column.CreateCellElement(new GridViewCell(), dataItem);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }

        protected override void RefreshCellContent(FrameworkElement element, string propertyName)
        {
            if (propertyName == nameof(Refresh) && element is DataGridCell cell)
                cell.Content = GenerateElement(cell, cell.DataContext);
            else
                base.RefreshCellContent(element, propertyName);
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class GridViewClipboardEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Reports the errors that a row's item tells through INotifyDataErrorInfo, once the row's
    /// values are in the item.
    /// </summary>
    public class NotifyDataErrorInfoValidationRule : ValidationRule
    {
        public NotifyDataErrorInfoValidationRule()
        {
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var row = (value as BindingGroup)?.Items.Cast<object>().FirstOrDefault() ?? value;
            if (row is INotifyDataErrorInfo item && item.HasErrors)
                return new ValidationResult(false, item.GetErrors(null)?.Cast<object>().FirstOrDefault());

            return ValidationResult.ValidResult;
        }
    }

    public class GridViewColumn : DependencyObject, INotifyPropertyChanged
    {
        GridViewDataControl _DataControl;
        DataGridColumn _DataGridColumn;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Header { get; set; }
        public string UniqueName { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public GridLength Width { get; set; } = GridLength.Auto;
        public double MinWidth { get; set; }
        public bool CanUserDrag { get; set; } = true;
        public bool CanUserFreeze { get; set; } = true;
        public bool CanUserReorder { get; set; } = true;
        public bool CanUserResize { get; set; } = true;
        public bool PersistColumnID { get; set; } = true;

        /// <summary>The grid the column belongs to.</summary>
        public GridViewDataControl DataControl
        {
            get { return _DataControl; }
            internal set
            {
                _DataControl = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataControl)));
            }
        }

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return new TextBlock { Text = $"{dataItem}" };
        }

        /// <summary>Makes the column's cells again.</summary>
        public void Refresh()
        {
            (_DataGridColumn as CellElementColumn)?.Refresh();
        }

        /// <summary>The DataGrid column that draws this column, with its header, width and flags.</summary>
        internal DataGridColumn GetDataGridColumn()
        {
            // Header, visibility, width and the flags are copied once, when the column first joins
            // a grid; in Telerik, later changes to properties such as IsVisible or Width update
            // the shown column, but here they never reach the DataGrid.
            if (_DataGridColumn != null) return _DataGridColumn;

            _DataGridColumn = CreateDataGridColumn();
            _DataGridColumn.Header = Header;
            _DataGridColumn.IsReadOnly = IsReadOnly;
            _DataGridColumn.Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed;
            _DataGridColumn.Width = new DataGridLength(Width.Value,
                Width.IsAuto ? DataGridLengthUnitType.Auto : Width.IsStar ? DataGridLengthUnitType.Star : DataGridLengthUnitType.Pixel);
            _DataGridColumn.MinWidth = MinWidth;
            _DataGridColumn.CanUserReorder = CanUserReorder;
            _DataGridColumn.CanUserResize = CanUserResize;
            return _DataGridColumn;
        }

        internal virtual DataGridColumn CreateDataGridColumn()
        {
            return new CellElementColumn(this);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        /// <summary>
        /// A subclass of GridViewDataColumn that overrides CreateCellElement still gets a plain
        /// text column here, and its override is never called; Telerik builds every column's cells
        /// through CreateCellElement.
        /// </summary>
        internal override DataGridColumn CreateDataGridColumn()
        {
            return new DataGridTextColumn { Binding = DataMemberBinding };
        }
    }

    public class RadGridView : GridViewDataControl
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(RadGridView),
                new PropertyMetadata(null, (d, e) => ((RadGridView)d).OnSelectedItemsChanged((IList)e.OldValue, (IList)e.NewValue)));

        public static readonly DependencyProperty RowStyleProperty =
            DependencyProperty.Register(nameof(RowStyle), typeof(Style), typeof(RadGridView),
                new PropertyMetadata(null, (d, e) => ((RadGridView)d).Grid.RowStyle = (Style)e.NewValue));

        bool _IsSelecting;

        public RadGridView()
        {
            // Rows come and go through the program's own commands only.
            Grid.CanUserAddRows = false;
            Grid.CanUserDeleteRows = false;
            // Telerik's RadGridView defaults to single selection; this stub always selects in
            // extended mode.
            Grid.SelectionMode = DataGridSelectionMode.Extended;
            Grid.SelectionChanged += Grid_SelectionChanged;
            Grid.Copying += (s, e) => Copying?.Invoke(this, e);
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (GridViewColumn column in e.OldItems ?? new GridViewColumn[0])
                    Grid.Columns.Remove(column.GetDataGridColumn());
                foreach (GridViewColumn column in e.NewItems ?? new GridViewColumn[0])
                {
                    column.DataControl = this;
                    Grid.Columns.Insert(Columns.IndexOf(column), column.GetDataGridColumn());
                }
            };
        }

        public event EventHandler<GridViewClipboardEventArgs> Copying;

        /// <summary>Raised by no action here: the DataGrid pastes nothing.</summary>
        public event EventHandler<GridViewClipboardEventArgs> Pasting;

        public ObservableCollection<GridViewColumn> Columns { get; } = new ObservableCollection<GridViewColumn>();
        public Collection<ValidationRule> ValidationRules => Grid.RowValidationRules;

        public bool AutoGenerateColumns { get => Grid.AutoGenerateColumns; set => Grid.AutoGenerateColumns = value; }
        public bool EnableColumnVirtualization { get => Grid.EnableColumnVirtualization; set => Grid.EnableColumnVirtualization = value; }
        public bool EnableRowVirtualization { get => Grid.EnableRowVirtualization; set => Grid.EnableRowVirtualization = value; }
        public int FrozenColumnCount { get => Grid.FrozenColumnCount; set => Grid.FrozenColumnCount = value; }
        public bool IsReadOnly { get => Grid.IsReadOnly; set => Grid.IsReadOnly = value; }

        public Visibility RowIndicatorVisibility
        {
            get => Grid.HeadersVisibility.HasFlag(DataGridHeadersVisibility.Row) ? Visibility.Visible : Visibility.Collapsed;
            set => Grid.HeadersVisibility = value == Visibility.Visible ? DataGridHeadersVisibility.All : DataGridHeadersVisibility.Column;
        }

        /// <summary>
        /// In Telerik, SelectedItems is the grid's own read-only collection; here it is a settable
        /// dependency property whose bound list the grid and the user's selection are kept in step
        /// with.
        /// </summary>
        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public Style RowStyle
        {
            get { return (Style)GetValue(RowStyleProperty); }
            set { SetValue(RowStyleProperty, value); }
        }

        void OnSelectedItemsChanged(IList oldValue, IList newValue)
        {
            if (oldValue is INotifyCollectionChanged oldList)
                oldList.CollectionChanged -= SelectedItems_CollectionChanged;
            if (newValue is INotifyCollectionChanged newList)
                newList.CollectionChanged += SelectedItems_CollectionChanged;

            SelectedItems_CollectionChanged(newValue, null);
        }

        /// <summary>The bound list changed: the grid selects what it holds.</summary>
        void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_IsSelecting) return;

            _IsSelecting = true;
            Grid.SelectedItems.Clear();
            foreach (var item in SelectedItems ?? new object[0])
                if (Grid.Items.Contains(item)) Grid.SelectedItems.Add(item);
            _IsSelecting = false;
        }

        /// <summary>The user selected rows: the bound list follows.</summary>
        void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_IsSelecting || SelectedItems == null || e.OriginalSource != Grid) return;

            _IsSelecting = true;
            foreach (var item in e.RemovedItems)
                SelectedItems.Remove(item);
            foreach (var item in e.AddedItems)
                if (!SelectedItems.Contains(item)) SelectedItems.Add(item);
            _IsSelecting = false;
        }
    }
}
