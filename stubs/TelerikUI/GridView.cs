// Stand-in for Telerik UI for WPF's grid (not served by the registry): the grid, its columns and
// cells as the program's XAML and code use them. The grid keeps its items in step with its items
// source and hands itself to its columns; it draws no cells of its own.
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

    public class GridViewRow : Control
    {
    }

    /// <summary>
    /// Holds the items of its items source, following the source's changes.
    /// </summary>
    public class GridViewDataControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewDataControl),
                new PropertyMetadata(null, (d, e) => ((GridViewDataControl)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataItemCollection Items { get; } = new DataItemCollection();

        void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldSource)
                oldSource.CollectionChanged -= ItemsSource_CollectionChanged;
            if (newValue is INotifyCollectionChanged newSource)
                newSource.CollectionChanged += ItemsSource_CollectionChanged;

            Reload();
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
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
}

namespace Telerik.Windows.Controls
{
    public class GridViewClipboardEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Reports the errors that a row's item tells through INotifyDataErrorInfo.
    /// </summary>
    public class NotifyDataErrorInfoValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is INotifyDataErrorInfo item && item.HasErrors)
                return new ValidationResult(false, item.GetErrors(null)?.Cast<object>().FirstOrDefault());

            return ValidationResult.ValidResult;
        }
    }

    public class GridViewColumn : DependencyObject, INotifyPropertyChanged
    {
        GridViewDataControl _DataControl;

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

        /// <summary>Rebuilds the column's cells; this stand-in keeps no cells.</summary>
        public void Refresh()
        {
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
    }

    public class RadGridView : GridViewDataControl
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(RadGridView));

        public static readonly DependencyProperty RowStyleProperty =
            DependencyProperty.Register(nameof(RowStyle), typeof(Style), typeof(RadGridView));

        public RadGridView()
        {
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (GridViewColumn column in e.NewItems ?? new GridViewColumn[0])
                    column.DataControl = this;
            };
        }

        public event EventHandler<GridViewClipboardEventArgs> Copying;
        public event EventHandler<GridViewClipboardEventArgs> Pasting;

        public ObservableCollection<GridViewColumn> Columns { get; } = new ObservableCollection<GridViewColumn>();
        public Collection<ValidationRule> ValidationRules { get; } = new Collection<ValidationRule>();

        public bool AutoGenerateColumns { get; set; } = true;
        public bool EnableColumnVirtualization { get; set; }
        public bool EnableRowVirtualization { get; set; }
        public int FrozenColumnCount { get; set; }
        public Visibility RowIndicatorVisibility { get; set; }
        public bool IsReadOnly { get; set; }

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
    }
}
