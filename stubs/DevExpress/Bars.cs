// Stand-in for DevExpress WPF, written from this project's calls: bar manager, bars, bar items and popup menus
// on the standard WPF ToolBar, Button, Slider and ContextMenu.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public class ItemClickEventArgs : RoutedEventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem));
        public static readonly DependencyProperty HintProperty = DependencyProperty.Register("Hint", typeof(object), typeof(BarItem));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object Hint
        {
            get { return GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }

        public new bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public event ItemClickEventHandler ItemClick;

        internal void PerformClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs());
        }

        // The control that shows this item in a bar.
        internal virtual FrameworkElement CreateControl(BarManager manager)
        {
            Button button = new Button();
            Bind(button, Button.ContentProperty, ContentProperty);
            Bind(button, Button.CommandProperty, CommandProperty);
            Bind(button, FrameworkElement.ToolTipProperty, HintProperty);
            button.Click += delegate { PerformClick(); };
            return button;
        }

        // The menu entry that shows this item in a popup menu.
        internal MenuItem CreateMenuItem(IInputElement target)
        {
            MenuItem menuItem = new MenuItem();
            Bind(menuItem, MenuItem.HeaderProperty, ContentProperty);
            Bind(menuItem, MenuItem.CommandProperty, CommandProperty);
            menuItem.CommandTarget = target;
            menuItem.Click += delegate { PerformClick(); };
            Bind(menuItem, UIElement.VisibilityProperty, IsVisibleProperty, new BooleanToVisibilityConverter());
            return menuItem;
        }

        internal FrameworkElement CreateBoundControl(BarManager manager)
        {
            FrameworkElement control = CreateControl(manager);
            Bind(control, UIElement.IsEnabledProperty, IsEnabledProperty);
            Bind(control, UIElement.VisibilityProperty, IsVisibleProperty, new BooleanToVisibilityConverter());
            return control;
        }

        internal void Bind(DependencyObject target, DependencyProperty targetProperty, DependencyProperty sourceProperty, IValueConverter converter = null)
        {
            BindingOperations.SetBinding(target, targetProperty, new Binding(sourceProperty.Name) { Source = this, Converter = converter, Mode = BindingMode.OneWay });
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    // A menu whose entries are the linked items.
    [ContentProperty("ItemLinks")]
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection();
        }

        public BarItemLinkCollection ItemLinks { get; }

        internal override FrameworkElement CreateControl(BarManager manager)
        {
            MenuItem menuItem = new MenuItem();
            Bind(menuItem, MenuItem.HeaderProperty, ContentProperty);
            foreach (BarItemLinkBase link in ItemLinks)
            {
                BarItem item = manager.FindItem(link.BarItemName);
                if (item != null)
                    menuItem.Items.Add(item.CreateMenuItem(null));
            }
            Menu menu = new Menu();
            menu.Items.Add(menuItem);
            return menu;
        }
    }

    public class BarStaticItem : BarItem
    {
        internal override FrameworkElement CreateControl(BarManager manager)
        {
            Label label = new Label();
            Bind(label, ContentControl.ContentProperty, ContentProperty);
            label.MouseLeftButtonUp += delegate { PerformClick(); };
            return label;
        }
    }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public BaseEditSettings EditSettings { get; set; }

        internal override FrameworkElement CreateControl(BarManager manager)
        {
            BaseEdit editor = EditSettings != null ? EditSettings.CreateEditor() : new TextEdit();
            editor.Width = 150;
            BindingOperations.SetBinding(editor, BaseEdit.EditValueProperty, new Binding("EditValue") { Source = this, Mode = BindingMode.TwoWay });
            return editor;
        }
    }

    public abstract class BarItemLinkBase : DependencyObject
    {
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLinkBase
    {
    }

    public class BarEditItemLink : BarItemLinkBase
    {
    }

    public class BarStaticItemLink : BarItemLinkBase
    {
    }

    public class BarSubItemLink : BarItemLinkBase
    {
    }

    public class BarItemCollection : Collection<BarItem>
    {
    }

    public class BarCollection : Collection<Bar>
    {
    }

    public class BarItemLinkCollection : Collection<BarItemLinkBase>
    {
    }

    public enum BarContainerType
    {
        Top,
        Bottom
    }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; }
    }

    [ContentProperty("ItemLinks")]
    public class Bar : ToolBar
    {
        public Bar()
        {
            ItemLinks = new BarItemLinkCollection();
            DockInfo = new BarDockInfo { ContainerType = BarContainerType.Top };
        }

        public BarItemLinkCollection ItemLinks { get; }

        public BarDockInfo DockInfo { get; set; }
    }

    [ContentProperty("ItemLinks")]
    public class PopupMenu : FrameworkContentElement
    {
        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection();
        }

        public BarItemLinkCollection ItemLinks { get; }
    }

    // Holds the bar items and the bars, docked around its one child.
    [ContentProperty("Child")]
    public class BarManager : DockPanel
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager),
            new PropertyMetadata(null, OnDXContextMenuChanged));

        private UIElement child;
        private bool barsBuilt;

        public BarManager()
        {
            Items = new BarItemCollection();
            Bars = new BarCollection();
            Loaded += delegate { BuildBars(); };
        }

        public BarItemCollection Items { get; }

        public BarCollection Bars { get; }

        public UIElement Child
        {
            get { return child; }
            set
            {
                if (child != null)
                    Children.Remove(child);
                child = value;
                if (child != null)
                    Children.Add(child);
            }
        }

        public static void SetDXContextMenu(DependencyObject element, PopupMenu value)
        {
            element.SetValue(DXContextMenuProperty, value);
        }

        internal BarItem FindItem(string name)
        {
            foreach (BarItem item in Items)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }

        private void BuildBars()
        {
            if (barsBuilt)
                return;
            barsBuilt = true;
            int index = 0;
            foreach (Bar bar in Bars)
            {
                foreach (BarItemLinkBase link in bar.ItemLinks)
                {
                    BarItem item = FindItem(link.BarItemName);
                    if (item != null)
                        bar.Items.Add(item.CreateBoundControl(this));
                }
                ToolBarTray tray = new ToolBarTray();
                tray.ToolBars.Add(bar);
                SetDock(tray, bar.DockInfo.ContainerType == BarContainerType.Bottom ? Dock.Bottom : Dock.Top);
                Children.Insert(index++, tray);
            }
        }

        private static void OnDXContextMenuChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement target = element as FrameworkElement;
            PopupMenu popup = e.NewValue as PopupMenu;
            if (target == null || popup == null)
                return;
            target.ContextMenu = new ContextMenu();
            // A menu whose items are all hidden does not open.
            target.ContextMenuOpening += (sender, e) =>
            {
                BarManager manager = FindManager(target);
                target.ContextMenu.Items.Clear();
                e.Handled = true;
                if (manager == null)
                    return;
                IInputElement commandTarget = target is BaseEdit ? ((BaseEdit)target).EditCore : target;
                foreach (BarItemLinkBase link in popup.ItemLinks)
                {
                    BarItem item = manager.FindItem(link.BarItemName);
                    if (item != null)
                    {
                        target.ContextMenu.Items.Add(item.CreateMenuItem(commandTarget));
                        e.Handled &= !item.IsVisible;
                    }
                }
            };
        }

        private static BarManager FindManager(DependencyObject element)
        {
            while (element != null && !(element is BarManager))
                element = LogicalTreeHelper.GetParent(element) ?? System.Windows.Media.VisualTreeHelper.GetParent(element);
            return (BarManager)element;
        }
    }
}
