// Stand-in for DevExpress WPF, written from this project's calls: the grid on the standard WPF DataGrid.
// A row handle is the row's index in the list.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public CellValueChangedEventArgs(GridColumn column, int rowHandle, object value)
        {
            Column = column;
            RowHandle = rowHandle;
            Value = value;
        }

        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GridMenuEventArgs : RoutedEventArgs
    {
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public enum GridViewNavigationStyle
    {
        Row
    }

    public abstract class ColumnBase : FrameworkContentElement
    {
    }

    public class GridColumn : ColumnBase
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public double Width { get; set; }
        public bool ReadOnly { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public DataTemplate CellTemplate { get; set; }

        internal DataGridColumn GridColumnCore { get; private set; }

        internal DataGridColumn CreateColumn()
        {
            ComboBoxEditSettings combo = EditSettings as ComboBoxEditSettings;
            if (CellTemplate != null)
                GridColumnCore = new DataGridTemplateColumn { CellTemplate = CellTemplate, SortMemberPath = FieldName };
            else if (combo != null)
                GridColumnCore = new DataGridComboBoxColumn { ItemsSource = combo.ItemsSource, SelectedItemBinding = new Binding(FieldName) };
            else
                GridColumnCore = new DataGridTextColumn { Binding = new Binding(FieldName) { Mode = ReadOnly ? BindingMode.OneWay : BindingMode.Default } };
            GridColumnCore.Header = Header ?? FieldName;
            GridColumnCore.IsReadOnly = ReadOnly;
            if (Width > 0)
                GridColumnCore.Width = Width;
            return GridColumnCore;
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        // A column by its field name.
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    // The view is the DataGrid itself; the data control hands it the columns and the rows.
    public abstract class DataViewBase : DataGrid
    {
        private bool editing;
        private bool refreshPending;
        private bool refreshAfterEdit;
        private int rowCount;

        protected DataViewBase()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            SelectionMode = DataGridSelectionMode.Single;
            BeginningEdit += delegate { editing = true; };
            RowEditEnding += delegate { editing = false; };
            CellEditEnding += OnCellEditEnding;
            // Using an editor of a cell template focuses that row, as a click on the row would.
            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) => FocusRowOf(e.OriginalSource as DependencyObject)), true);
            AddHandler(GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((sender, e) => FocusRowOf(e.NewFocus as DependencyObject)), true);
        }

        private void FocusRowOf(DependencyObject element)
        {
            while (element != null && !(element is DataGridRow))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            DataGridRow row = element as DataGridRow;
            if (row != null && !row.IsSelected && ItemsControlFromItemContainer(row) == this)
                SelectedItem = row.Item;
        }

        public DataControlBase DataControl { get; internal set; }

        public bool AllowEditing
        {
            get { return !IsReadOnly; }
            set { IsReadOnly = !value; }
        }

        public event CellValueChangedEventHandler CellValueChanging;

        public int FocusedRowHandle
        {
            get { return SelectedIndex; }
            set
            {
                SelectedIndex = value;
                if (SelectedItem != null)
                    ScrollIntoView(SelectedItem);
            }
        }

        // True while the rows change: a focus that moves meanwhile raises CurrentItemChanged once the change is over.
        internal bool ChangingRows { get; private set; }

        // The rows are shown again after the current event and layout pass; while a cell is edited the edit
        // ends first (a refresh asked for during an edit is done as soon as it ends), and while a cell
        // template's editor is in use the refresh waits until it is left.
        internal void RefreshRows()
        {
            refreshAfterEdit |= editing;
            if (refreshPending)
                return;
            refreshPending = true;
            Dispatcher.BeginInvoke(new Action(RefreshWhenIdle));
        }

        private void RefreshWhenIdle()
        {
            if (editing)
            {
                CommitEdit(DataGridEditingUnit.Row, true);
                editing = false;
            }
            else if (IsKeyboardFocusWithin && !refreshAfterEdit)
            {
                KeyboardFocusChangedEventHandler handler = null;
                handler = delegate
                {
                    if (IsKeyboardFocusWithin)
                        return;
                    LostKeyboardFocus -= handler;
                    Dispatcher.BeginInvoke(new Action(RefreshWhenIdle));
                };
                LostKeyboardFocus += handler;
                return;
            }
            refreshPending = false;
            refreshAfterEdit = false;
            Items.Refresh();
        }

        // As DevExpress does: rows that arrive in an empty grid focus the first one; when the focused row is
        // deleted or moved, its row (or the one now in its place) stays focused.
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            object focusedItem = SelectedItem;
            int focusedIndex = SelectedIndex;
            ChangingRows = true;
            try
            {
                base.OnItemsChanged(e);
                if (SelectedIndex < 0 && Items.Count > 0 && focusedIndex >= 0 && rowCount > 0)
                {
                    int index = Items.IndexOf(focusedItem);
                    SelectedIndex = index >= 0 ? index : Math.Min(focusedIndex, Items.Count - 1);
                }
            }
            finally
            {
                ChangingRows = false;
            }
            if (SelectedIndex < 0 && Items.Count > 0 && rowCount == 0)
                SelectedIndex = 0;
            rowCount = Items.Count;
        }

        // New rows arrive.
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            rowCount = Items.Count;
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit || CellValueChanging == null)
                return;
            GridControl grid = DataControl as GridControl;
            GridColumn column = grid == null ? null : grid.Columns.FirstOrDefault(c => c.GridColumnCore == e.Column);
            object value;
            if (e.EditingElement is ComboBox)
                value = ((ComboBox)e.EditingElement).SelectedItem;
            else if (e.EditingElement is TextBox)
                value = ((TextBox)e.EditingElement).Text;
            else if (e.EditingElement is ToggleButton)
                value = ((ToggleButton)e.EditingElement).IsChecked;
            else
                value = null;
            CellValueChanging(this, new CellValueChangedEventArgs(column, e.Row.GetIndex(), value));
        }
    }

    public abstract class GridViewBase : DataViewBase
    {
        public bool ShowGroupPanel { get; set; }

        public void DeleteRow(int rowHandle)
        {
            IList list = ItemsSource as IList;
            if (list != null && rowHandle >= 0 && rowHandle < list.Count)
                list.RemoveAt(rowHandle);
            RefreshRows();
        }
    }

    public class TableView : GridViewBase
    {
        public TableView()
        {
            ContextMenuOpening += (sender, e) =>
            {
                GridMenuEventArgs args = new GridMenuEventArgs();
                if (ShowGridMenu != null)
                    ShowGridMenu(this, args);
                e.Handled = args.Handled;
            };
        }

        public bool AutoWidth
        {
            get { return ColumnWidth.IsStar; }
            set { ColumnWidth = value ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto; }
        }

        // Whole rows are selected, as the data grid does by default.
        public GridViewNavigationStyle NavigationStyle { get; set; }

        public event GridMenuEventHandler ShowGridMenu;

        // Tab-separated text: one line of captions, then one line a row.
        public void ExportToText(string path)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", Columns.Select(c => Convert.ToString(c.Header))));
            foreach (object[] row in Rows())
                text.AppendLine(string.Join("\t", row.Select(v => Convert.ToString(v))));
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
        }

        public void ExportToHtml(string path)
        {
            File.WriteAllText(path, HtmlTable(), Encoding.UTF8);
        }

        // An HTML table, which spreadsheet programs open as a sheet.
        public void ExportToXls(string path)
        {
            File.WriteAllText(path, HtmlTable(), Encoding.UTF8);
        }

        private string HtmlTable()
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">\r\n<tr>");
            foreach (DataGridColumn column in Columns)
                html.Append("<th>").Append(WebUtility.HtmlEncode(Convert.ToString(column.Header))).Append("</th>");
            html.Append("</tr>\r\n");
            foreach (object[] row in Rows())
            {
                html.Append("<tr>");
                foreach (object value in row)
                    html.Append("<td>").Append(WebUtility.HtmlEncode(Convert.ToString(value))).Append("</td>");
                html.Append("</tr>\r\n");
            }
            return html.Append("</table></body></html>").ToString();
        }

        private System.Collections.Generic.IEnumerable<object[]> Rows()
        {
            foreach (object item in Items)
                yield return Columns.Select(c => GridControl.ValueOf(item, c.SortMemberPath)).ToArray();
        }
    }

    public abstract class DataControlBase : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).Attach()));

        private DataViewBase view;
        private object currentItem;

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataViewBase View
        {
            get { return view; }
            set
            {
                view = value;
                view.DataControl = this;
                view.SelectionChanged += OnViewSelectionChanged;
                Content = view;
                Attach();
            }
        }

        public object SelectedItem
        {
            get { return view == null ? null : view.SelectedItem; }
            set { EnsureView().SelectedItem = value; }
        }

        public object CurrentColumn
        {
            get { return view == null ? null : view.CurrentColumn; }
            set
            {
                GridColumn column = value as GridColumn;
                if (column != null && column.GridColumnCore != null)
                    EnsureView().CurrentColumn = column.GridColumnCore;
            }
        }

        public event CurrentItemChangedEventHandler CurrentItemChanged;

        public void RefreshData()
        {
            EnsureView().RefreshRows();
        }

        public void RefreshRow(int rowHandle)
        {
            RefreshData();
        }

        protected DataViewBase EnsureView()
        {
            if (view == null)
                View = new TableView();
            return view;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EnsureView();
            Attach();
        }

        protected virtual void Attach()
        {
            if (view != null)
                view.ItemsSource = ItemsSource as IEnumerable;
        }

        private void OnViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != view)
                return;
            if (view.ChangingRows)
                Dispatcher.BeginInvoke(new Action(RaiseCurrentItemChanged));
            else
                RaiseCurrentItemChanged();
        }

        private void RaiseCurrentItemChanged()
        {
            if (view == null || Equals(currentItem, view.SelectedItem))
                return;
            currentItem = view.SelectedItem;
            if (CurrentItemChanged != null)
                CurrentItemChanged(this, new CurrentItemChangedEventArgs());
        }
    }

    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        private bool columnsBuilt;

        private readonly TextBlock footer = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };

        public GridControl()
        {
            Columns = new GridColumnCollection();
            TotalSummary = new ObservableCollection<GridSummaryItem>();
        }

        public GridColumnCollection Columns { get; }

        // Shown under the rows, updated when they change.
        public ObservableCollection<GridSummaryItem> TotalSummary { get; }

        public int VisibleRowCount
        {
            get { return EnsureView().Items.Count; }
        }

        public object GetCellValue(int rowHandle, string fieldName)
        {
            ItemCollection items = EnsureView().Items;
            return rowHandle >= 0 && rowHandle < items.Count ? ValueOf(items[rowHandle], fieldName) : null;
        }

        protected override void Attach()
        {
            DataViewBase view = View;
            if (view != null && !columnsBuilt && IsInitialized)
            {
                columnsBuilt = true;
                foreach (GridColumn column in Columns)
                    view.Columns.Add(column.CreateColumn());
                if (TotalSummary.Count > 0)
                {
                    DockPanel panel = new DockPanel();
                    DockPanel.SetDock(footer, Dock.Bottom);
                    Content = null;
                    panel.Children.Add(footer);
                    panel.Children.Add(view);
                    Content = panel;
                    ((System.Collections.Specialized.INotifyCollectionChanged)view.Items).CollectionChanged += delegate { UpdateSummary(); };
                    view.CellEditEnding += delegate { Dispatcher.BeginInvoke(new Action(UpdateSummary)); };
                }
            }
            base.Attach();
            UpdateSummary();
        }

        private void UpdateSummary()
        {
            if (TotalSummary.Count > 0 && View != null)
                footer.Text = string.Join("  ", TotalSummary.Select(item => item.Compute(View.Items.Cast<object>())));
        }

        // A field of a row: a property of the item, or a column of a data row.
        internal static object ValueOf(object item, string fieldName)
        {
            if (item == null || string.IsNullOrEmpty(fieldName))
                return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(fieldName, true);
            return property == null ? null : property.GetValue(item);
        }
    }

    public enum SummaryItemType
    {
        Sum
    }

    public class GridSummaryItem : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }

        internal string Compute(System.Collections.Generic.IEnumerable<object> rows)
        {
            return string.Format(DisplayFormat ?? "{0}", rows.Sum(r => Convert.ToDouble(GridControl.ValueOf(r, FieldName) ?? 0)));
        }
    }

    public enum GridControlStringId
    {
        MenuColumnFitBest,
        MenuColumnFitBestShortcut,
        MenuColumnFitToWindow,
        MenuColumnFitToWindowShortcut
    }

    // The texts of the grid; a program installs its own through Active.
    public class GridControlLocalizer
    {
        public static GridControlLocalizer Active { get; set; }

        public virtual string GetLocalizedString(GridControlStringId id)
        {
            return id.ToString();
        }
    }
}
