// Stand-in for DevExpress WPF (DevExpress.Xpf.*), which no registry serves: the message box, editors and
// grid that the settings module names, built on WPF's own controls with only the members it uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Shows WPF's message box.
    /// </summary>
    public static class DXMessageBox
    {
        /// <summary>
        /// Shows a message with an OK button.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        /// <summary>
        /// Shows a message with a caption and an OK button.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return MessageBox.Show(messageBoxText, caption);
        }

        /// <summary>
        /// Shows a message with a caption and the given buttons, and returns the answer.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }

        /// <summary>
        /// Shows a message with a caption, the given buttons and an icon, and returns the answer.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Handles a change of an editor's EditValue.
    /// </summary>
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>
    /// The old and new EditValue of an editor.
    /// </summary>
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditValueChangedEventArgs"/> class.
        /// </summary>
        public EditValueChangedEventArgs(RoutedEvent routedEvent, object oldValue, object newValue)
            : base(routedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Gets the value before the change.
        /// </summary>
        public object OldValue { get; private set; }

        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        public object NewValue { get; private set; }
    }

    /// <summary>
    /// A text box.
    /// </summary>
    public class TextEdit : TextBox
    {
    }

    /// <summary>
    /// A combo box.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
    }

    /// <summary>
    /// A numeric text box whose EditValue is a decimal kept between MinValue and MaxValue.
    /// </summary>
    public class SpinEdit : TextBox
    {
        /// <summary>
        /// The EditValue property, bound two-way by default.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(SpinEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        /// <summary>
        /// The MinValue property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(decimal?), typeof(SpinEdit), new PropertyMetadata(null));

        /// <summary>
        /// The MaxValue property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(decimal?), typeof(SpinEdit), new PropertyMetadata(null));

        /// <summary>
        /// Raised whenever EditValue changes, by typing or through a binding.
        /// </summary>
        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            "EditValueChanged", RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(SpinEdit));

        /// <summary>
        /// Occurs when EditValue changes.
        /// </summary>
        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the edited value.
        /// </summary>
        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the smallest value accepted, or null for none.
        /// </summary>
        public decimal? MinValue
        {
            get { return (decimal?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largest value accepted, or null for none.
        /// </summary>
        public decimal? MaxValue
        {
            get { return (decimal?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Takes the typed text as the new value when the editor loses focus; text that is not a
        /// number puts the last value back.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            decimal typed;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
            {
                if (MinValue.HasValue && typed < MinValue.Value)
                {
                    typed = MinValue.Value;
                }
                if (MaxValue.HasValue && typed > MaxValue.Value)
                {
                    typed = MaxValue.Value;
                }
                EditValue = typed;
            }
            Text = Convert.ToString(EditValue, CultureInfo.CurrentCulture);
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var spinEdit = (SpinEdit)d;
            spinEdit.Text = Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
            spinEdit.RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, e.OldValue, e.NewValue));
        }
    }

    /// <summary>
    /// A list box whose EditValue is the List&lt;object&gt; of its selected items, or of their
    /// ValueMember values, both ways.
    /// </summary>
    public class ListBoxEdit : ListBox
    {
        /// <summary>
        /// The EditValue property, bound two-way by default.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(ListBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ListBoxEdit)d).SelectFromEditValue()));

        private bool _syncing;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListBoxEdit"/> class with several items
        /// selectable.
        /// </summary>
        public ListBoxEdit()
        {
            SelectionMode = SelectionMode.Multiple;
        }

        /// <summary>
        /// Gets or sets the selected items, or their ValueMember values.
        /// </summary>
        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the item property whose values make up EditValue.
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// Writes the selection into EditValue.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (_syncing)
            {
                return;
            }
            _syncing = true;
            EditValue = SelectedItems.Cast<object>().Select(ValueOf).ToList();
            _syncing = false;
        }

        /// <summary>
        /// Selects the EditValue again when the items change.
        /// </summary>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            SelectFromEditValue();
        }

        private object ValueOf(object item)
        {
            if (string.IsNullOrEmpty(ValueMember) || item == null)
            {
                return item;
            }
            return item.GetType().GetProperty(ValueMember).GetValue(item, null);
        }

        private void SelectFromEditValue()
        {
            if (_syncing)
            {
                return;
            }
            _syncing = true;
            var values = (EditValue as IEnumerable ?? new object[0]).Cast<object>().ToList();
            SelectedItems.Clear();
            foreach (var item in Items)
            {
                if (values.Contains(ValueOf(item)))
                {
                    SelectedItems.Add(item);
                }
            }
            _syncing = false;
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// How a grid column sorts.
    /// </summary>
    public enum ColumnSortMode
    {
        /// <summary>
        /// By the cell values.
        /// </summary>
        Default,

        /// <summary>
        /// Through the grid's CustomColumnSort event.
        /// </summary>
        Custom
    }

    /// <summary>
    /// Handles a comparison of two rows for a custom-sorted column.
    /// </summary>
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    /// <summary>
    /// Two rows to compare for a custom-sorted column; the handler sets Result and Handled.
    /// </summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the column being sorted.
        /// </summary>
        public GridColumn Column { get; internal set; }

        /// <summary>
        /// Gets the first row's value.
        /// </summary>
        public object Value1 { get; internal set; }

        /// <summary>
        /// Gets the second row's value.
        /// </summary>
        public object Value2 { get; internal set; }

        /// <summary>
        /// Gets the first row's index in the items source.
        /// </summary>
        public int ListSourceRowIndex1 { get; internal set; }

        /// <summary>
        /// Gets the second row's index in the items source.
        /// </summary>
        public int ListSourceRowIndex2 { get; internal set; }

        /// <summary>
        /// Gets or sets the comparison result.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Gets or sets whether Result is to be used.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// A grid column showing one field of the rows.
    /// </summary>
    public class GridColumn : FrameworkContentElement
    {
        /// <summary>
        /// Gets or sets the name of the row property shown.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the column header.
        /// </summary>
        public object Header { get; set; }

        /// <summary>
        /// Gets or sets how the column sorts.
        /// </summary>
        public ColumnSortMode SortMode { get; set; }
    }

    /// <summary>
    /// The columns of a grid.
    /// </summary>
    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
    }

    /// <summary>
    /// The grid's table layout.
    /// </summary>
    public class TableView : FrameworkContentElement
    {
    }

    /// <summary>
    /// A grid of rows with the given columns, shown in a WPF DataGrid.
    /// </summary>
    public class GridControl : ContentControl
    {
        /// <summary>
        /// The ItemsSource property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d)._grid.ItemsSource = (IEnumerable)e.NewValue));

        /// <summary>
        /// The SelectedItem property, bound two-way by default.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((GridControl)d)._grid.SelectedItem = e.NewValue));

        private readonly DataGrid _grid = new DataGrid
        {
            AutoGenerateColumns = false,
            IsReadOnly = true,
            CanUserAddRows = false,
            SelectionMode = DataGridSelectionMode.Single
        };

        private readonly Dictionary<DataGridColumn, GridColumn> _columns = new Dictionary<DataGridColumn, GridColumn>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControl"/> class.
        /// </summary>
        public GridControl()
        {
            Columns.CollectionChanged += (s, e) => BuildColumns();
            Content = _grid;
            _grid.SelectionChanged += (s, e) => SelectedItem = _grid.SelectedItem;
            _grid.Sorting += OnSorting;
        }

        /// <summary>
        /// Occurs for each comparison of two rows in a column whose SortMode is Custom.
        /// </summary>
        public event CustomColumnSortEventHandler CustomColumnSort;

        /// <summary>
        /// Gets the columns.
        /// </summary>
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        /// <summary>
        /// Gets or sets the table layout.
        /// </summary>
        public TableView View { get; set; }

        /// <summary>
        /// Gets or sets the rows.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected row.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static object FieldValue(object row, string fieldName)
        {
            var property = row == null ? null : row.GetType().GetProperty(fieldName);
            return property == null ? null : property.GetValue(row, null);
        }

        private void BuildColumns()
        {
            _grid.Columns.Clear();
            _columns.Clear();
            foreach (var column in Columns)
            {
                var gridColumn = new DataGridTextColumn
                {
                    Header = column.Header,
                    Binding = new Binding(column.FieldName),
                    SortMemberPath = column.FieldName
                };
                _columns.Add(gridColumn, column);
                _grid.Columns.Add(gridColumn);
            }
        }

        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            GridColumn column;
            var view = CollectionViewSource.GetDefaultView(_grid.ItemsSource) as ListCollectionView;
            if (view == null || !_columns.TryGetValue(e.Column, out column) || column.SortMode != ColumnSortMode.Custom)
            {
                return;
            }

            e.Handled = true;
            var direction = e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending
                ? System.ComponentModel.ListSortDirection.Descending
                : System.ComponentModel.ListSortDirection.Ascending;
            e.Column.SortDirection = direction;
            var rows = _grid.ItemsSource.Cast<object>().ToList();
            view.CustomSort = new CustomComparer(this, column, rows, direction == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1);
        }

        private class CustomComparer : IComparer
        {
            private readonly GridControl _owner;
            private readonly GridColumn _column;
            private readonly List<object> _rows;
            private readonly int _sign;

            public CustomComparer(GridControl owner, GridColumn column, List<object> rows, int sign)
            {
                _owner = owner;
                _column = column;
                _rows = rows;
                _sign = sign;
            }

            public int Compare(object x, object y)
            {
                var args = new CustomColumnSortEventArgs
                {
                    Column = _column,
                    Value1 = FieldValue(x, _column.FieldName),
                    Value2 = FieldValue(y, _column.FieldName),
                    ListSourceRowIndex1 = _rows.IndexOf(x),
                    ListSourceRowIndex2 = _rows.IndexOf(y)
                };
                var handler = _owner.CustomColumnSort;
                if (handler != null)
                {
                    handler(_owner, args);
                }
                var result = args.Handled ? args.Result : Comparer.Default.Compare(args.Value1, args.Value2);
                return _sign * result;
            }
        }
    }
}
