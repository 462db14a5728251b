// Stand-in for DevExpress WPF, written from this project's calls: the dock layout as plain panels and tab controls.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Layout.Core;

namespace DevExpress.Xpf.Layout.Core
{
    public enum DockType
    {
        Left,
        Right
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public SelectedItemChangedEventArgs(BaseLayoutItem item, BaseLayoutItem oldItem)
        {
            Item = item;
            OldItem = oldItem;
        }

        public BaseLayoutItem Item { get; private set; }
        public BaseLayoutItem OldItem { get; private set; }
    }

    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
}

namespace DevExpress.Xpf.Docking
{
    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem));

        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public ImageSource CaptionImage { get; set; }

        public bool AllowClose { get; set; }
        public bool AllowContextMenu { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowFloat { get; set; }
        public bool AllowHide { get; set; }
        public bool AllowMove { get; set; }
        public bool ShowCloseButton { get; set; }

        internal LayoutGroup OwnerGroup { get; set; }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty && OwnerGroup != null)
                OwnerGroup.UpdateLengths();
        }
    }

    // A panel with its caption above its content.
    public class LayoutPanel : BaseLayoutItem
    {
        public LayoutPanel()
        {
            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            FrameworkElementFactory caption = new FrameworkElementFactory(typeof(ContentPresenter));
            caption.SetValue(DockPanel.DockProperty, Dock.Top);
            caption.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(CaptionProperty));
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            dock.AppendChild(caption);
            dock.AppendChild(content);
            Template = new ControlTemplate(typeof(LayoutPanel)) { VisualTree = dock };
        }
    }

    public class DocumentPanel : LayoutPanel
    {
        public UIElement Control
        {
            get { return Content as UIElement; }
        }
    }

    // Items side by side (Orientation), or as tabs in the tabbed groups.
    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly TabControl tabs;
        private readonly System.Windows.Controls.Grid grid;

        public LayoutGroup() : this(false)
        {
        }

        protected LayoutGroup(bool tabbed)
        {
            Items = new ObservableCollection<BaseLayoutItem>();
            Items.CollectionChanged += OnItemsChanged;
            if (tabbed)
            {
                tabs = new TabControl();
                tabs.SelectionChanged += OnTabChanged;
                Content = tabs;
            }
            else
            {
                grid = new System.Windows.Controls.Grid();
                Content = grid;
            }
        }

        public ObservableCollection<BaseLayoutItem> Items { get; }

        public Orientation Orientation { get; set; }

        public int SelectedTabIndex
        {
            get { return tabs == null ? -1 : tabs.SelectedIndex; }
            set
            {
                if (tabs != null)
                    tabs.SelectedIndex = value;
            }
        }

        public event SelectedItemChangedEventHandler SelectedItemChanged;

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (tabs != null)
            {
                tabs.Items.Clear();
                foreach (BaseLayoutItem item in Items)
                {
                    DetachFromTab(item);
                    item.OwnerGroup = this;
                    TabItem tab = new TabItem { Content = item };
                    tab.SetBinding(HeaderedContentControl.HeaderProperty, new System.Windows.Data.Binding("Caption") { Source = item });
                    tabs.Items.Add(tab);
                }
                return;
            }
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            bool vertical = Orientation == Orientation.Vertical;
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].OwnerGroup = this;
                if (vertical)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    System.Windows.Controls.Grid.SetRow(Items[i], i);
                }
                else
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    System.Windows.Controls.Grid.SetColumn(Items[i], i);
                }
                grid.Children.Add(Items[i]);
            }
            UpdateLengths();
        }

        // An item with its own size keeps it and the others share the rest; without any, the first item takes what
        // it needs. A collapsed item gives up its share.
        internal void UpdateLengths()
        {
            if (grid == null)
                return;
            bool vertical = Orientation == Orientation.Vertical;
            bool anySized = false;
            foreach (BaseLayoutItem item in Items)
                anySized |= !double.IsNaN(vertical ? item.Height : item.Width);
            for (int i = 0; i < Items.Count; i++)
            {
                bool sized = !double.IsNaN(vertical ? Items[i].Height : Items[i].Width);
                bool collapsed = Items[i].Visibility == Visibility.Collapsed;
                GridLength length = sized || collapsed || (!anySized && i == 0 && Items.Count > 1) ? GridLength.Auto : new GridLength(1, GridUnitType.Star);
                if (vertical)
                    grid.RowDefinitions[i].Height = length;
                else
                    grid.ColumnDefinitions[i].Width = length;
            }
        }

        private static void DetachFromTab(BaseLayoutItem item)
        {
            TabItem tab = item.Parent as TabItem;
            if (tab != null)
                tab.Content = null;
        }

        private void OnTabChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != tabs || SelectedItemChanged == null)
                return;
            BaseLayoutItem item = e.AddedItems.Count > 0 ? ((TabItem)e.AddedItems[0]).Content as BaseLayoutItem : null;
            BaseLayoutItem oldItem = e.RemovedItems.Count > 0 ? ((TabItem)e.RemovedItems[0]).Content as BaseLayoutItem : null;
            SelectedItemChanged(this, new SelectedItemChangedEventArgs(item, oldItem));
        }
    }

    public class TabbedGroup : LayoutGroup
    {
        public TabbedGroup() : base(true)
        {
        }
    }

    public class DocumentGroup : LayoutGroup
    {
        public DocumentGroup() : base(true)
        {
        }
    }

    public interface IDockController
    {
        bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type);
    }

    // Moves an item beside another one, in the target's group.
    internal sealed class DockController : IDockController
    {
        public bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type)
        {
            LayoutGroup group = target.OwnerGroup;
            if (group == null || item == target)
                return false;
            if (item.OwnerGroup != null)
                item.OwnerGroup.Items.Remove(item);
            int index = group.Items.IndexOf(target);
            group.Items.Insert(type == DockType.Right ? index + 1 : index, item);
            return true;
        }
    }

    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : ContentControl
    {
        private readonly IDockController dockController = new DockController();

        public LayoutGroup LayoutRoot
        {
            get { return Content as LayoutGroup; }
            set { Content = value; }
        }

        public IDockController DockController
        {
            get { return dockController; }
        }
    }
}
